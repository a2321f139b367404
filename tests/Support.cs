using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Foot_cmd;
using Foot_cmd.Dto;
using Newtonsoft.Json;
using Xunit;

// The windows, the language table and the working folder are shared by the whole program.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A test through OpenCV: skipped on Arm, where OpenCvSharp has no native runtime.</summary>
    public sealed class OpenCvFactAttribute : FactAttribute
    {
        public OpenCvFactAttribute()
        {
            if (RuntimeInformation.ProcessArchitecture == Architecture.Arm64 || RuntimeInformation.ProcessArchitecture == Architecture.Arm)
                Skip = "OpenCvSharp has no native runtime for Arm";
        }
    }

    static class Support
    {
        /// <summary>The program's folder; the code reads ./img, ./ini and QRCode-path.jpg from it.</summary>
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Works in the program's folder with Form2 built and its CN table loaded.</summary>
        public static Form2 Start()
        {
            Environment.CurrentDirectory = Dir;
            Directory.CreateDirectory(Path.Combine(Dir, "img"));
            Form2.lanSet = "CN";
            return new Form2();
        }

        public static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            return type.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                .Invoke(target is Type ? null : target, args);
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// Runs action while a timer answers the dialogs it opens: message boxes are counted and
        /// closed, every other modal form is handed to onForm. With until, it goes on until until holds.
        /// </summary>
        public static List<string> WithDialogs(Action action, Action<Form> onForm = null, Func<List<string>, bool> until = null)
        {
            List<string> boxes = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 150 })
            {
                timer.Tick += (s, e) =>
                {
                    List<Form> forms = Application.OpenForms.Cast<Form>().ToList();
                    foreach (Form box in forms.Where(f => f.GetType().Name == "MessageBoxForm"))
                    {
                        boxes.Add(box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as string ?? box.Text);
                        box.Close();
                    }
                    if (forms.All(f => f.GetType().Name != "MessageBoxForm"))
                        foreach (Form form in forms.Where(f => f.Modal && f.GetType().Name != "MessageBoxForm" && onForm != null))
                            onForm(form);
                };
                timer.Start();
                action();
                if (until != null)
                    WaitFor(() => until(boxes));
            }
            return boxes;
        }

        /// <summary>
        /// Pumps window messages until done holds, at most seconds long. A check that throws (a file
        /// read while the program writes it, a process that ends while it is looked at) does not
        /// hold yet.
        /// </summary>
        public static bool WaitFor(Func<bool> done, int seconds = 30)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!Holds(done))
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return true;
        }

        private static bool Holds(Func<bool> done)
        {
            try { return done(); }
            catch (Exception) { return false; }
        }

        public static string Run(string file, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        public static string PdfText(string path) => Run("pdftotext", "-layout \"" + path + "\" -");

        public static string PdfInfo(string path) => Run("pdfinfo", "\"" + path + "\"");

        /// <summary>A point cloud of two feet side by side, 4 mm apart on a grid.</summary>
        public static void WriteCloud(string path, int step = 4)
        {
            using (StreamWriter writer = new StreamWriter(path))
                for (int foot = -1; foot <= 1; foot += 2)
                    for (int y = -125; y <= 125; y += step)
                        for (int x = -45; x <= 45; x += step)
                            writer.WriteLine((foot * 80 + x) + " " + y + " 550");
        }

        /// <summary>
        /// A scanned record as the scanner window hands it on: footscan's output for a cloud, then
        /// MainForm's hand-on (report, info.json, index record). Returns the record's folder.
        /// </summary>
        public static string MakeRecord(string name)
        {
            string scan = "./img/" + name;
            string dir = scan + "/output";
            if (Directory.Exists(scan))
                Directory.Delete(scan, true);
            Directory.CreateDirectory(scan);
            WriteCloud(scan + "/scan_cloud.asc");
            Run("mono", "footscan_export/footscan.exe " + scan + "/scan_cloud.asc " + dir);
            FootAllDto dto = JsonConvert.DeserializeObject<FootAllDto>(File.ReadAllText(dir + "/scan.json"));
            dto.user.name = name;
            dto.user.phone = "13800000000";
            using (MainForm form = new MainForm())
                Call(form, "HandOnResult", dto, Dir + "FootSdkApi", dir);
            return dir;
        }

        public static ManageFileItem Record(string dir)
        {
            string index = Dir + "img/fileManage.json";
            return File.Exists(index) ? JsonConvert.DeserializeObject<ManageFile>(File.ReadAllText(index)).data.FirstOrDefault(d => d.pathInfo == dir) : null;
        }

        public static void SetUrl(string url)
        {
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\IXVELIA"))
                key.SetValue("url", url);
        }
    }

    /// <summary>The cloud server stand-in on a free port, with the registry url pointing at it.</summary>
    sealed class CloudServer : IDisposable
    {
        public readonly string Data = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid().ToString("N"));
        private readonly Process process;

        public CloudServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            process = Process.Start(new ProcessStartInfo("python3", "\"" + Support.Dir + "../stubs/cloud_server.py\" " + port + " \"" + Data + "\"") { UseShellExecute = false });
            Support.SetUrl("http://127.0.0.1:" + port);
            Support.WaitFor(() =>
            {
                try { using (new TcpClient("127.0.0.1", port)) return true; }
                catch (SocketException) { return false; }
            }, 10);
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }
}
