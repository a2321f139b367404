/*
 * Opens the depth streams when the form loads, starts an Image_Process that keeps getting images
 * from them, then shows a live preview from camera 0 in an OpenCV window until a read fails or a
 * key is pressed. The processor created in openDevice is shared by the button handlers and
 * CloseDevice, so they rely on Load having run first. button1 saves images, and button2 runs
 * footscan.exe on the processor's saved cloud and embeds its window in panel1. When that scan's
 * JSON has an OK status, HandOnResult builds the PDF report, writes info.json and records the scan
 * in the sample management file.
 */
using Foot_cmd.Dto;
using FootAPI.Dto;
using Newtonsoft.Json.Linq;
using OpenCvSharp;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NordevikSdk;
using NordevikSdk.Common;
using Newtonsoft.Json;
using System.Linq;

namespace Foot_cmd
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Created in openDevice; its save_path is the folder where button2 looks for
        /// scan_cloud.asc.
        /// </summary>
        private Image_Process processor;

        public MainForm()
        {
            InitializeComponent();
        }

        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string className, string name);

        [DllImport("User32.dll", EntryPoint = "SetParent")]
        private static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        /// <summary>
        /// Exposure values indexed by device id in openDevice; for example, device 2 gets 32.
        /// </summary>
        public static int[] expr = new int[] { 64, 64, 32, 32, 128, 128 };
        /// <summary>
        /// The preview loop runs inside the Load handler itself, and Application.DoEvents lets the
        /// form handle clicks and painting while it loops. If camera 0 does not open, the handler
        /// returns right after openDevice.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            openDevice();
            VideoCapture videoCapture = new VideoCapture(0);
            Mat mat = new Mat();
            bool IsPlay = true;
            Window window = new Window("Merge_Mesh_Cloud2");
            window.Resize(520, 335);
            window.Move(0, 0);
            OpenCvSharp.Size size = new OpenCvSharp.Size(520, 335);
            if (videoCapture.IsOpened())
            {
                while (IsPlay)
                {
                    Application.DoEvents();
                    if (!videoCapture.Read(mat))
                    {
                        videoCapture.Release();
                        Cv2.DestroyAllWindows();
                        IsPlay = false;
                    }
                    // Skips showing a frame while the Mat is still empty, before any frame has
                    // been read.
                    if (mat.Width > 0)
                    {
                        window.Move(0, 0);
                        // Resizes in place to 520x335, the same size given to the window above.
                        Cv2.Resize(mat, mat, size); //大小调整
                        window.ShowImage(mat);
                    }
                    // WaitKey gives -1 while no key is pressed; any key ends the preview.
                    if (Cv2.WaitKey(10) != -1)
                    {
                        videoCapture.Release();
                        Cv2.DestroyAllWindows();
                        IsPlay = false;
                    }
                }
            }
        }
        /// <summary>
        /// The order is: count the devices, save their info to ./ini, open each depth stream and
        /// set its exposure, then start the processor. A stream that fails to open is only logged,
        /// and the processor still gets the full device count.
        /// </summary>
        void openDevice()
        {
            //扫描注册中的所有相机
            int devcnt = VriApi.VriOpenDevice();
            Console.WriteLine("Device Count: " + devcnt.ToString());
            //获取SDK版本
            string sdk_ver = VriApi.GetSDKVersion();
            Console.WriteLine("SDK Version: " + sdk_ver);
            //保存设备信息
            VriApi.VriSaveDeviceInfo("./ini");
            for (int id = 0; id < devcnt; id++)
            {
                //初始化设备
                int retDepth = VriApi.VriOpenStreamDepth(id);
                //设置固定的expr来设置激光器强度
                if (retDepth == 1)
                {
                    VriApi.VriSetCamExp(id, expr[id]);
                    Console.WriteLine(String.Format("Stream {0} opened successfully.", id));
                }
                else
                {
                    Console.WriteLine(retDepth);
                    Console.WriteLine(String.Format("Stream {0} opened failed.", id));
                }
            }
            Console.WriteLine("按回车键退出...");
            // The preview and capture run on the devices found; reinitializing reopens each stream.
            processor = new Image_Process(devcnt, () =>
            {
                // The callback closes and reopens every stream and returns true only when each
                // reopen returned 1. Because &= does not stop early, a failure on one device still
                // lets the remaining devices be retried.
                bool allOpened = true;
                for (int id = 0; id < devcnt; id++)
                {
                    VriApi.VriCloseStreamDepth(id);
                    allOpened &= VriApi.VriOpenStreamDepth(id) == 1;
                }
                return allOpened;
            });
            processor.StartGettingImages();
        }
        void CloseDevice()
        {
            // The processor is stopped before the streams it was started on are closed, one per id
            // up to its device_cnt.
            processor.Stop();
            for (int id = 0; id < processor.device_cnt; id++)
            {
                int ret = VriApi.VriCloseStreamDepth(id);
                if (ret == 1)
                {
                    Console.WriteLine(String.Format("Stream {0} Stop successfully.", id));
                }
                else
                {
                    Console.WriteLine(ret);
                    Console.WriteLine(String.Format("Stream {0} Stop failed.", id));
                }
            }
        }
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {

                // The title ends up as "start = end", the local time before and after SaveImg(2),
                // which shows how long the save took.
                this.Text = processor.GetLocalTime();
                processor.SaveImg(2);
                this.Text = this.Text + " = " + processor.GetLocalTime();

 
            }
            catch (Exception exc)
            {
                MessageBox.Show("测试调用exe ex:" + exc.Message + exc.StackTrace);
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloseDevice();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                // The panel's handle becomes the new parent of the external tool's window.
                IntPtr panelhWnd = panel1.Handle;
                this.Text = "";
                // footscan.exe is resolved under the application base directory. It receives the
                // .asc cloud and an output folder, where scan.json is read from after it exits.
                string exePath = AppDomain.CurrentDomain.BaseDirectory + @"footscan_export\footscan.exe";
                string asc_path = processor.save_path + "/scan_cloud.asc";
                string dir = processor.save_path + "/output";
                if (!File.Exists(asc_path))
                {
                    MessageBox.Show("找不到文件：" + asc_path);
                    return;
                }
                Process p = new Process();
                p.StartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                p.StartInfo.FileName = exePath;
                // Each path is quoted, so a save_path with spaces stays one argument.
                p.StartInfo.Arguments = "\"" + asc_path + "\" \"" + dir + "\"";
                p.Start();
                // 嵌到panel中
                // Embeds the tool's top-level window titled "Merge_Mesh_Cloud" into panel1, once
                // it has appeared; the tool may also end before showing one.
                IntPtr formhWnd = IntPtr.Zero;
                // Polls every 100 ms and stops once the window is found or the process has exited.
                // If the process exits first, formhWnd is still IntPtr.Zero when SetParent runs.
                while (formhWnd == IntPtr.Zero && !p.WaitForExit(100))
                {
                    formhWnd = MainForm.FindWindow(null, "Merge_Mesh_Cloud");
                }
                MainForm.SetParent(formhWnd, panelhWnd);
                // Blocks the UI thread until the tool exits, so scan.json is read only after the
                // tool has finished writing its output.
                p.WaitForExit();

                // If scan.json is missing or deserializes to null, nothing further happens. Only
                // the OK status leads to a report, and the other statuses have empty branches.
                string jsonResultFile = dir + "/scan.json";
                if (File.Exists(jsonResultFile))
                {
                    string json = File.ReadAllText(jsonResultFile);
                    FootAllDto footAllDto = JsonHelper.Instance.Deserialize<FootAllDto>(json);
                    //按枚举定义KeysteoClassification
                    if (footAllDto != null)
                    {
                        if (footAllDto.status == (int)KeysteoClassification.OK)
                        {
                            // The FootSdkApi folder under the application base holds the report
                            // templates.
                            var resultPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "FootSdkApi";
                            HandOnResult(footAllDto, resultPath, dir);
                        }
                        else if (footAllDto.status == (int)KeysteoClassification.NoHaveFoot)
                        {
                            //未找到扫描数据：
                        }
                        else if (footAllDto.status == (int)KeysteoClassification.DataPointLess)
                        {
                            //扫描数据有效点非常少：
                        }
                        else if (footAllDto.status == (int)KeysteoClassification.NoFullFoot)
                        {
                            //找到的数据不全在扫描范围内
                        }
                        else if (footAllDto.status == (int)KeysteoClassification.AuxPointInfoError)
                        {
                            //扫描数据辅助点解析错误
                        }
                        else if (footAllDto.status == (int)KeysteoClassification.AuxPointFindError)
                        {
                            //扫描数据辅助点寻找错误
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("测试调用exe ex:" + exc.Message + exc.StackTrace);
            }
        }

        /// <summary>
        /// 生成报告并登记记录: the report from the template, info.json, one record per folder in
        /// img/fileManage.json, and the report shown in Form2.
        /// </summary>
        private void HandOnResult(FootAllDto footAllDto, string resultPath, string dir)
        {
            // For example, a lanSet of "JAP" selects toe_report_template_JAP.pdf and the
            // EditPdfJAP path.
            string templatePath = resultPath + "/toe_report_template_" + Form2.lanSet + ".pdf";
            string pdfPath = dir + "/toe_report.pdf";
            if (Form2.lanSet == "JAP")
            {
                SpirePdf.EditPdfJAP(ref footAllDto, templatePath, pdfPath, resultPath, dir, Form2.language);
            }
            else
            {
                SpirePdf.EditPdf(ref footAllDto, templatePath, pdfPath, resultPath, dir, Form2.language);
            }
            // footAllDto is passed by ref above, so info.json is written after any changes the PDF
            // step made to it.
            File.WriteAllText(dir + "/info.json", JsonConvert.SerializeObject(footAllDto));

            Directory.CreateDirectory(CommonData.SamplePath);
            string full_name = CommonData.SamplePath + CommonData.manageCfgFile;
            ManageFile manageFile = File.Exists(full_name)
                ? JsonHelper.Instance.Deserialize<ManageFile>(File.ReadAllText(full_name))
                : new ManageFile();
            // Records are matched by folder, so scanning into the same folder again updates its
            // entry instead of adding one. A new entry gets the highest existing scanningCode plus
            // 1; for example, codes 1, 2 and 5 give 6, and an empty list gives 1.
            ManageFileItem item = manageFile.data.FirstOrDefault(d => d.pathInfo == dir);
            if (item == null)
            {
                item = new ManageFileItem();
                item.scanningCode = manageFile.data.Count == 0 ? 1 : manageFile.data.Max(d => d.scanningCode) + 1;
                manageFile.data.Add(item);
            }
            item.measuringTime = footAllDto.time;
            item.name = footAllDto.user.name;
            item.sex = footAllDto.user.sex.ToString();
            // dateOfBirth is multiplied by 1000 before FromUnixTime, and the date is formatted
            // with the current culture's short date pattern.
            item.dateOfBirth = CommonData.FromUnixTime(footAllDto.user.dateOfBirth * 1000).ToShortDateString();
            item.shoeSize = footAllDto.user.shoeSize;
            // Both flags are reset to "0" on every write, including for an existing record.
            item.pdfInfo = "0";
            item.modeInfo = "0";
            item.pathInfo = dir;
            // The whole management file is rewritten with every record, not only the changed one.
            File.WriteAllText(full_name, JsonConvert.SerializeObject(manageFile));

            Form2.OutPath = dir;
            // Loads the report into the first open Form2's viewer; if no Form2 is open, the ?.
            // skips this step.
            Application.OpenForms.OfType<Form2>().FirstOrDefault()?.pdfViewer1.LoadFromFile(pdfPath);
        }

    }
}
