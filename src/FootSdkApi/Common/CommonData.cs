using Microsoft.Win32;

namespace FootSdkApi.Common
{
    public class CommonData
    {
        public const string ApiVersionInfo = "FootSdkApi 程序 V1.2.2 -- 版本日期 20241216";
        public static string url = "http://api.vendor.example";//默认
        public const int commonTimeOut = 10;
        public const int commonFileTimeOut = 30;
        /// <summary>
        /// Every read goes back to the registry, so a changed value takes effect without a restart.
        /// </summary>
        public static string Url
        {
            get
            {
                try
                {
                    System.Console.Out.Flush();
                    string urlReadAddress = "IXVELIA";
                    var regzk = Registry.LocalMachine.OpenSubKey("SOFTWARE", false);
                    var regzxkj = regzk.OpenSubKey(urlReadAddress);
                    if (regzxkj == null)
                    {
                        regzxkj = regzk.CreateSubKey(urlReadAddress);
                    }

                    // If the "url" value is missing or the key can't be opened, the exception is
                    // caught and the last url, first the default, is returned. Both keys are
                    // closed either way.
                    using (regzk)
                    using (regzxkj)
                    if (regzxkj != null)
                    {
                        url = regzxkj.GetValue("url").ToString();
                    }
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine("Local Url Fail : {0}", ex.Message);
                }

                return url;
            }
        }
    }
}
