/*
 * Drives the main window Form2 in-process: the Chinese table loaded at start, the language menu
 * switching both Form2's table and an open record manager, the static field validators and the
 * message boxes they show, and a single-instance check that launches the executable twice.
 * Form2.lanSet and Form2.language are static, so a test that switches language changes what later
 * tests see until Support.Start runs again.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Foot_cmd;
using NordeVikSdk;
using Xunit;

namespace Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartBuildsForm2WithTheChineseTable()
        {
            using (Form2 form = Support.Start())
            {
                Assert.Equal("CN", Form2.lanSet);
                // A lower bound on the number of entries, so added entries do not fail the test.
                Assert.True(Form2.language.Count >= 612);
                Assert.Equal("文件管理", Form2.language["str109"]);
                // The window title is taken from the table's form2_title entry.
                Assert.Equal(Form2.language["form2_title"], form.Text);
            }
        }

        [Fact]
        public void LanguageMenuSwitchesTheTableAndTheOpenRecordManager()
        {
            using (Form2 form = Support.Start())
            {
                // The manager is opened with the current table. After the menu click, Assert.Same
                // checks that it holds the same dictionary object as Form2, and its title is
                // expected to follow.
                Form_manageFile manager = Form_manageFile.GetInstance(Form2.language);
                manager.Show();
                ((ToolStripMenuItem)Support.Field(form, "menu_EN")).PerformClick();
                Assert.Equal("EN", Form2.lanSet);
                Assert.True(Form2.language.Count >= 400);
                Assert.Equal("Record manager", Form2.language["str109"]);
                Assert.Same(Form2.language, Form_manageFile.language);
                Assert.Equal("Record manager", manager.Text);
                ((ToolStripMenuItem)Support.Field(form, "menu_JAP")).PerformClick();
                Assert.Equal("JAP", Form2.lanSet);
                Assert.Equal("ファイル管理", Form2.language["str109"]);
                manager.Hide();
            }
        }

        [Fact]
        public void FieldChecksKeepToTheirRangesAndLetAnEmptyBoxPassOnlyWhileTyping()
        {
            // The form is disposed at once; only the static state that Start sets up is needed,
            // since the validators are static.
            Support.Start().Dispose();
            TextBox box = new TextBox();
            // Check sets the text and runs the validator inside WithDialogs, which collects the
            // message boxes shown. A failing check must show exactly one box and a passing one
            // none.
            bool Check(System.Func<TextBox, bool, bool> check, string text, bool emptyFails)
            {
                box.Text = text;
                bool result = false;
                var boxes = Support.WithDialogs(() => result = check(box, emptyFails));
                Assert.Equal(result ? 0 : 1, boxes.Count);
                return result;
            }
            // Each validator is paired with its inclusive maximum: height 250, weight 300, shoe
            // size 60.
            foreach (var (check, max) in new (System.Func<TextBox, bool, bool>, int)[]
                { (Form2.checkTextBox_userHeight, 250), (Form2.checkTextBox_userWeight, 300), (Form2.checkTextBox_userShoeSize, 60) })
            {
                Assert.True(Check(check, "1", true));
                Assert.True(Check(check, max.ToString(), true));
                Assert.False(Check(check, "0", true));
                Assert.False(Check(check, (max + 1).ToString(), true));
                // Decimal text fails even when an empty box is allowed.
                Assert.False(Check(check, "17.5", false));
                // With emptyFails false, as while typing, an empty box passes; with true it fails.
                Assert.True(Check(check, "", false));
                Assert.False(Check(check, "", true));
            }
        }

        [Fact]
        public void SecondLaunchShowsTheRunningCopyAndExits()
        {
            ProcessStartInfo start = new ProcessStartInfo(Support.Dir + "Foot_cmd", "Foot_cmd.exe")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Support.Dir
            };
            using (Process first = Process.Start(start))
            {
                try
                {
                    // Waits until a process named Foot_cmd exists, then pauses 1500 ms so the
                    // first copy is running before the second starts.
                    Support.WaitFor(() => Process.GetProcessesByName("Foot_cmd").Length > 0, 10);
                    System.Threading.Thread.Sleep(1500);
                    using (Process second = Process.Start(start))
                    {
                        // The second copy must exit within 20000 ms and write "ShowWindow:0" to
                        // its redirected standard output, while the first copy keeps running.
                        Assert.True(second.WaitForExit(20000));
                        Assert.Contains("ShowWindow:0", second.StandardOutput.ReadToEnd());
                    }
                    Assert.False(first.HasExited);
                }
                finally
                {
                    // In finally, so the first copy is killed even when an assertion fails.
                    first.Kill();
                }
            }
        }
    }
}
