/*
 * Gives the program a levelled file log: each public entry passes a fixed level and tag to Write,
 * which filters by level and then appends under one shared lock.
 */
using System;
using System.IO;

namespace Foot_cmd.Common
{
    /// <summary>
    /// Writes dated lines to log/yyyy-MM-dd.log under the program's folder. Error is level 1,
    /// Info 2 and Debug 3; a level is written only up to Config.LOG_LEVENL.
    /// </summary>
    public class Log
    {
        private static readonly object locker = new object();

        public static void Error(string title, string message) => Write(1, "ERROR", title, message);

        public static void Info(string title, string message) => Write(2, "INFO", title, message);

        public static void Debug(string title, string message) => Write(3, "DEBUG", title, message);

        private static void Write(int level, string name, string title, string message)
        {
            if (level > Config.LOG_LEVENL)
                return;
            // Every failure, such as an unwritable folder or a locked file, is swallowed, so
            // logging never throws to the caller and a lost line leaves no trace.
            try
            {
                string dir = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "log";
                // The lock keeps lines from concurrent callers from colliding on the same day's
                // file.
                lock (locker)
                {
                    Directory.CreateDirectory(dir);
                    // Title and message are joined with nothing between them, so callers supply
                    // any spacing.
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + name + "] " + title + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
