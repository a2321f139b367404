/*
 * Tests the record manager Form_manageFile and HttpService against a CloudServer test server.
 * Support.MakeRecord writes a scan folder under img and adds an entry to img/fileManage.json. The
 * tests read that entry's pdfInfo and modeInfo: "2" marks an upload that has finished and "0" one
 * still waiting. Select opens the manager through GetInstance, selects a record's row and fires
 * the click handler. The upload, delete, PDF and edit handlers are then called directly, and their
 * results are checked in the files, on the server's disk and in the message boxes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Foot_cmd;
using Foot_cmd.Dto;
using FootSdkApi.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NordeVikSdk;
using Xunit;

namespace Tests
{
    public class RecordManagerTests
    {
        /// <summary>The record manager, shown, with the row of dir selected as a click selects it.</summary>
        private static Form_manageFile Select(string dir)
        {
            // Select reuses whatever GetInstance returns, so a manager left open by one test is
            // the one the next test drives.
            Form_manageFile manager = Form_manageFile.GetInstance(Form2.language);
            manager.Show();
            // The 60-second upload timer is driven by the tests themselves.
            ((System.Timers.Timer)Support.Field(manager, "FileManageTimer")).Interval = int.MaxValue;
            // The grid is refreshed from the index first; First throws if no row's pathInfo equals
            // dir.
            manager.DisplayFileInfo();
            DataGridView grid = (DataGridView)Support.Field(manager, "dataGridView1");
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["pathInfo"].Value == dir);
            grid.CurrentCell = row.Cells[0];
            // The handler gets a null sender and null event args, so the selection comes only from
            // CurrentCell, set just above.
            Support.Call(manager, "dataGridView1_CellClick", null, null);
            return manager;
        }

        /// <summary>
        /// Reads the record's info.json back as a FootAllDto.
        /// </summary>
        private static FootAllDto Info(string dir) => JsonConvert.DeserializeObject<FootAllDto>(File.ReadAllText(dir + "/info.json"));

        [Fact]
        public void UploadSendsReportImagesAndModelsAndMarksTheRecordDone()
        {
            // Start and dispose fill Form2's static state, such as the language table that the
            // manager uses.
            Support.Start().Dispose();
            using (CloudServer server = new CloudServer())
            {
                string dir = Support.MakeRecord("manager-upload");
                // The report's bytes are kept so the test can show that the upload rewrote the
                // file.
                byte[] before = File.ReadAllBytes(dir + "/toe_report.pdf");
                Support.Call(Select(dir), "button_UploadFile_Click", null, null);
                // Polls until both the report flag and the model flag of the index entry read "2".
                Assert.True(Support.WaitFor(() => Support.Record(dir).pdfInfo == "2" && Support.Record(dir).modeInfo == "2"));
                FootAllDto info = Info(dir);
                // The id is given by the server, so a value above 1 shows it was written back into
                // info.json.
                Assert.True(info.MesInfo.id > 1);
                Assert.NotEmpty(info.path);
                Assert.NotEqual(before, File.ReadAllBytes(dir + "/toe_report.pdf"));
                // The server keeps each record in a folder named by its id under server.Data.
                string stored = Path.Combine(server.Data, info.MesInfo.id.ToString());
                Assert.True(File.Exists(stored + "/toe_report.pdf"));
                Assert.Contains(info.path, File.ReadAllText(stored + "/record.json"));
                // An exact count, so a missing or extra uploaded file fails the test.
                Assert.Equal(11, Directory.GetFiles(stored + "/files").Length);
                Assert.Contains(info.MesInfo.archTesting, File.ReadAllText(stored + "/mesinfo.json"));
            }
        }

        [Fact]
        public void TimerUploadsAWaitingRecord()
        {
            Support.Start().Dispose();
            using (CloudServer server = new CloudServer())
            {
                // All record folders and the index are removed, so the new record is the only one
                // waiting when the timer handler runs.
                foreach (string dir in Directory.GetDirectories("img"))
                    Directory.Delete(dir, true);
                File.Delete("img/fileManage.json");
                string waiting = Support.MakeRecord("manager-timer");
                Form_manageFile manager = Select(waiting);
                // The timer's handler is called directly instead of waiting for the timer.
                Support.Call(manager, "FileManageEvent", null, null);
                Assert.True(Support.WaitFor(() => Support.Record(waiting).pdfInfo == "2" && Support.Record(waiting).modeInfo == "2"));
            }
        }

        [Fact]
        public void AnUnreachableServerIsReported()
        {
            Support.Start().Dispose();
            string dir = Support.MakeRecord("manager-unreachable");
            // The URL is changed after the record is made; the test expects nothing to listen on
            // port 9 of the loopback address.
            Support.SetUrl("http://127.0.0.1:9");
            Form_manageFile manager = Select(dir);
            // until stops the wait as soon as a box has appeared. That single box must start with
            // str609 followed by the record's folder.
            List<string> boxes = Support.WithDialogs(() => Support.Call(manager, "button_UploadFile_Click", null, null), until: b => b.Count > 0);
            Assert.StartsWith(Form2.language["str609"] + dir, Assert.Single(boxes));
        }

        [Fact]
        public void ACodeOneAnswerLeavesTheStatusWaiting()
        {
            Support.Start().Dispose();
            using (CloudServer server = new CloudServer())
            {
                string dir = Support.MakeRecord("manager-refused");
                FootAllDto info = Info(dir);
                // An id the test server does not know, so it answers with code 1 and the message
                // checked at the end.
                info.MesInfo.id = 99999;
                File.WriteAllText(dir + "/info.json", JsonConvert.SerializeObject(info));
                ManageFile index = JsonConvert.DeserializeObject<ManageFile>(File.ReadAllText("img/fileManage.json"));
                // The report is marked as uploaded in the index, so the model status is what this
                // test follows.
                index.data.First(d => d.pathInfo == dir).pdfInfo = "2";
                File.WriteAllText("img/fileManage.json", JsonConvert.SerializeObject(index));
                DateTime written = File.GetLastWriteTimeUtc("img/fileManage.json");
                // The pause of 1100 ms makes a later rewrite of the index get a strictly later
                // timestamp, even on a file system that stores whole seconds.
                System.Threading.Thread.Sleep(1100);
                Form_manageFile manager = Select(dir);
                Support.Call(manager, "button_UploadFile_Click", null, null);
                // A new write time on the index is taken as the sign that the upload has finished.
                Assert.True(Support.WaitFor(() => File.GetLastWriteTimeUtc("img/fileManage.json") > written));
                // The model status stays "0", nothing is stored under 99999, and the label str608
                // ends with the server's message.
                Assert.Equal("0", Support.Record(dir).modeInfo);
                Assert.False(Directory.Exists(Path.Combine(server.Data, "99999")));
                Assert.EndsWith("unknown id 99999", ((Label)Support.Field(manager, "str608")).Text);
            }
        }

        [Fact]
        public void DeleteRemovesTheEntryAndTheScanFolder()
        {
            Support.Start().Dispose();
            string dir = Support.MakeRecord("manager-delete");
            Support.Call(Select(dir), "button_deleteFile_Click", null, null);
            // Record gives null once the index entry is gone.
            Assert.Null(Support.Record(dir));
            Assert.False(Directory.Exists("img/manager-delete"));
        }

        [Fact]
        public void PdfButtonOpensTheReportInAViewerOrSaysItIsMissing()
        {
            Support.Start().Dispose();
            string dir = Support.MakeRecord("manager-pdf");
            Form_manageFile manager = Select(dir);
            // While the report exists no message box appears. The viewer is found by a process
            // name starting with mupdf whose /proc/<id>/cmdline holds the report path.
            Assert.Empty(Support.WithDialogs(() => Support.Call(manager, "button_OpenPdfFile_Click", null, null)));
            Process viewer = null;
            Assert.True(Support.WaitFor(() => (viewer = Process.GetProcesses().FirstOrDefault(p => p.ProcessName.StartsWith("mupdf")
                && File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(dir + "/toe_report.pdf"))) != null, 15));
            viewer.Kill();
            // With the report deleted, the second click must show exactly one box starting with
            // str610.
            File.Delete(dir + "/toe_report.pdf");
            List<string> boxes = Support.WithDialogs(() => Support.Call(manager, "button_OpenPdfFile_Click", null, null));
            Assert.StartsWith(Form2.language["str610"], Assert.Single(boxes));
        }

        [Fact]
        public void EditRefusesABadFieldThenRewritesInfoIndexAndReport()
        {
            Support.Start().Dispose();
            string dir = Support.MakeRecord("manager-edit");
            ManageFile index = JsonConvert.DeserializeObject<ManageFile>(File.ReadAllText("img/fileManage.json"));
            // The report is marked "2" first so the test can see the edit reset it to "0".
            index.data.First(d => d.pathInfo == dir).pdfInfo = "2";
            File.WriteAllText("img/fileManage.json", JsonConvert.SerializeObject(index));
            Form_manageFile manager = Select(dir);
            // step counts the times the dialog callback runs; each run schedules the next action
            // with BeginInvoke.
            int step = 0;
            List<string> boxes = Support.WithDialogs(() => Support.Call(manager, "batch_measure_edit_batch_object_Click", null, null), form =>
            {
                void Set(string name, string text) => form.Controls.Find(name, true)[0].Text = text;
                Button confirm = (Button)form.Controls.Find("dialog_button_confirm", true)[0];
                // Each step runs after the tick, since typing and confirming may open message boxes.
                if (step == 0)
                    form.BeginInvoke(new Action(() =>
                    {
                        Set("textBox_userName", "王五");
                        Set("textBox_userWeight", "60");
                        Set("textBox_userShoeSize", "42");
                        // A height of 260 is above the 250 limit, so the first confirm is refused
                        // with the check_height box and the dialog stays open for step 1.
                        Set("textBox_userHeight", "260");
                        ((DateTimePicker)form.Controls.Find("dateTimePicker1", true)[0]).Value = DateTime.Today.AddYears(-30).AddDays(-10);
                        confirm.PerformClick();
                    }));
                else if (step == 1)
                    form.BeginInvoke(new Action(() =>
                    {
                        Set("textBox_userHeight", "170");
                        confirm.PerformClick();
                    }));
                step++;
            });
            Assert.Contains(Form2.language["check_height"], boxes);
            FootAllDto info = Info(dir);
            Assert.Equal("王五", info.user.name);
            Assert.Equal("170", info.user.stature);
            Assert.Equal(30, info.age);
            Assert.Equal("王五", Support.Record(dir).name);
            // The saved edit resets the report flag, and PdfText finding the new name shows the
            // report was rewritten.
            Assert.Equal("0", Support.Record(dir).pdfInfo);
            Assert.Contains("王五", Support.PdfText(dir + "/toe_report.pdf"));

            // A report that can't be rewritten is said to have failed.
            File.WriteAllText(dir + "/toe_report.pdf", "not a pdf");
            // Only confirm is clicked. The broken report makes the edit fail, and the single box
            // starts with the batch_measure_edit_batch_object text.
            boxes = Support.WithDialogs(() => Support.Call(manager, "batch_measure_edit_batch_object_Click", null, null), form =>
                form.BeginInvoke(new Action(() => ((Button)form.Controls.Find("dialog_button_confirm", true)[0]).PerformClick())));
            Assert.StartsWith(Form2.language["batch_measure_edit_batch_object"], Assert.Single(boxes));
        }

        [Fact]
        public void HttpServiceCallsReachTheServer()
        {
            using (CloudServer server = new CloudServer())
            {
                // The server echoes each request back under data: its method, its query with each
                // value in an array, and its JSON body.
                JObject get = JObject.Parse(HttpService.GetRest("/api/device/list", new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("page", "2") }));
                Assert.Equal("GET", (string)get["data"]["method"]);
                Assert.Equal("2", (string)get["data"]["query"]["page"][0]);

                JObject post = JObject.Parse(HttpService.PostRest("/api/device/login", "{\"user\":\"shop\"}"));
                Assert.Equal("shop", (string)post["data"]["json"]["user"]);

                // PutRest returns an OpResult instead of text, with the parsed echo in Data.
                OpResult put = HttpService.PutRest("/api/device/state", "{\"on\":true}");
                Assert.Equal(OpResultCode.Success, put.Code);
                Assert.Equal("PUT", (string)((JObject)put.Data)["method"]);

                string file = Path.GetTempFileName();
                File.WriteAllText(file, "12345");
                // A 5-byte file is posted once with a form field and once with none; the file
                // arrives in both cases.
                JObject multipart = JObject.Parse(HttpService.HttpPostData("/api/device/log", file, new NameValueCollection { { "device", "A1" } }));
                Assert.Equal("A1", (string)multipart["data"]["fields"]["device"]);
                Assert.Equal(5, (int)multipart["data"]["files"][0]["size"]);
                multipart = JObject.Parse(HttpService.HttpPostData("/api/device/log", file, new NameValueCollection()));
                Assert.Equal(5, (int)multipart["data"]["files"][0]["size"]);

                JObject batch = JObject.Parse(HttpService.BatchPostRest("/api/device/login", "{\"user\":\"shop\"}"));
                Assert.Equal("shop", (string)batch["data"]["json"]["user"]);

                // Files larger than the 6 MB read buffer arrive whole, with the fields beside them.
                string large = Path.GetTempFileName();
                // 7 << 20 is 7,340,032 bytes, above the 6,291,456 of a 6 MB buffer.
                File.WriteAllBytes(large, new byte[7 << 20]);
                JObject array = JObject.Parse(HttpService.HttpUploadFile("/api/device/log", new[] { large }, new Dictionary<string, string> { { "device", "A1" } }, System.Text.Encoding.UTF8));
                Assert.Equal("A1", (string)array["data"]["fields"]["device"]);
                Assert.Equal(7 << 20, (int)array["data"]["files"][0]["size"]);
                // This overload takes a JObject whose file array lists each part's field name,
                // file name and path.
                JObject listed = JObject.Parse(HttpService.HttpUploadFile("/api/device/log", new JObject { ["data"] = new JObject(), ["file"] = new JArray(new JObject { ["name"] = "file3d", ["filename"] = "big.stl", ["path"] = large }) }));
                Assert.Equal(7 << 20, (int)listed["data"]["files"][0]["size"]);
                JObject files = JObject.Parse(HttpService.uploadFiles("/api/device/log", new[] { file, large }));
                // The sizes must come back in the order the paths were given: 5, then 7 << 20.
                Assert.Equal(new[] { 5, 7 << 20 }, files["data"]["files"].Select(f => (int)f["size"]));
                // No file is left open once the upload returns.
                Assert.DoesNotContain(large, Support.Run("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd"));
            }
        }

        [Fact]
        public void HttpServiceAnswersWithTheErrorWhenNothingListens()
        {
            Support.SetUrl("http://127.0.0.1:9");
            // With nothing listening, PutRest reports Error through its code instead of throwing.
            Assert.Equal(OpResultCode.Error, HttpService.PutRest("/api/device/state", "{}").Code);
            string answer = HttpService.HttpUploadFile("/api/device/data/save", JObject.Parse("{\"data\":{},\"file\":[]}"));
            // HttpUploadFile returns text that is not a JSON object instead of throwing.
            Assert.False(answer.StartsWith("{"));
        }
    }
}
