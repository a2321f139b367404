using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using NordeVikSdk;
using NordevikSdk.Common;

namespace Foot_cmd
{
    /// <summary>
    /// 主窗口: the report viewer, and the menus that open the scanner window, the record manager
    /// and switch the language table every window and the report read.
    /// </summary>
    public partial class Form2 : Form
    {
        /// <summary>
        /// 当前语言表, loaded from lang/{lanSet}.xml beside the program
        /// </summary>
        public static Dictionary<string, string> language = new Dictionary<string, string>();
        /// <summary>
        /// "CN", "EN" or "JAP"
        /// </summary>
        public static string lanSet = "CN";
        /// <summary>
        /// The folder whose toe_report.pdf the viewer shows.
        /// </summary>
        public static string OutPath = "";

        public Form2()
        {
            InitializeComponent();
            LoadLanguage(lanSet);
        }

        /// <summary>
        /// 加载语言表: one child element of the root per key, its text the value.
        /// </summary>
        public void LoadLanguage(string set)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "lang/" + set + ".xml");
            Dictionary<string, string> table = new Dictionary<string, string>();
            foreach (XmlNode node in xml.DocumentElement.ChildNodes)
            {
                if (node is XmlElement)
                    table[node.Name] = node.InnerText;
            }
            lanSet = set;
            language = table;
            this.Text = language["form2_title"];
            foreach (ToolStripMenuItem item in menuStrip1.Items)
            {
                item.Text = language[item.Name];
            }
            // The record manager gets the new table when it is open.
            if (Application.OpenForms.OfType<Form_manageFile>().Any())
            {
                Form_manageFile.GetInstance(language);
            }
        }

        private void menu_scan_Click(object sender, EventArgs e)
        {
            new MainForm().Show();
        }

        private void menu_manage_Click(object sender, EventArgs e)
        {
            // The record manager watches img/, so it must exist before the first scan.
            Directory.CreateDirectory(CommonData.SamplePath);
            Form_manageFile.GetInstance(language).Show();
        }

        private void menu_CN_Click(object sender, EventArgs e)
        {
            LoadLanguage("CN");
        }

        private void menu_EN_Click(object sender, EventArgs e)
        {
            LoadLanguage("EN");
        }

        private void menu_JAP_Click(object sender, EventArgs e)
        {
            LoadLanguage("JAP");
        }

        public static bool checkTextBox_userHeight(TextBox textBox, bool emptyFails)
        {
            return checkRange(textBox, 250, "check_height", emptyFails);
        }

        public static bool checkTextBox_userWeight(TextBox textBox, bool emptyFails)
        {
            return checkRange(textBox, 300, "check_weight", emptyFails);
        }

        public static bool checkTextBox_userShoeSize(TextBox textBox, bool emptyFails)
        {
            return checkRange(textBox, 60, "check_shoeSize", emptyFails);
        }

        /// <summary>
        /// A whole number from 1 to range passes; an empty box passes only while typing
        /// (emptyFails false). Otherwise the field's message is shown.
        /// </summary>
        private static bool checkRange(TextBox textBox, int range, string message, bool emptyFails)
        {
            if (!emptyFails && textBox.Text.Length == 0)
            {
                return true;
            }
            if (CommonData.IsRangeNumer(textBox, range))
            {
                return true;
            }
            MessageBox.Show(language[message]);
            return false;
        }
    }
}
