/*
 * Runs a live depth preview for several cameras and captures one depth image per camera on
 * request, then optionally runs calibration or point merging on the saved folder. The constructor
 * starts two threads at once. One shows each camera's frame in a window and stores the last key
 * read by WaitKey in currentKey. The other polls that key and either stops both loops or calls
 * SaveImg. SaveImg pauses the preview through start_get_img, and camLock keeps its reads apart
 * from the preview loop's reads. CamCalib and Merge read the folder that SaveImg has just written
 * to save_path.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;
using OpenCvSharp;

namespace Foot_cmd
{
    class Image_Process
    {
        private const int MAX_DIST = 1000;
        /// <summary>
        /// Both thread loops check this flag on every pass, so clearing it in Stop ends the preview
        /// loop and the key loop.
        /// </summary>
        volatile bool m_thread_run;
        /// <summary>
        /// Gates the preview loop. It is false until StartGettingImages is called, and SaveImg
        /// clears it for the capture and sets it again afterwards.
        /// </summary>
        volatile bool start_get_img;
        public int device_cnt;
        Thread m_thread_r;
        Thread m_keyThread;
        /// <summary>
        /// Counts the frames read from each camera during its last capture attempt, indexed by
        /// camera number and reset to zero per camera in SaveImg.
        /// </summary>
        public int[] get_image_cnt = new int[6];
        /// <summary>
        /// Each SaveImg call replaces this with a new ./img/&lt;timestamp&gt; folder, so CamCalib
        /// and Merge always work on the latest capture.
        /// </summary>
        public string save_path = "";
        /// <summary>
        /// Written by the preview thread and read by the key thread. It is -1 when the last 100 ms
        /// WaitKey saw no key.
        /// </summary>
        private int currentKey = -1;
        private Func<bool> _reinitializeCallback;
        // Held while a camera's frame is read, by the preview loop and by SaveImg alike.
        private readonly object camLock = new object();

        /// <summary>
        /// The threads start here, so the preview waits only on StartGettingImages. SaveImg calls
        /// the callback when fewer PNGs were saved than there are cameras.
        /// </summary>
        public Image_Process(int deviceCount, Func<bool> reinitializeCallback)
        {
            device_cnt = deviceCount;
            _reinitializeCallback = reinitializeCallback;
            m_thread_run = true;
            start_get_img = false;
            m_thread_r = new Thread(new ThreadStart(ProcessImages));
            m_thread_r.Start();
            m_keyThread = new Thread(new ThreadStart(ProcessKeyboard));
            m_keyThread.Start();
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }
        public bool CreateDirectoryRecursively(string dirPath)
        {
            try
            {
                Directory.CreateDirectory(dirPath);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed to create directory: " + dirPath + ", Error: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// The format uses no colons, so the text works as a folder name. Two captures in the same
        /// second share one folder.
        /// </summary>
        public string GetLocalTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
        }

        /// <summary>
        /// A frame is valid if more than 2% of its pixels are nonzero. For a 640x480 frame (307200
        /// pixels), 6144 nonzero pixels pass and 6000 (about 1.95%) fail.
        /// </summary>
        private bool IsImgValid(OpenCvSharp.Mat img)
        {
            int val = Cv2.CountNonZero(img);
            int cnt = img.Rows * img.Cols;
            if ((double)val / cnt > 0.02)
                return true;

            return false;
        }

        /// <summary>
        /// The result is 0 on success and the library code minus 100 otherwise. A return of -1
        /// becomes -101. If the call throws, result keeps -100 and the method returns -200.
        /// </summary>
        private int CamCalib()
        {
            int result = -100;
            string iniPath = "./ini";
            string modelPath = Path.Combine(iniPath, "StandardModel_New_OR.ply");
            string imagePath = save_path;

            Console.WriteLine("Model Image Path: " + imagePath);
            Console.WriteLine("Calibration Model Path: " + modelPath);
            Console.WriteLine("Info Path: " + iniPath);

            try
            {
                result = VriApi.fnFootCameraCalib_3Dmodel(imagePath, modelPath, iniPath, 0);
            }
            catch (SEHException sehEx)
            {
                Console.WriteLine("SEHException: " + sehEx.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine("General Exception: " + ex.Message);
            }

            if (result != 0)
                return result - 100;
            return 0;
        }

        /// <summary>
        /// The captured folder is both the input and the output path. A library code of -3 is
        /// returned as -203, and an exception leaves -200, which becomes -400.
        /// </summary>
        private int Merge()
        {
            int result = -200;
            try
            {
                string modPath, fomPath, iniPath;
                fomPath = save_path;
                modPath = save_path;
                iniPath = "./ini";
                result = VriApi.fnFootPointMerge(fomPath, iniPath, modPath, 0);
            }
            catch (Exception)
            {
            }
            if (result != 0)
                return result - 200;
            return 0;
        }

        /// <summary>
        /// Returns the CamCalib result for operation 1 and the Merge result for operation 2. Any
        /// other operation only saves images and returns -200.
        /// </summary>
        public int SaveImg(int operation)
        {
            int result = -200;
            try
            {
                // 创建保存路径
                string localTime = GetLocalTime();
                save_path = Path.Combine("./img", localTime);
                CreateDirectoryRecursively(save_path);

                // The preview stops first and every camera is set to brightness 0. During each
                // camera's capture, only that camera is then at brightness 3.
                start_get_img = false;
                for (int i = 0; i < device_cnt; i++)
                {
                    VriApi.VriSetBRIGHTNESS(i, 0);
                }

                // The preview loop finishes the frame it is reading before the capture starts.
                lock (camLock)
                for (int i = 0; i < device_cnt; i++)
                {
                    // 设置相机亮度
                    VriApi.VriSetBRIGHTNESS(i, 3);
                    Thread.Sleep(10);
                    // The buffer is cleared after the brightness change, so the frames read next
                    // are taken with the new setting.
                    VriApi.VriClearBuf(i);
                    get_image_cnt[i] = 0;

                    // 尝试获取图像直到成功或超出最大尝试次数
                    int width, height, allBits;
                    IntPtr bufferGrid = IntPtr.Zero;
                    int tryTime = 20;
                    // There are at most 20 attempts. A failed wait or a null buffer ends the loop
                    // early, and that camera then has no file in the folder.
                    while (tryTime-- > 0)
                    {
                        if (!VriApi.VriGetDepthWaitFor(i, out width, out height, out allBits, out bufferGrid))
                            break;
                        if (bufferGrid == IntPtr.Zero)
                            break;

                        get_image_cnt[i]++;
                        // The Mat wraps the camera's 16-bit buffer rather than owning it, so the
                        // buffer is freed through VriFreeImage and not by Dispose.
                        OpenCvSharp.Mat imageDepth = OpenCvSharp.Mat.FromPixelData(height, width, MatType.CV_16UC1, bufferGrid);
                        if (IsImgValid(imageDepth))
                        {
                            IntPtr CamSN;
                            int CamSNLen = 0;
                            VriApi.VriGetCamSN(i, out CamSN, out CamSNLen);
                            string CamSN_str = Marshal.PtrToStringAnsi(CamSN, CamSNLen);

                            // The file is named by the camera serial, so each camera writes its
                            // own PNG in the capture folder.
                            string savePath = Path.Combine(save_path, CamSN_str + "_depth.png");
                            int[] compressionParams = new int[2];
                            Cv2.ImWrite(savePath, imageDepth, compressionParams);
                            VriApi.VriFreeImage(bufferGrid);
                            imageDepth.Dispose();
                            break;
                        }
                        // A frame that fails the check is released before the next try.
                        imageDepth.Dispose();
                        VriApi.VriFreeImage(bufferGrid);
                    }

                    // 关闭相机亮度
                    VriApi.VriSetBRIGHTNESS(i, 0);
                }

                // 重新设置相机亮度用于后续处理
                for (int i = 0; i < device_cnt; i++)
                {
                    VriApi.VriSetBRIGHTNESS(i, 3);
                }

                // 更新标志
                start_get_img = true;

                // 检查图片数量是否足够
                if (!HasEnoughImages(save_path, device_cnt))
                {
                    Console.WriteLine("图片数量不足，尝试重新初始化相机");
                    bool initResult = _reinitializeCallback?.Invoke() ?? false;

                    if (!initResult)
                    {
                        Console.WriteLine("重新初始化相机失败");
                    }
                }

                // 等待处理
                Thread.Sleep(500);

                // 执行请求的操作
                if (operation == 1) // 扫描
                {
                    result = CamCalib();
                }
                else if (operation == 2) // 融合
                {
                    result = Merge();
                }
            }
            catch (Exception ex)
            {
                // The cameras are lit again and the preview resumes, as after a capture that ends.
                for (int i = 0; i < device_cnt; i++)
                {
                    VriApi.VriSetBRIGHTNESS(i, 3);
                }
                start_get_img = true;
                MessageBox.Show("SaveImg error: " + ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Reads and shows one frame per camera in turn. WaitKey(100) after each frame paces the
        /// loop and captures the key, while the 10 ms sleep keeps the idle loop from spinning.
        /// </summary>
        private void ProcessImages()
        {
            while (m_thread_run)
            {
                if (start_get_img)
                {
                    for (int i = 0; i < device_cnt; i++)
                    {
                        int m_width, m_height, allBits;
                        IntPtr bufferGridTop;
                        // The lock covers the read, the display and the 100 ms WaitKey. A capture
                        // in SaveImg can therefore start only between two preview frames.
                        lock (camLock)
                        if (VriApi.VriGetDepth(i, out m_width, out m_height, out allBits, out bufferGridTop))
                        {
                            if (bufferGridTop == IntPtr.Zero)
                                continue;

                            using (OpenCvSharp.Mat mDisp = OpenCvSharp.Mat.FromPixelData(m_height, m_width,
                                MatType.CV_16UC1, bufferGridTop))
                            {
                                using (OpenCvSharp.Mat temp = new OpenCvSharp.Mat(mDisp.Rows, mDisp.Cols,
                                    MatType.CV_8UC1))
                                {
                                    using (OpenCvSharp.Mat jet = new OpenCvSharp.Mat())
                                    {
                                        // Depth is scaled by 0.255 with saturation, so 400 maps to
                                        // 102, and 1000 and above map to 255 before the Jet colour
                                        // map is applied.
                                        mDisp.ConvertTo(temp, MatType.CV_8UC1, 0.255);
                                        Cv2.ApplyColorMap(temp, jet, ColormapTypes.Jet);
                                        IntPtr deviceSN;
                                        int deviceSNLength;
                                        string windows_name = "DEPTH:";
                                        if (VriApi.VriGetCamSN(i, out deviceSN, out deviceSNLength))
                                        {
                                            windows_name += Marshal.PtrToStringAnsi(deviceSN, deviceSNLength);
                                        }
                                        Cv2.ImShow(windows_name, jet);
                                        currentKey = Cv2.WaitKey(100);
                                    }
                                }
                            }

                            // The buffer is released only after the using blocks have disposed the
                            // Mat that wrapped it.
                            VriApi.VriFreeImage(bufferGridTop);
                        }
                    }
                }
                Thread.Sleep(10);

            }
            Cv2.DestroyAllWindows();
        }
        /// <summary>
        /// Compares the key code with ASCII values: 27 is Esc, and each letter is checked in its
        /// upper- and lower-case forms. Esc and q end this thread after Stop. The letters s, d and
        /// f call SaveImg with operation 0, 1 or 2 on this thread.
        /// </summary>
        private void ProcessKeyboard()
        {
            while (m_thread_run)
            {
                if (currentKey == 27) // Esc键
                {
                    Console.WriteLine("Current Key: " + currentKey.ToString());
                    Stop();
                    return;
                }
                else if (currentKey == 81 || currentKey == 113) // q / Q
                {
                    Console.WriteLine("Current Key: " + currentKey.ToString());
                    Stop();
                    return;
                }
                else if (currentKey == 83 || currentKey == 115) // s / S
                {
                    Console.WriteLine("Current Key: " + currentKey.ToString());
                    SaveImg(0);
                }
                else if (currentKey == 68 || currentKey == 100) // d/D
                {
                    Console.WriteLine("Current Key: " + currentKey.ToString());
                    SaveImg(1);
                }
                else if (currentKey == 70 || currentKey == 102) // f/F
                {
                    Console.WriteLine("Current Key: " + currentKey.ToString());
                    SaveImg(2);
                }

            }
        }
        public void StartGettingImages()
        {
            start_get_img = true;
        }

        /// <summary>
        /// After the flag is cleared, this waits up to 2 seconds for the preview thread, which
        /// closes its windows on exit. The key loop sees the flag on its next pass.
        /// </summary>
        public void Stop()
        {
            m_thread_run = false;
            m_thread_r.Join(2000);
        }
        /// <summary>
        /// Counts only *.png files directly in the folder. A missing folder or an I/O error counts
        /// as not enough.
        /// </summary>
        private bool HasEnoughImages(string directoryPath, int requiredCount)
        {
            try
            {
                if (!Directory.Exists(directoryPath))
                {
                    Console.WriteLine("目录不存在: " + directoryPath);
                    return false;
                }

                string[] imageFiles = Directory.GetFiles(directoryPath, "*.png");
                Console.WriteLine($"找到 {imageFiles.Length} 张图片在 {directoryPath}");
                return imageFiles.Length >= requiredCount;
            }
            catch (Exception ex)
            {
                Console.WriteLine("检查图片数量时出错: " + ex.Message);
                return false;
            }
        }

    }
}
