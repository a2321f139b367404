using Foot_cmd.Dto;
using FootAPI.Dto;
using Newtonsoft.Json.Linq;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NordevikSdk;

namespace Foot_cmd
{
    public partial class MainForm : Form
    {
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
        /// Fixed exposure per camera, indexed by device id, so this holds settings for ids 0 to 5
        /// only; a seventh device would index past the end.
        /// </summary>
        public static int[] expr = new int[] { 64, 64, 32, 32, 128, 128 };
        /// <summary>
        /// The preview loop runs inside the Load handler, so Load does not return until the preview
        /// stops.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            openDevice();
            VideoCapture videoCapture = new VideoCapture();
            // For example, at 30 fps this gives 1000 / 30 = 33.33, rounded to 33 ms per frame.
            double milliseconds = Math.Round(1000 / videoCapture.Fps);
            Mat mat = new Mat();
            int index = 0;
            bool IsPlay = true;
            Window window = new Window("Merge_Mesh_Cloud2");
            window.Resize(520, 335);
            window.Move(0, 0);
            OpenCvSharp.Size size = new OpenCvSharp.Size(520, 335);
            if (videoCapture.IsOpened())
            {
                while (IsPlay)
                {
                    // Pumps window messages so the form stays responsive while this loop holds the
                    // UI thread.
                    Application.DoEvents();
                    index++;
                    if (!videoCapture.Read(mat))
                    {
                        videoCapture.Release();
                        Cv2.DestroyAllWindows();
                        IsPlay = false;
                    }
                    // Frames with zero width are skipped so Resize and ShowImage never get an
                    // empty image.
                    if (mat.Width > 0)
                    {
                        window.Move(0, 0);
                        Cv2.Resize(mat, mat, size); //大小调整
                        window.ShowImage(mat);
                    }
                    if (Cv2.WaitKey(10) != 0xFF)
                    {
                        videoCapture.Release();
                        Cv2.DestroyAllWindows();
                        IsPlay = false;
                    }
                }
            }
        }
        /// <summary>
        /// Opens a depth stream for every device found; the stream calls return 1 on success.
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
                    // Exposure sets the laser intensity and is applied only to streams that
                    // opened.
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
        }
        void CloseDevice()
        {
            processor.Stop();
            // The stream count comes from processor, not from the count found in openDevice.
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

                // The title shows the time before and after SaveImg, so the save duration can be
                // read from it.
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
                // 嵌到panel中
                IntPtr formhWnd = MainForm.FindWindow(null, "Merge_Mesh_Cloud");
                IntPtr panelhWnd = panel1.Handle;
                // Embeds the top-level window titled "Merge_Mesh_Cloud" into panel1.
                MainForm.SetParent(formhWnd, panelhWnd);
                this.Text = "";
                string exePath = AppDomain.CurrentDomain.BaseDirectory + @"footscan_export\footscan.exe";
                string asc_path = processor.save_path + @"\scan_cloud.asc";
                string dir = processor.save_path + @"\output";
                if (!File.Exists(asc_path))
                {
                    MessageBox.Show("找不到文件：" + asc_path);
                    return;
                }
                Process p = new Process();
                var currentDirectory = @exePath.Replace("footscan.exe", "");
                // The working directory is the application folder, not the footscan_export folder.
                p.StartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                p.StartInfo.FileName = exePath;
                // The two paths are joined by one space without quotes, so a save_path with spaces
                // splits into extra arguments.
                p.StartInfo.Arguments = asc_path+@" "+ dir;
                p.Start();

                string jsonResultFile = dir + "/scan.json";
                // Start does not wait, so scan.json is read only if it already exists at this
                // point.
                if (File.Exists(jsonResultFile))
                {
                    // While any footscan process is still running, this returns at once and the
                    // result is not read.
                    while (Process.GetProcessesByName("footscan").Length > 0)
                    {
                        return;
                    }
                    string json = File.ReadAllText(jsonResultFile);
                    FootAllDto footAllDto = JsonHelper.Instance.Deserialize<FootAllDto>(json);
                    //按枚举定义KeysteoClassification
                    if (footAllDto != null)
                    {
                        if (footAllDto.status == (int)KeysteoClassification.OK)
                        {
                            var resultPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "FootSdkApi";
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

    }
}
