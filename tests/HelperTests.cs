/*
 * Tests for the shared helpers: creating and repairing the XmlHelper settings file, registry
 * reads, the server URL and its fallback, size text and folder sizes, the monthly folder that
 * replaces last month's, text box input rules and Unix time round trips. The tests write real
 * state (SaveXml.xml under Support.Dir and keys under HKEY_LOCAL_MACHINE), so they need write
 * access to both.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Foot_cmd.Common;
using Foot_cmd.FootForm;
using Microsoft.Win32;
using NordevikSdk.Common;
using Xunit;

namespace Tests
{
    public class HelperTests
    {
        [Fact]
        public void XmlHelperMakesTheFileKeepsValuesAndAppendsMissingNames()
        {
            string file = Support.Dir + "xmldata/SaveXml.xml";
            // Deleting the file first makes the read below go through the path that creates it;
            // the test then checks that the file holds three elements, in that order, each empty.
            if (File.Exists(file))
                File.Delete(file);
            Assert.Equal("", XmlHelper.Instance.BackDataWay(TypeXml.帐号));
            var made = System.Xml.Linq.XDocument.Load(file).Root.Elements();
            Assert.Equal(new[] { "自动登陆", "帐号", "密码" }, made.Select(e => e.Name.LocalName));
            Assert.All(made, e => Assert.Equal("", e.Value.Trim()));
            XmlHelper.Instance.ChengDataWay(TypeXml.帐号, "shop01");
            Assert.Equal("shop01", XmlHelper.Instance.BackDataWay(TypeXml.帐号));
            // The file is cut down to only the account element, so writing the password has to add
            // the missing element while the existing value "a" stays.
            File.WriteAllText(file, "<Message><帐号>a</帐号></Message>");
            XmlHelper.Instance.ChengDataWay(TypeXml.密码, "secret");
            Assert.Equal("secret", XmlHelper.Instance.BackDataWay(TypeXml.密码));
            Assert.Equal("a", XmlHelper.Instance.BackDataWay(TypeXml.帐号));
        }

        [Fact]
        public void RegistryHelpersReadAValueAndThrowForAMissingKey()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\FootCmdTest"))
                key.SetValue("store", "A-12");
            Assert.Equal("A-12", RegistryHelpers.GetRegistryValue("SOFTWARE\\FootCmdTest", "store"));
            // ThrowsAny accepts any exception type, so the test does not fix which error a missing
            // key gives.
            Assert.ThrowsAny<Exception>(() => RegistryHelpers.GetRegistryValue("SOFTWARE\\FootCmdMissing", "store"));
        }

        [Fact]
        public void UrlComesFromTheRegistryAndFallsBackToTheLastOne()
        {
            Support.SetUrl("http://127.0.0.1:5123");
            Assert.Equal("http://127.0.0.1:5123", FootSdkApi.Common.CommonData.Url);
            // Once the url value is deleted, CommonData.Url still gives the address read before,
            // which is the fallback under test.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\IXVELIA"))
                key.DeleteValue("url");
            Assert.Equal("http://127.0.0.1:5123", FootSdkApi.Common.CommonData.Url);
        }

        [Fact]
        public void SizesAndFolders()
        {
            // 1024 bytes gives 1.0KB, and 1023 * 1024 stays in KB as 1023.0KB. 1536 * 1024 gives
            // 1.5MB. 2L << 30 and 3L << 40 are 2 and 3 in GB and TB, and need long to avoid int
            // overflow.
            Assert.Equal("1.0KB", CommonData.ShowSize(1024));
            Assert.Equal("1023.0KB", CommonData.ShowSize(1023 * 1024));
            Assert.Equal("1.5MB", CommonData.ShowSize(1536 * 1024));
            Assert.Equal("2.0GB", CommonData.ShowSize(2L << 30));
            Assert.Equal("3.0TB", CommonData.ShowSize(3L << 40));

            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root + "/a/b");
            File.WriteAllBytes(root + "/one.bin", new byte[100]);
            File.WriteAllBytes(root + "/a/b/two.bin", new byte[23]);
            // 100 + 23 = 123: the file two levels down is counted too.
            Assert.Equal(123, CommonData.GetDirectoryLength(root));
            Assert.Equal(123, CommonData.GetDirectOrFileSize(root));
            Assert.Equal(100, CommonData.GetDirectOrFileSize(root + "/one.bin"));
            // A path that does not exist gives -1 rather than an exception.
            Assert.Equal(-1, CommonData.GetDirectOrFileSize(root + "/missing"));

            // A folder named for last month (yyyyMM) is made so the test can check that
            // CreateDirectWay removes it. The doubled slash matches the text of the path it
            // returns, since StartsWith compares characters, not paths.
            string lastMonth = root + "//" + DateTime.Now.AddMonths(-1).ToString("yyyyMM");
            Directory.CreateDirectory(lastMonth);
            string made = CommonData.CreateDirectWay(root);
            Assert.True(Directory.Exists(made));
            Assert.StartsWith(root + "//" + DateTime.Now.ToString("yyyyMM"), made);
            Assert.False(Directory.Exists(lastMonth));
        }

        [Fact]
        public void InputRulesAndTimeConversions()
        {
            // IsRangeNumer reads a TextBox, so the text is wrapped in one. With range 60 the
            // accepted values are 1 to 60 inclusive; 0, 61 and non-digit text fail.
            bool Range(string text, int range) => CommonData.IsRangeNumer(new TextBox { Text = text }, range);
            Assert.True(Range("1", 60));
            Assert.True(Range("60", 60));
            Assert.False(Range("0", 60));
            Assert.False(Range("61", 60));
            Assert.False(Range("4a", 60));
            Assert.True(CommonData.IsValidEmail(new TextBox { Text = "a@b.cn" }));
            Assert.False(CommonData.IsValidEmail(new TextBox { Text = "a@b" }));
            Assert.True(CommonData.IsPassword(new TextBox { Text = "Abc123" }));
            Assert.False(CommonData.IsPassword(new TextBox { Text = "abc 123" }));
            DateTime day = new DateTime(1990, 5, 17);
            // Converting 1990-05-17 to Unix time and back must give the same DateTime, and Unix
            // time 0 must give 0 again.
            Assert.Equal(day, CommonData.FromUnixTime(CommonData.FromDateTime(day)));
            Assert.Equal(0, CommonData.FromDateTime(CommonData.FromUnixTime(0)));
        }
    }
}
