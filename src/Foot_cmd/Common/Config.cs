/*
 * A single static field, starting at 3, shared across the whole process.
 */
namespace Foot_cmd.Common
{
    public class Config
	{
        /// <summary>
        /// 控制日志的打印等级
        /// </summary>
        public static int LOG_LEVENL = 3;
    } 
}
