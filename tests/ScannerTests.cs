/*
 * Checks the scanner window against its devices, skipped on Arm by OpenCvFact. OpenScanner shows a
 * MainForm and reads its private processor by reflection. The cases then call the processor's
 * SaveImg or the form's button2_Click, and check the files, return codes, Form2.OutPath and
 * fileManage.json records that follow. Every case closes the window in a finally block, and the
 * calibration case puts its model file back there, so later cases start from the same state.
 */
using System.IO;
using System.Linq;
using Foot_cmd;
using Xunit;

namespace Tests
{
    public class ScannerTests
    {
        /// <summary>The scanner window, shown: its Load opens the devices and starts the preview.</summary>
        private static MainForm OpenScanner(out object processor)
        {
            Support.Start().Dispose();
            MainForm form = new MainForm();
            form.Show();
            // Field reads a non-public instance field; a null value would mean Load created no
            // processor.
            processor = Support.Field(form, "processor");
            Assert.NotNull(processor);
            return form;
        }

        [OpenCvFact]
        public void MergeSavesOneDepthImagePerCameraAndTheCloud()
        {
            using (MainForm form = OpenScanner(out object processor))
            {
                try
                {
                    // SaveImg with 2 returns 0 and leaves three depth images, with a count of 1 in
                    // each of the first three camera slots.
                    Assert.Equal(0, Support.Call(processor, "SaveImg", 2));
                    string folder = (string)Support.Field(processor, "save_path");
                    Assert.Equal(3, Directory.GetFiles(folder, "*_depth.png").Length);
                    Assert.Equal(new[] { 1, 1, 1 }, ((int[])Support.Field(processor, "get_image_cnt")).Take(3));
                    // Each line of the cloud file holds three space-separated numbers.
                    string[] first = File.ReadLines(folder + "/scan_cloud.asc").First().Split(' ');
                    Assert.Equal(3, first.Length);
                    Assert.True(File.ReadLines(folder + "/scan_cloud.asc").Count() > 10000);
                }
                finally
                {
                    form.Close();
                }
                // Closing the window closed the depth streams.
                object[] frame = { 0, 0, 0, 0, System.IntPtr.Zero };
                Assert.False((bool)typeof(MainForm).Assembly.GetType("Foot_cmd.VriApi").GetMethod("VriGetDepth").Invoke(null, frame));
            }
        }

        [OpenCvFact]
        public void CalibrationNeedsTheTargetModel()
        {
            string model = Support.Dir + "ini/StandardModel_New_OR.ply";
            using (MainForm form = OpenScanner(out object processor))
            {
                try
                {
                    Assert.Equal(0, Support.Call(processor, "SaveImg", 1));
                    Assert.Contains("VRI2T0001", File.ReadAllText(Support.Dir + "ini/calib_result.ini"));
                    File.Move(model, model + ".away");
                    // With the target model moved away, the same calibration call returns -103
                    // instead of 0.
                    Assert.Equal(-103, Support.Call(processor, "SaveImg", 1));
                }
                finally
                {
                    // The model is restored before anything else, even when an assert failed, so
                    // the next case can calibrate.
                    if (File.Exists(model + ".away"))
                        File.Move(model + ".away", model);
                    form.Close();
                }
            }
        }

        /// <summary>button2 on a saved scan folder holding the given cloud.</summary>
        private static string Model(string name, int step, int clicks)
        {
            string scan = "./img/" + name;
            // An earlier run's folder is removed so the only input is the cloud written below.
            if (Directory.Exists(scan))
                Directory.Delete(scan, true);
            Directory.CreateDirectory(scan);
            // The step sets density: step 4 gives 23 x by 63 y points per foot, 2898 in all; step
            // 40 gives 3 by 7 per foot, only 42.
            Support.WriteCloud(scan + "/scan_cloud.asc", step);
            using (MainForm form = OpenScanner(out object processor))
            {
                try
                {
                    // GetField without binding flags finds only a public field, so save_path must
                    // stay public.
                    processor.GetType().GetField("save_path").SetValue(processor, scan);
                    for (int i = 0; i < clicks; i++)
                        Support.Call(form, "button2_Click", null, null);
                }
                finally
                {
                    form.Close();
                }
            }
            // Modelling writes its output into this subfolder of the scan folder.
            return scan + "/output";
        }

        [OpenCvFact]
        public void ModellingAnOkScanHandsOnReportInfoAndOneRecord()
        {
            // A folder name with a space reaches footscan as one argument.
            string dir = Model("scanner ok", 4, 2);
            Assert.True(File.Exists(dir + "/toe_report.pdf"));
            Assert.Contains("\"status\":0", File.ReadAllText(dir + "/info.json"));
            Assert.Equal(dir, Form2.OutPath);
            var index = Newtonsoft.Json.JsonConvert.DeserializeObject<Foot_cmd.Dto.ManageFile>(File.ReadAllText(Support.Dir + "img/fileManage.json"));
            var record = Assert.Single(index.data, d => d.pathInfo == dir);
            Assert.Equal("0", record.pdfInfo);
            Assert.Equal("0", record.modeInfo);
            // No two records in the index may share a scanning code.
            Assert.Equal(index.data.Count, index.data.Select(d => d.scanningCode).Distinct().Count());
        }

        [OpenCvFact]
        public void AScanWithTooFewPointsAddsNoRecord()
        {
            string dir = Model("scanner-few", 40, 1);
            // Too few points give status 2, no info.json and no index record.
            Assert.Contains("\"status\":2", File.ReadAllText(dir + "/scan.json"));
            Assert.False(File.Exists(dir + "/info.json"));
            Assert.Null(Support.Record(dir));
        }
    }
}
