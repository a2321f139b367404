/*
 * Finds another running process with the same name as this one and brings its main window to the
 * front, maximized. Program.Main uses this so that a second launch shows the running copy and
 * exits.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
namespace Foot_cmd
{
    public static class ProcessSingleton
    {
         [DllImport("User32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hwnd, int cmdshow);
        [DllImport("User32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern int ShowWindow(IntPtr hWndChild, int nCmdShow);
        [DllImport("User32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hwnd);
        /// <summary>
        /// Returns the first same-named process whose Id differs from the current one, or null if
        /// this is the only one.
        /// </summary>
        public static Process GetInstance()
        {
            Process process = Process.GetCurrentProcess();
            Process[] list = Process.GetProcessesByName(process.ProcessName);
            foreach (Process instance in list)
            {
                if (instance.Id != process.Id)
                    return instance;
            }
            return null;
        }

        public static void DisplayInstance(Process instance)
        {
            bool b = false;
            // 3 is the Win32 SW_MAXIMIZE command. The ShowWindow and SetForegroundWindow results
            // are only logged, so a failure does not stop the caller.
            int operRel = ShowWindow(instance.MainWindowHandle, 3);
            Console.WriteLine("ShowWindow:" + operRel);

            b = ProcessSingleton.SetForegroundWindow(instance.MainWindowHandle);
            Console.WriteLine("SetForegroundWindow:" + b);
        }
    }
}
