using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;

namespace Foot_cmd
{
    internal class Program
    {
        private static Mutex mutex;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            // A second launch only brings up the running copy and exits. An exception that ends the
            // program is logged and shown before it exits.
            try
            {
                Process operInstance = ProcessSingleton.GetInstance();
                if (operInstance != null)
                {
                    ProcessSingleton.DisplayInstance(operInstance);
                    return;
                }
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form2());

            }
            catch (Exception ex)
            {
                Common.Log.Error("Program Main : ", ex.ToString());
                MessageBox.Show(ex.Message);
            }


        }
    }
}
