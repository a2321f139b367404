/*
 * Holds static helpers and shared path settings: paths built from the application base directory,
 * a dated folder creator that also removes last month's folder, a log writer, disk and size
 * reporting, Unix millisecond timestamp conversion, and text box validators. The class keeps no
 * instance state, and its public static fields are mutable and are set when the type is
 * initialized. The size helpers return -1 for a missing path, except GetDirectoryLength, which
 * returns 0, and ShowSize turns byte counts into display text.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace NordevikSdk.Common
{
    public class CommonData
    {
        public static string Url = "http://api.vendor.example";
        /// <summary>
        /// These paths are joined by plain concatenation, so they rely on ApplicationBase ending
        /// with a directory separator.
        /// </summary>
        public static string Toolexe = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "footscan_export/footscan.exe";
        public static string ASEPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "TempASE";
        public static string SamplePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "img/";
        public static string FootSdkApi = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "FootSdkApi/FootSdkApi.EXE";
        public static string FootSdkApidic = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "FootSdkApi";

        /// <summary>
        /// ImagePath is the relative form of SamplePath, without the base directory.
        /// </summary>
        public static string ImagePath = "img/";
        public static string manageCfgFile = "fileManage.json";


        /// <summary>
        /// 创建记录事件文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string CreateDirectWay(string path)
        {
            string file_path;
            // Cleanup failures are swallowed, so an old folder that is locked or already gone does
            // not block creating the new one.
            try
            {
                // AddMonths(-1) crosses year boundaries, so a run in January targets the previous
                // year's December folder; the delete is recursive, and older months are left
                // untouched.
                string delPathHistory = path + "//" + DateTime.Now.AddMonths(-1).ToString("yyyyMM");
                if (Directory.Exists(delPathHistory))
                {
                    Directory.Delete(delPathHistory, true);
                }
            }
            catch (Exception ex)
            {
            }
            // The slashes are quoted: unquoted, "/" is the culture's date separator.
            file_path = path + "//" + DateTime.Now.ToString("yyyyMM'//'ddHHmmss");
            // CreateDirectory also creates the intermediate yyyyMM folder, giving
            // path//yyyyMM//ddHHmmss, so two calls within the same second return the same folder.
            if (!Directory.Exists(file_path))
            {
                Directory.CreateDirectory(file_path);
            }
            return file_path;
        }

        /// <summary>
        /// 日志记录
        /// </summary>
        /// <param name="path"></param>
        /// <param name="valedata"></param>
        public static void WiteLogWay(string path, string valedata)//日志记录
        {
            // File.CreateText overwrites an existing file, so each call replaces the log instead
            // of appending to it.
            StreamWriter EXEInfo = File.CreateText(path);
            EXEInfo.Write(valedata);
            EXEInfo.Close();
        }

        /// <summary>
        /// 输出硬盘信息。NameSpace: System.IO
        /// </summary>
        public static void ShowSpace(out string DriveName, out long TotalSize, out long FreeSpace)
        {
            FreeSpace = 0;
            TotalSize = 0;
            // These defaults are what the caller gets when no ready drive matches: "C:" with both
            // sizes zero.
            DriveName = "C:";
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo drive in drives)
            {
                // A drive matches when its root, such as C:\, appears in the application base
                // path; if several match, the last one overwrites the outputs.
                if (drive.IsReady && AppDomain.CurrentDomain.SetupInformation.ApplicationBase.Contains(drive.Name))
                {
                    DriveName = drive.Name;
                    Console.WriteLine("Drive " + drive.Name);
                    TotalSize = drive.TotalSize;
                    // Integer division truncates, so a drive smaller than 1 GB prints as 0 GB.
                    Console.WriteLine(String.Format(
                        "  Total Size: {0} GB", drive.TotalSize / 1024 / 1024 / 1024));

                    FreeSpace = drive.AvailableFreeSpace;
                    Console.WriteLine(String.Format(
                        "  Available Free Space: {0} GB", drive.AvailableFreeSpace / 1024 / 1024 / 1024));
                    Console.WriteLine(String.Format(
                        "  Total Free Space: {0} GB", drive.TotalFreeSpace / 1024 / 1024 / 1024));
                }
            }
        }

        static string[] unitAlls = new string[] { "KB", "MB", "GB", "TB" };
        public static string ShowSize(long nowValue)
        {
            var unit = 0;
            // Dividing once starts the value in KB, and each loop pass divides again and moves one
            // unit up. Example: 5,242,880 bytes gives 5120 KB, which is over 1023, so the result
            // is 5.0MB; 512 bytes gives 0.5KB.
            var newValue = nowValue / 1024.0;
            // The threshold is 1023, not 1024, so 1023.5 KB still moves up and prints as 1.0MB.
            while (newValue > 1023)
            {
                newValue /= 1024;
                unit++;
            }
            return newValue.ToString("0.0") + unitAlls[unit];
        }

        /// <summary>
        /// 遍历文件夹里面的文件
        /// 获取指定文件夹下面的所有内容的大小
        /// </summary>
        /// <param name="dirPath"></param>
        public static long GetDirectoryLength(string dirPath)
        {
            //判断给定的路径是否存在,如果不存在则退出
            if (!Directory.Exists(dirPath))
            {
                // A missing directory counts as 0 bytes, unlike the -1 that GetFileLength returns.
                return 0;
            }
            long len = 0;
            //定义一个DirectoryInfo对象
            DirectoryInfo di = new DirectoryInfo(dirPath);
            //通过GetFiles方法,获取di目录中的所有文件的大小
            foreach (FileInfo fi in di.GetFiles())
            {
                len += fi.Length;
            }
            //获取di中所有的文件夹,并存到一个新的对象数组中,以进行递归
            DirectoryInfo[] dis = di.GetDirectories();
            if (dis.Length > 0)
            {
                for (int i = 0; i < dis.Length; i++)
                {
                    // Each subfolder adds its own recursive total, so only file lengths contribute
                    // and the folders themselves add nothing.
                    len += GetDirectoryLength(dis[i].FullName);
                }
            }
            return len;
        }

        /// <summary>
        /// 根据一个文件的路径获取文件的大小
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static long GetFileLength(string filePath)
        {
            //判断文件是否存在,如果不存在,则返回
            if (File.Exists(filePath))
            {
                FileInfo fi = new FileInfo(filePath);
                return fi.Length;
            }
            // -1 marks a missing file, which keeps it distinct from an existing empty file's 0.
            return -1;
        }

        /// <summary>
        /// Directories are checked first; the result is -1 when the path is neither an existing
        /// directory nor an existing file.
        /// </summary>
        public static long GetDirectOrFileSize(string filePath)
        {
            if (Directory.Exists(filePath))
            {
                return GetDirectoryLength(filePath);
            }
            else if (File.Exists(filePath))
            {
                return GetFileLength(filePath);
            }
            return -1;
        }

        /// <summary>
        /// The Unix epoch with unspecified kind; both conversions add or subtract its ticks.
        /// </summary>
        private static DateTime BaseTime = new DateTime(1970, 1, 1);
        /// <summary>
        /// Unix时间戳转换为datetime时间
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public static DateTime FromUnixTime(long timeStamp)
        {
            // The timestamp is in milliseconds, at 10,000 ticks each: 1000 gives the epoch plus
            // one second, which is then shifted from UTC to local time.
            return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(timeStamp * 10000 + BaseTime.Ticks));
        }
        /// <summary>
        /// datetime时间转换为Unix时间戳
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static long FromDateTime(DateTime dateTime)
        {
            // Inverse of FromUnixTime: it converts to UTC, subtracts the epoch ticks, and divides
            // by 10,000, dropping sub-millisecond ticks.
            return (TimeZone.CurrentTimeZone.ToUniversalTime(dateTime).Ticks - BaseTime.Ticks) / 10000;
        }

        public static bool IsNumeric(string strNum)
        {
            // Leading or trailing whitespace and a sign are accepted; decimals, values outside the
            // long range and null give false.
            return long.TryParse(strNum, out _);
        }


        public static bool IsNumeric(TextBox textBox)
        {
            return long.TryParse(textBox.Text, out _);
        }


        public static bool IsRangeNumer(TextBox textBox, int range)
        {
            // Only whole numbers from 1 to range inclusive pass; non-integer text, int overflow,
            // or a range below 1 all give false.
            if (int.TryParse(textBox.Text, out int num))
            {
                if (num >= 1 && num <= range)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }


        public static bool IsValidEmail(TextBox textBox)
        {

            string emailPattern = @"^\S+@\S+\.\S+$";


            return System.Text.RegularExpressions.Regex.IsMatch(textBox.Text, emailPattern);
        }


        public static bool IsPassword(TextBox textBox)
        {
            // At least one ASCII letter or digit is required and nothing else is allowed, so empty
            // text, spaces and symbols fail.
            return System.Text.RegularExpressions.Regex.IsMatch(textBox.Text, "^[a-zA-Z0-9]+$");
        }
    }
}
