using System;
using System.Windows.Forms;

namespace Foot_cmd
{
    partial class Form2
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menu_scan;
        private System.Windows.Forms.ToolStripMenuItem menu_manage;
        private System.Windows.Forms.ToolStripMenuItem menu_language;
        private System.Windows.Forms.ToolStripMenuItem menu_CN;
        private System.Windows.Forms.ToolStripMenuItem menu_EN;
        private System.Windows.Forms.ToolStripMenuItem menu_JAP;
        public Spire.PdfViewer.Forms.PdfViewer pdfViewer1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menu_scan = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_manage = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_language = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_CN = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_EN = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_JAP = new System.Windows.Forms.ToolStripMenuItem();
            this.pdfViewer1 = new Spire.PdfViewer.Forms.PdfViewer();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_scan,
            this.menu_manage,
            this.menu_language});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(800, 25);
            this.menuStrip1.TabIndex = 0;
            // 
            // menu_scan
            // 
            this.menu_scan.Name = "menu_scan";
            this.menu_scan.Text = "menu_scan";
            this.menu_scan.Click += new System.EventHandler(this.menu_scan_Click);
            // 
            // menu_manage
            // 
            this.menu_manage.Name = "menu_manage";
            this.menu_manage.Text = "menu_manage";
            this.menu_manage.Click += new System.EventHandler(this.menu_manage_Click);
            // 
            // menu_language
            // 
            this.menu_language.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_CN,
            this.menu_EN,
            this.menu_JAP});
            this.menu_language.Name = "menu_language";
            this.menu_language.Text = "menu_language";
            // 
            // menu_CN
            // 
            this.menu_CN.Name = "menu_CN";
            this.menu_CN.Text = "中文";
            this.menu_CN.Click += new System.EventHandler(this.menu_CN_Click);
            // 
            // menu_EN
            // 
            this.menu_EN.Name = "menu_EN";
            this.menu_EN.Text = "English";
            this.menu_EN.Click += new System.EventHandler(this.menu_EN_Click);
            // 
            // menu_JAP
            // 
            this.menu_JAP.Name = "menu_JAP";
            this.menu_JAP.Text = "日本語";
            this.menu_JAP.Click += new System.EventHandler(this.menu_JAP_Click);
            // 
            // pdfViewer1
            // 
            this.pdfViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfViewer1.Name = "pdfViewer1";
            this.pdfViewer1.TabIndex = 1;
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 900);
            this.Controls.Add(this.pdfViewer1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form2";
            this.Text = "Form2";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
