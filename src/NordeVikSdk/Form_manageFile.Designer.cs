namespace NordeVikSdk
{
    partial class Form_manageFile
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label_totalFileInfo = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.str612 = new System.Windows.Forms.Label();
            this.tab_all = new System.Windows.Forms.Button();
            this.batch_measure_refresh_page = new System.Windows.Forms.Button();
            this.batch_measure_delete_batch_object = new System.Windows.Forms.Button();
            this.str61 = new System.Windows.Forms.Button();
            this.str476 = new System.Windows.Forms.Button();
            this.str608 = new System.Windows.Forms.Label();
            this.batch_measure_edit_batch_object = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label_totalFileInfo
            // 
            this.label_totalFileInfo.AutoSize = true;
            this.label_totalFileInfo.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_totalFileInfo.Location = new System.Drawing.Point(49, 20);
            this.label_totalFileInfo.Name = "label_totalFileInfo";
            this.label_totalFileInfo.Size = new System.Drawing.Size(63, 14);
            this.label_totalFileInfo.TabIndex = 0;
            this.label_totalFileInfo.Text = "文件管理";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllHeaders;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(12, 118);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidth = 51;
            this.dataGridView1.RowTemplate.Height = 40;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.Size = new System.Drawing.Size(1235, 478);
            this.dataGridView1.StandardTab = true;
            this.dataGridView1.TabIndex = 5;
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.DataGridView1_CellBeginEdit);
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridView1_RowPostPaint);
            // 
            // str612
            // 
            this.str612.AutoSize = true;
            this.str612.Location = new System.Drawing.Point(154, 94);
            this.str612.Name = "str612";
            this.str612.Size = new System.Drawing.Size(53, 12);
            this.str612.TabIndex = 6;
            this.str612.Text = "文件数：";
            // 
            // tab_all
            // 
            this.tab_all.Location = new System.Drawing.Point(23, 89);
            this.tab_all.Name = "tab_all";
            this.tab_all.Size = new System.Drawing.Size(75, 23);
            this.tab_all.TabIndex = 7;
            this.tab_all.Text = "全部";
            this.tab_all.UseVisualStyleBackColor = true;
            this.tab_all.Click += new System.EventHandler(this.button_tabAll_Click);
            // 
            // batch_measure_refresh_page
            // 
            this.batch_measure_refresh_page.Location = new System.Drawing.Point(500, 89);
            this.batch_measure_refresh_page.Name = "batch_measure_refresh_page";
            this.batch_measure_refresh_page.Size = new System.Drawing.Size(118, 23);
            this.batch_measure_refresh_page.TabIndex = 7;
            this.batch_measure_refresh_page.Text = "刷新";
            this.batch_measure_refresh_page.UseVisualStyleBackColor = true;
            this.batch_measure_refresh_page.Click += new System.EventHandler(this.button_flushFile_Click);
            // 
            // batch_measure_delete_batch_object
            // 
            this.batch_measure_delete_batch_object.Location = new System.Drawing.Point(641, 89);
            this.batch_measure_delete_batch_object.Name = "batch_measure_delete_batch_object";
            this.batch_measure_delete_batch_object.Size = new System.Drawing.Size(99, 23);
            this.batch_measure_delete_batch_object.TabIndex = 7;
            this.batch_measure_delete_batch_object.Text = "删除";
            this.batch_measure_delete_batch_object.UseVisualStyleBackColor = true;
            this.batch_measure_delete_batch_object.Click += new System.EventHandler(this.button_deleteFile_Click);
            // 
            // str61
            // 
            this.str61.Location = new System.Drawing.Point(770, 89);
            this.str61.Name = "str61";
            this.str61.Size = new System.Drawing.Size(110, 23);
            this.str61.TabIndex = 7;
            this.str61.Text = "上传";
            this.str61.UseVisualStyleBackColor = true;
            this.str61.Click += new System.EventHandler(this.button_UploadFile_Click);
            // 
            // str476
            // 
            this.str476.Location = new System.Drawing.Point(898, 89);
            this.str476.Name = "str476";
            this.str476.Size = new System.Drawing.Size(109, 23);
            this.str476.TabIndex = 8;
            this.str476.Text = "查看PDF";
            this.str476.UseVisualStyleBackColor = true;
            this.str476.Click += new System.EventHandler(this.button_OpenPdfFile_Click);
            // 
            // str608
            // 
            this.str608.AutoSize = true;
            this.str608.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.str608.Location = new System.Drawing.Point(429, 9);
            this.str608.Name = "str608";
            this.str608.Size = new System.Drawing.Size(77, 14);
            this.str608.TabIndex = 9;
            this.str608.Text = "上传提示：";
            // 
            // batch_measure_edit_batch_object
            // 
            this.batch_measure_edit_batch_object.Location = new System.Drawing.Point(358, 89);
            this.batch_measure_edit_batch_object.Name = "batch_measure_edit_batch_object";
            this.batch_measure_edit_batch_object.Size = new System.Drawing.Size(118, 23);
            this.batch_measure_edit_batch_object.TabIndex = 10;
            this.batch_measure_edit_batch_object.Text = "编辑";
            this.batch_measure_edit_batch_object.UseVisualStyleBackColor = true;
            this.batch_measure_edit_batch_object.Click += new System.EventHandler(this.batch_measure_edit_batch_object_Click);
            // 
            // Form_manageFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DodgerBlue;
            this.ClientSize = new System.Drawing.Size(1259, 608);
            this.Controls.Add(this.batch_measure_edit_batch_object);
            this.Controls.Add(this.str608);
            this.Controls.Add(this.str476);
            this.Controls.Add(this.str61);
            this.Controls.Add(this.batch_measure_delete_batch_object);
            this.Controls.Add(this.batch_measure_refresh_page);
            this.Controls.Add(this.tab_all);
            this.Controls.Add(this.str612);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label_totalFileInfo);
            this.Name = "Form_manageFile";
            this.Text = "Form_manageFile";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_manageFile_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_manageFile_FormClosed);
            this.Load += new System.EventHandler(this.Form_manageFile_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label_totalFileInfo;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label str612;
        private System.Windows.Forms.Button tab_all;
        private System.Windows.Forms.Button batch_measure_refresh_page;
        private System.Windows.Forms.Button batch_measure_delete_batch_object;
        private System.Windows.Forms.Button str61;
        private System.Windows.Forms.Button str476;
        private System.Windows.Forms.Label str608;
        private System.Windows.Forms.Button batch_measure_edit_batch_object;
    }
}
