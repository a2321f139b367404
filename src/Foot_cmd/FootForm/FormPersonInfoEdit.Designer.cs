namespace Foot_cmd.FootForm
{
    partial class FormPersonInfoEdit
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
            this.panel3 = new System.Windows.Forms.Panel();
            this.dialog_button_confirm = new System.Windows.Forms.Button();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.str83 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.dialog_button_cancel = new System.Windows.Forms.Button();
            this.str400 = new System.Windows.Forms.Label();
            this.textBox_userEmail = new System.Windows.Forms.TextBox();
            this.str174 = new System.Windows.Forms.Label();
            this.textBox_userShoeSize = new System.Windows.Forms.TextBox();
            this.str85 = new System.Windows.Forms.Label();
            this.textBox_userWeight = new System.Windows.Forms.TextBox();
            this.str87 = new System.Windows.Forms.Label();
            this.textBox_userHeight = new System.Windows.Forms.TextBox();
            this.str175 = new System.Windows.Forms.Label();
            this.textBox_userPhone = new System.Windows.Forms.TextBox();
            this.str367 = new System.Windows.Forms.RadioButton();
            this.str366 = new System.Windows.Forms.RadioButton();
            this.str170 = new System.Windows.Forms.Label();
            this.str55 = new System.Windows.Forms.Label();
            this.textBox_userName = new System.Windows.Forms.TextBox();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.CornflowerBlue;
            this.panel3.Controls.Add(this.dialog_button_confirm);
            this.panel3.Controls.Add(this.dateTimePicker1);
            this.panel3.Controls.Add(this.str83);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.dialog_button_cancel);
            this.panel3.Controls.Add(this.str400);
            this.panel3.Controls.Add(this.textBox_userEmail);
            this.panel3.Controls.Add(this.str174);
            this.panel3.Controls.Add(this.textBox_userShoeSize);
            this.panel3.Controls.Add(this.str85);
            this.panel3.Controls.Add(this.textBox_userWeight);
            this.panel3.Controls.Add(this.str87);
            this.panel3.Controls.Add(this.textBox_userHeight);
            this.panel3.Controls.Add(this.str175);
            this.panel3.Controls.Add(this.textBox_userPhone);
            this.panel3.Controls.Add(this.str367);
            this.panel3.Controls.Add(this.str366);
            this.panel3.Controls.Add(this.str170);
            this.panel3.Controls.Add(this.str55);
            this.panel3.Controls.Add(this.textBox_userName);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.panel3.Size = new System.Drawing.Size(430, 451);
            this.panel3.TabIndex = 12;
            this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
            // 
            // dialog_button_confirm
            // 
            this.dialog_button_confirm.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dialog_button_confirm.Location = new System.Drawing.Point(43, 379);
            this.dialog_button_confirm.Name = "dialog_button_confirm";
            this.dialog_button_confirm.Size = new System.Drawing.Size(147, 49);
            this.dialog_button_confirm.TabIndex = 25;
            this.dialog_button_confirm.Text = "确定";
            this.dialog_button_confirm.UseVisualStyleBackColor = true;
            this.dialog_button_confirm.Click += new System.EventHandler(this.dialog_button_confirm_Click);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dateTimePicker1.Location = new System.Drawing.Point(217, 118);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(187, 31);
            this.dateTimePicker1.TabIndex = 24;
            // 
            // str83
            // 
            this.str83.AutoSize = true;
            this.str83.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.str83.Location = new System.Drawing.Point(24, 128);
            this.str83.Name = "str83";
            this.str83.Size = new System.Drawing.Size(166, 21);
            this.str83.TabIndex = 23;
            this.str83.Text = "data of birth";
            // 
            // panel4
            // 
            this.panel4.Location = new System.Drawing.Point(63, 727);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(301, 270);
            this.panel4.TabIndex = 12;
            // 
            // dialog_button_cancel
            // 
            this.dialog_button_cancel.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dialog_button_cancel.Location = new System.Drawing.Point(240, 379);
            this.dialog_button_cancel.Name = "dialog_button_cancel";
            this.dialog_button_cancel.Size = new System.Drawing.Size(147, 49);
            this.dialog_button_cancel.TabIndex = 19;
            this.dialog_button_cancel.Text = "取消";
            this.dialog_button_cancel.UseVisualStyleBackColor = true;
            this.dialog_button_cancel.Click += new System.EventHandler(this.dialog_button_cancel_Click);
            // 
            // str400
            // 
            this.str400.AutoSize = true;
            this.str400.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.str400.Location = new System.Drawing.Point(24, 327);
            this.str400.Name = "str400";
            this.str400.Size = new System.Drawing.Size(70, 21);
            this.str400.TabIndex = 18;
            this.str400.Text = "email";
            // 
            // textBox_userEmail
            // 
            this.textBox_userEmail.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_userEmail.Location = new System.Drawing.Point(219, 318);
            this.textBox_userEmail.MaxLength = 50;
            this.textBox_userEmail.Name = "textBox_userEmail";
            this.textBox_userEmail.Size = new System.Drawing.Size(185, 31);
            this.textBox_userEmail.TabIndex = 17;
            // 
            // str174
            // 
            this.str174.AutoSize = true;
            this.str174.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.str174.Location = new System.Drawing.Point(24, 285);
            this.str174.Name = "str174";
            this.str174.Size = new System.Drawing.Size(118, 21);
            this.str174.TabIndex = 16;
            this.str174.Text = "shoe size";
            // 
            // textBox_userShoeSize
            // 
            this.textBox_userShoeSize.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_userShoeSize.Location = new System.Drawing.Point(219, 276);
            this.textBox_userShoeSize.MaxLength = 3;
            this.textBox_userShoeSize.Name = "textBox_userShoeSize";
            this.textBox_userShoeSize.Size = new System.Drawing.Size(185, 31);
            this.textBox_userShoeSize.TabIndex = 15;
            // 
            // str85
            // 
            this.str85.AutoSize = true;
            this.str85.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.str85.Location = new System.Drawing.Point(24, 247);
            this.str85.Name = "str85";
            this.str85.Size = new System.Drawing.Size(82, 21);
            this.str85.TabIndex = 14;
            this.str85.Text = "weight";
            // 
            // textBox_userWeight
            // 
            this.textBox_userWeight.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_userWeight.Location = new System.Drawing.Point(219, 238);
            this.textBox_userWeight.MaxLength = 3;
            this.textBox_userWeight.Name = "textBox_userWeight";
            this.textBox_userWeight.Size = new System.Drawing.Size(185, 31);
            this.textBox_userWeight.TabIndex = 13;
            // 
            // str87
            // 
            this.str87.AutoSize = true;
            this.str87.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.str87.Location = new System.Drawing.Point(24, 209);
            this.str87.Name = "str87";
            this.str87.Size = new System.Drawing.Size(82, 21);
            this.str87.TabIndex = 12;
            this.str87.Text = "height";
            // 
            // textBox_userHeight
            // 
            this.textBox_userHeight.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_userHeight.Location = new System.Drawing.Point(219, 200);
            this.textBox_userHeight.MaxLength = 3;
            this.textBox_userHeight.Name = "textBox_userHeight";
            this.textBox_userHeight.Size = new System.Drawing.Size(185, 31);
            this.textBox_userHeight.TabIndex = 11;
            // 
            // str175
            // 
            this.str175.AutoSize = true;
            this.str175.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.str175.Location = new System.Drawing.Point(24, 168);
            this.str175.Name = "str175";
            this.str175.Size = new System.Drawing.Size(70, 21);
            this.str175.TabIndex = 10;
            this.str175.Text = "phone";
            // 
            // textBox_userPhone
            // 
            this.textBox_userPhone.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_userPhone.Location = new System.Drawing.Point(219, 159);
            this.textBox_userPhone.MaxLength = 16;
            this.textBox_userPhone.Name = "textBox_userPhone";
            this.textBox_userPhone.Size = new System.Drawing.Size(185, 31);
            this.textBox_userPhone.TabIndex = 9;
            // 
            // str367
            // 
            this.str367.AutoSize = true;
            this.str367.Checked = true;
            this.str367.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.str367.Location = new System.Drawing.Point(308, 78);
            this.str367.Name = "str367";
            this.str367.Size = new System.Drawing.Size(88, 25);
            this.str367.TabIndex = 6;
            this.str367.TabStop = true;
            this.str367.Text = "woman";
            this.str367.UseVisualStyleBackColor = true;
            // 
            // str366
            // 
            this.str366.AutoSize = true;
            this.str366.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.str366.Location = new System.Drawing.Point(217, 78);
            this.str366.Name = "str366";
            this.str366.Size = new System.Drawing.Size(64, 25);
            this.str366.TabIndex = 5;
            this.str366.Text = "man";
            this.str366.UseVisualStyleBackColor = true;
            // 
            // str170
            // 
            this.str170.AutoSize = true;
            this.str170.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.str170.Location = new System.Drawing.Point(24, 84);
            this.str170.Name = "str170";
            this.str170.Size = new System.Drawing.Size(46, 21);
            this.str170.TabIndex = 4;
            this.str170.Text = "sex";
            // 
            // str55
            // 
            this.str55.AutoSize = true;
            this.str55.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.str55.Location = new System.Drawing.Point(24, 46);
            this.str55.Name = "str55";
            this.str55.Size = new System.Drawing.Size(58, 21);
            this.str55.TabIndex = 3;
            this.str55.Text = "name";
            // 
            // textBox_userName
            // 
            this.textBox_userName.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox_userName.Location = new System.Drawing.Point(219, 37);
            this.textBox_userName.MaxLength = 32;
            this.textBox_userName.Name = "textBox_userName";
            this.textBox_userName.Size = new System.Drawing.Size(185, 31);
            this.textBox_userName.TabIndex = 2;
            // 
            // FormPersonInfoEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(430, 451);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormPersonInfoEdit";
            this.Text = "FormPersonInfoEdit";
            this.Load += new System.EventHandler(this.FormPersonInfoEdit_Load);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button dialog_button_confirm;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label str83;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button dialog_button_cancel;
        private System.Windows.Forms.Label str400;
        private System.Windows.Forms.TextBox textBox_userEmail;
        private System.Windows.Forms.Label str174;
        private System.Windows.Forms.TextBox textBox_userShoeSize;
        private System.Windows.Forms.Label str85;
        private System.Windows.Forms.TextBox textBox_userWeight;
        private System.Windows.Forms.Label str87;
        private System.Windows.Forms.TextBox textBox_userHeight;
        private System.Windows.Forms.Label str175;
        private System.Windows.Forms.TextBox textBox_userPhone;
        private System.Windows.Forms.RadioButton str367;
        private System.Windows.Forms.RadioButton str366;
        private System.Windows.Forms.Label str170;
        private System.Windows.Forms.Label str55;
        private System.Windows.Forms.TextBox textBox_userName;
    }
}
