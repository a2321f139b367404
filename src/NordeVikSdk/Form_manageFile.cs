/*
 * Lists the measurement records stored in a JSON management file under CommonData.SamplePath and
 * lets the user refresh, delete, edit, open the PDF of and upload each record, while a timer
 * uploads pending records automatically. The form is a single shared instance handed out by
 * GetInstance, and closing only hides it. DisplayFileInfo rereads the file, turns the stored
 * status codes into language texts and binds a DataTable to the grid. Selecting a row copies its
 * ID, folder path and two status texts into public fields, which the delete, upload, edit and open
 * handlers then read. The FileSystemWatcher and the 60-second timer both fire on worker threads
 * and marshal their work onto the UI thread with Invoke. Upload and edit rewrite the per-record
 * info.json and the management file, and each of them rereads the file rather than reusing the
 * displayed copy.
 */
using Foot_cmd;
using Foot_cmd.Common;
using Foot_cmd.Dto;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QRCoder;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using NordevikSdk;
using NordevikSdk.Common;

// 文件夹管理

namespace NordeVikSdk
{
    public partial class Form_manageFile : Form
    {
        /// <summary>
        /// Set only by GetInstance, which replaces it when it is null or disposed, so every caller
        /// shares one window.
        /// </summary>
        private static Form_manageFile instance = null; // 窗体实例
        private FileSystemWatcher fileWatcher; // 文件监控
        /// <summary>
        /// Holds the text a cell had when editing began; it is empty when that cell's value is
        /// null.
        /// </summary>
        public static string cell_edit_begin=""; 
        /// <summary>
        /// Shared by all code in the class and keyed by control names and strNNN keys. Every lookup
        /// uses the indexer, so a missing key throws KeyNotFoundException: SetLanguage swallows it
        /// per control, and elsewhere it reaches the surrounding catch.
        /// </summary>
        public static Dictionary<string, string> language;
        /// <summary>
        /// Selection state filled by dataGridView1_CellClick and FileManageEvent. An ID below 1
        /// counts as no selection and blocks delete, upload and open-PDF. The two status fields
        /// hold translated texts, not the stored codes.
        /// </summary>
        public long currentSelectedID = 0;
        public string currentSelectedPathString = "";
        public string currentPdfStatus = "";
        public string currentModeStatus = "";
        // 定时器
        private System.Timers.Timer FileManageTimer = new System.Timers.Timer { Interval = 60000 };
        // 定义数据参数
        private Foot_cmd.Dto.ManageFile manageFil;


        /// <summary>
        /// Private, so instances come only from GetInstance. It stores the language table, centers
        /// and raises the window, starts watching the management file and fills the control texts
        /// and storage label; the grid itself is first filled in Form_manageFile_Load.
        /// </summary>
        Form_manageFile(Dictionary<string, string> language)
        {
            InitializeComponent();
            Form_manageFile.language=language;
            this.Text = language["str109"];
            this.StartPosition = FormStartPosition.CenterScreen;
            // Setting TopMost to true and back to false lifts the window above others once without
            // keeping it always on top.
            this.TopMost = true;
            this.BringToFront();
            this.TopMost = false;
            // 加载文件夹监视
            fileWatcher = new FileSystemWatcher();
            // Only last-write changes to the management file raise events. They arrive on a worker
            // thread, which is why OnChanged goes through Invoke.
            fileWatcher.Path = CommonData.SamplePath; // 监视目录
            fileWatcher.Filter = CommonData.manageCfgFile; // 监视文件
            fileWatcher.NotifyFilter = NotifyFilters.LastWrite;
            fileWatcher.Changed += OnChanged;
            fileWatcher.EnableRaisingEvents = true; // 启动监视
            SetLanguage();
            UpdataFileInfo(); // 更新文件信息
            //  允许多行选中
            dataGridView1.MultiSelect = true;
        }

        /// <summary>
        /// Reapplies the title and control texts from the current table, then refreshes the storage
        /// label and reloads the grid. GetInstance calls it on every request, so even an existing
        /// window rereads the management file.
        /// </summary>
        public void reload_Language() {
            this.Text = language["str109"];
            SetLanguage();
            UpdataFileInfo();
            DisplayFileInfo();
        }
        // 获取实例方法
        public static Form_manageFile GetInstance(Dictionary<string, string> languageInput)
        {
            // Because FormClosing cancels every close, a normal close leaves the instance
            // reusable; only a disposed or missing one is rebuilt.
            if (instance == null || instance.IsDisposed)
            {
                instance = new Form_manageFile(languageInput);
            }
            // The static table is replaced even for an existing window, so every later lookup uses
            // the newly passed language.
            language = languageInput;
            // 重新加载窗体
            instance.reload_Language();
            instance.TopMost = true;
            instance.TopMost = false;
            // 如果窗体最小化了，就恢复
            if (instance.WindowState == FormWindowState.Minimized) { instance.WindowState = FormWindowState.Maximized; }
            return instance;
        }

        // 文件监视方法
        private void OnChanged(object source, FileSystemEventArgs e)
        {
            // 在UI线程中安全地刷新界面
            try
            {
                // Invoke waits until the UI thread has refreshed both the label and the grid. A
                // single save can raise Changed more than once, so the refresh may run several
                // times in a row.
                this.Invoke(new Action(() =>
                {
                    UpdataFileInfo(); // 更新文件信息
                    DisplayFileInfo(); // 更新显示    
                }));
            }

            catch (System.IO.IOException ex)
            {

            }
        }

        /// <summary>
        /// Load runs once per form instance, so the Elapsed handler is attached only once even
        /// though GetInstance is called repeatedly.
        /// </summary>
        private void Form_manageFile_Load(object sender, EventArgs e)
        {
            try
            {
                DisplayFileInfo();
                // Elapsed fires on a thread-pool thread every 60000 ms, which is once a minute.
                FileManageTimer.Elapsed += FileManageEvent;
                FileManageTimer.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Form_manageFile_Load:" + ex.Message);
            }
        }


        // 生成二维码
        public static void Create_QrCode(string url)
        {
            // Null or empty text writes nothing. Otherwise the text is encoded with
            // error-correction level M and drawn at 20 pixels per module. The result is saved
            // under a fixed file name relative to the current working directory, replacing any
            // earlier image.
            if (string.IsNullOrEmpty(url)) { return; }
            QRCodeGenerator qr = new QRCodeGenerator();
            QRCodeData data = qr.CreateQrCode(url, QRCodeGenerator.ECCLevel.M);
            QRCode code = new QRCode(data);
            Image image = Image.FromHbitmap(code.GetGraphic(20).GetHbitmap());
            image.Save("QRCode-path.jpg"); // 保存生成的二维码图片
        }
        // 保存二维码弹窗
        public void Save_QrCode()
        {
            // Asks for a target file name, then picks an image format from the text after its last
            // dot.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "二维码图片保存";
            sfd.FileName = "QRCode";
            sfd.Filter = "图片文件|*.jpg;*.png;*.jpeg;*.bmp";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string fileName = sfd.FileName;
                // With "scan.png" the index of the dot plus one starts at "png". With no dot,
                // LastIndexOf returns -1, so Substring(0) yields the whole file name.
                string imageType = fileName.Substring(fileName.LastIndexOf(".") + 1);
                if (imageType != "")
                {
                    System.Drawing.Imaging.ImageFormat format = System.Drawing.Imaging.ImageFormat.Jpeg;
                    // Only "jpg", "bmp" and "png" change the format. Any other text, "jpeg"
                    // included, keeps the Jpeg default, and the comparison is case-sensitive, so
                    // "PNG" also stays Jpeg.
                    switch (imageType)
                    {
                        case "jpg":
                            format = System.Drawing.Imaging.ImageFormat.Jpeg;
                            break;
                        case "bmp":
                            format = System.Drawing.Imaging.ImageFormat.Bmp;
                            break;
                        case "png":
                            format = System.Drawing.Imaging.ImageFormat.Png;
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Each tick runs on the UI thread: it resets the control texts, then looks for the first
        /// row whose PDF or model status shows the str266 text. That row becomes current and
        /// selected, and the selection fields are copied from it. If its folder exists, an upload
        /// starts and the scan stops; rows with a missing folder are passed over. Any exception
        /// ends the tick silently.
        /// </summary>
        private void FileManageEvent(object sender, ElapsedEventArgs e)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    SetLanguage();
                    // 定期获取状态为“未上传”“上传中”，自动提交任务
                    for (int i = 0; i < dataGridView1.Rows.Count - 1; i++)
                    {
                        // The loop stops at Rows.Count - 1 so that it skips the grid's trailing
                        // new-row placeholder. Every visited row is deselected before it is
                        // tested.
                        dataGridView1.Rows[i].Selected = false; // 取消选中行
                        // Compares display texts, so it only matches after DisplayFileInfo has
                        // replaced the stored codes using the same language table.
                        if (dataGridView1.Rows[i].Cells["pdfInfo"].Value.ToString() == language["str266"] || dataGridView1.Rows[i].Cells["modeInfo"].Value.ToString() == language["str266"])
                        {
                            // Setting CurrentCell moves CurrentRow here. The upload writes its
                            // status texts into CurrentRow, so this step has to come before the
                            // call.
                            dataGridView1.CurrentCell = dataGridView1.Rows[i].Cells["pdfInfo"];
                            dataGridView1.Rows[i].Selected = true;
                            Console.WriteLine("定时触发文件上传");
                            Foot_cmd.Common.Log.Info("Form-manageFile FileManageEvent :", "定时触发文件上传");
                            // The click handler is called with null arguments and reads only
                            // CurrentRow. It highlights this row and fills the same four fields
                            // that are assigned again just below.
                            dataGridView1_CellClick(null, null);
                            currentSelectedID = Convert.ToInt64(dataGridView1.Rows[i].Cells[0].Value);
                            currentSelectedPathString = dataGridView1.Rows[i].Cells["pathInfo"].Value.ToString();
                            currentPdfStatus = dataGridView1.Rows[i].Cells["pdfInfo"].Value.ToString();
                            currentModeStatus = dataGridView1.Rows[i].Cells["modeInfo"].Value.ToString();
                            if (Directory.Exists(currentSelectedPathString))
                            {
                                // The upload handler stops the timer and restarts it once its task
                                // ends. The break keeps it to at most one upload per tick.
                                button_UploadFile_Click(null, null);
                                break;
                            }
                        }
                    }
                   
                   
                }));
            }
            catch (Exception ex)
            {
            }

        }


        private void BatchDeleteDirectory()
        {
        }



        // 显示文件内容
        public void DisplayFileInfo()
        {
            // If the management file does not exist, nothing changes and the grid keeps its
            // previous contents. Any other error is logged and not shown.
            try
            {
                // This is a plain string join, so SamplePath must already end with a path
                // separator.
                string full_name = CommonData.SamplePath + CommonData.manageCfgFile;
                // 读取文件
                if (File.Exists(full_name))
                {
                    // 反序列化
                    string jsonString = File.ReadAllText(full_name);
                    // Stored in the manageFil field only for display. The loop below overwrites
                    // its codes with texts and nothing writes it back; every writer rereads the
                    // file instead.
                    manageFil = JsonHelper.Instance.Deserialize<Foot_cmd.Dto.ManageFile>(jsonString);
                    this.str612.Text = language["str612"] + manageFil.data.Count.ToString();
                    // 更改显示

                    for (int i = 0; i < manageFil.data.Count; i++)
                    {
                        // A sex value of "1" shows the str366 text, and any other value, null
                        // included, shows str367.
                        manageFil.data[i].sex = manageFil.data[i].sex == "1" ? language["str366"] : language["str367"];
                        // The codes "0", "1" and "2" become the str266, str459 and str472 texts.
                        // Any other value is shown unchanged, and the timer and upload only
                        // recognise the str266 text.
                        switch (manageFil.data[i].pdfInfo)
                        {
                            case "0":
                                manageFil.data[i].pdfInfo = language["str266"];
                                break;
                            case "1":
                                manageFil.data[i].pdfInfo = language["str459"];
                                break;
                            case "2":
                                manageFil.data[i].pdfInfo = language["str472"];
                                break;
                        }
                        switch (manageFil.data[i].modeInfo)
                        {
                            case "0":
                                manageFil.data[i].modeInfo = language["str266"];
                                break;
                            case "1":
                                manageFil.data[i].modeInfo = language["str459"];
                                break;
                            case "2":
                                manageFil.data[i].modeInfo = language["str472"];
                                break;
                        }
                    }
                    // Reversed so that the last record in the file appears in the first row.
                    manageFil.data.Reverse();
                    // A JSON round trip builds a DataTable whose column names are the record's
                    // serialized property names; the header lookups below depend on those names.
                    DataTable dt = JsonConvert.DeserializeObject<DataTable>(JsonConvert.SerializeObject(manageFil.data));
                    // An empty list gives a table with no columns, so a single placeholder column
                    // headed by the empty text is added.
                    if (manageFil.data.Count < 1)
                    {
                        dt.Columns.Add(language["empty"]);
                    }
                    // Set read-only after binding, so users cannot edit cells and the edit
                    // handlers are not reached from the grid.
                    dataGridView1.DataSource = dt;
                    dataGridView1.ReadOnly = true;
                    dataGridView1.Columns["scanningCode"].HeaderText = language["str176"];
                    dataGridView1.Columns["measuringTime"].HeaderText = language["str54"];
                    dataGridView1.Columns["Name"].HeaderText = language["str55"];
                    dataGridView1.Columns["sex"].HeaderText = language["str170"];
                    dataGridView1.Columns["dateOfBirth"].HeaderText = language["str83"];
                    dataGridView1.Columns["shoeSize"].HeaderText = language["str80"];
                    dataGridView1.Columns["pdfInfo"].HeaderText = language["str476"];
                    dataGridView1.Columns["modeInfo"].HeaderText = language["str477"];
                    dataGridView1.Columns["pathInfo"].HeaderText = language["str56"];
                    // Indexes 0, 1 and 8 follow the property order of the record type. Column 0 is
                    // the one dataGridView1_CellClick reads as the record ID.
                    dataGridView1.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    dataGridView1.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns[8].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    dataGridView1.ColumnHeadersDefaultCellStyle.BackColor = Color.LightBlue;
                    dataGridView1.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dataGridView1.ColumnHeadersDefaultCellStyle.ForeColor = Color.Navy;
                    dataGridView1.ColumnHeadersDefaultCellStyle.Font = new Font(this.dataGridView1.Font, FontStyle.Bold);
                    // 检查文件夹是否存在，不存在则变红
                    for (int i = 0; i < dataGridView1.RowCount - 1; i++)
                    {
                        // Skips the placeholder row for the same reason as above. A path that no
                        // longer names an existing directory is painted red.
                        if (!Directory.Exists(dataGridView1.Rows[i].Cells["pathInfo"].Value.ToString()))
                        {
                            dataGridView1.Rows[i].Cells["pathInfo"].Style.ForeColor = Color.Red;
                        }
                    }

                }
            }
            catch (Exception e) { Foot_cmd.Common.Log.Error("Form-manageFile DisplayFileInfo :", e.ToString()); }

        }
        /// <summary>
        /// CommonData.ShowSpace returns the storage path together with its total and free space.
        /// These go into the label as separate lines, formatted by ShowSize, along with the size of
        /// the whole sample folder.
        /// </summary>
        public void UpdataFileInfo()
        {
            string tar_path = "";
            long tar_space = 0;
            long free_space = 0;
            CommonData.ShowSpace(out tar_path, out tar_space, out free_space); // 获取存储空间大小结果，tar_path 存储路径，tar_space存储空间大小，free_space空闲空间大小
            this.label_totalFileInfo.Text = language["str600"] + "'" + tar_path + "'" + "  " + "\r\n" +
                language["str601"] + CommonData.ShowSize(tar_space) + "\t" + "  " + "\r\n" +
                language["str602"] + CommonData.ShowSize(free_space) + "\t" + "  " + "\r\n" +
                language["str603"] + CommonData.ShowSize(CommonData.GetDirectoryLength(CommonData.SamplePath)); // 显示容量空间
        }

        /// <summary>
        /// Draws a 1-based row number into each row header, right-aligned and vertically centred in
        /// a box 4 pixels narrower than the header; row index 0 shows "1". It also resets the
        /// top-left header text on every paint.
        /// </summary>
        private void dataGridView1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            dataGridView1.TopLeftHeaderCell.Value = language["str604"];//第一列加自动序号
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dataGridView1.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dataGridView1.RowHeadersDefaultCellStyle.Font, rectangle, dataGridView1.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        /// <summary>
        /// Does the same for any grid, but leaves 13 pixels on the right instead of 4.
        /// </summary>
        public static void DrawingRowIndex(DataGridView dgv, DataGridViewRowPostPaintEventArgs e)
        {
            // 调整“序列”列的宽度。
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dgv.RowHeadersWidth - 13, e.RowBounds.Height); // 设置序列距离右边的宽度：dgv.RowHeadersWidth - 13
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
            dgv.RowHeadersDefaultCellStyle.Font, rectangle, dgv.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);// 右对齐、垂直居中绘制序号
        }

        // 单属性改变
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Every row is first set back to white, which also clears a red failure background
            // left by an upload, and then the current row is highlighted. This step runs outside
            // the try, so CurrentRow must not be null here.
            dataGridView1.ReadOnly = true;
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.White;
            }
            dataGridView1.CurrentRow.DefaultCellStyle.BackColor= Color.LightGoldenrodYellow;
            try
            {
                // If reading any of these cells fails, the ID and path fall back to 0 and "",
                // which the buttons treat as no selection. The two status fields then keep their
                // earlier values.
                currentSelectedID = Convert.ToInt64(dataGridView1.CurrentRow.Cells[0].Value);
                currentSelectedPathString = dataGridView1.CurrentRow.Cells["pathInfo"].Value.ToString();
                currentPdfStatus = dataGridView1.CurrentRow.Cells["pdfInfo"].Value.ToString();
                currentModeStatus = dataGridView1.CurrentRow.Cells["modeInfo"].Value.ToString();
            }

            catch { currentSelectedID = 0; currentSelectedPathString = ""; }
            finally {
                Console.WriteLine("cell click" + currentSelectedID.ToString()); 
            } 

        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Returns early when the grid has no rows or nothing is selected. Any failure while
            // reading the header, the new value or the row's first cell is swallowed.
            if (dataGridView1.Rows.Count == 0) { return; }
            if (currentSelectedID<1) { return;}
            try {
                string newValueName = dataGridView1.Columns[e.ColumnIndex].HeaderText; // 修改的列
                string newValue = dataGridView1.CurrentCell.Value.ToString(); // 修改列的值
                string tar_item_str = dataGridView1.Rows[e.RowIndex].Cells[0].Value.ToString(); // index 一行数据
            }
            catch (Exception ex) { }
        }

        private void DataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // A null cell leaves the saved text empty and shows no message. Otherwise the old text
            // is stored and shown in a message box.
            if (dataGridView1.CurrentCell.Value == null) { cell_edit_begin = ""; return; }
           
            cell_edit_begin = dataGridView1.CurrentCell.Value.ToString();
            MessageBox.Show(cell_edit_begin);
        }

        private void button_tabAll_Click(object sender, EventArgs e)
        {
           // Both this and the refresh button only reload the grid from the file; neither one
           // updates the storage label.
           DisplayFileInfo();
        }

        private void button_flushFile_Click(object sender, EventArgs e)
        {
            DisplayFileInfo();
        }

        private void button_deleteFile_Click(object sender, EventArgs e)
        {
            // Without a selection it shows the str605 message and stops.
            if (currentSelectedID<1) { MessageBox.Show(language["str605"]); return; }
            try
            {
                // The file is reread here so that the list removed from and written back holds the
                // stored codes, not the display texts.
                string full_name = CommonData.SamplePath + CommonData.manageCfgFile;
                // 读取文件
                if (File.Exists(full_name))
                {
                    // 反序列化
                    string jsonString = File.ReadAllText(full_name);
                    Foot_cmd.Dto.ManageFile manageFil = JsonHelper.Instance.Deserialize<Foot_cmd.Dto.ManageFile>(jsonString);
                    for (int i = 0; i < manageFil.data.Count; i++)
                    {
                        // Only the first record whose path matches is removed, and the grid stays
                        // as it is until the next reload.
                        if (manageFil.data[i].pathInfo == currentSelectedPathString)
                        {
                            manageFil.data.RemoveAt(i);
                            // Replace removes every occurrence of "output", so "D:/data/A1/output"
                            // becomes "D:/data/A1/" and the whole A1 folder, output included, is
                            // deleted recursively. If the delete throws, the file below is not
                            // rewritten and the record stays.
                            Directory.Delete(currentSelectedPathString.Replace("output", ""), true); // 删除存储文件
                            break;
                        }
                    }
                    // When no record matches, the same list is serialized and written back anyway.
                    string jsonString_after = JsonConvert.SerializeObject(manageFil);
                    File.WriteAllText(full_name, jsonString_after);
                }
            }
            catch (Exception ex) { MessageBox.Show(language["str606"] + currentSelectedID.ToString() + " : " + ex.Message); }
        }

        private void button_UploadFile_Click(object sender, EventArgs e)
        {
            // Local copies fix the values that existed at the time of the click, so the background
            // task is not affected if a later click or tick changes the fields.
            var currentSelectedPathString = this.currentSelectedPathString;
            var currentPdfStatus = this.currentPdfStatus;
            var currentModeStatus = this.currentModeStatus;
            if (currentSelectedID < 1) { MessageBox.Show(language["str607"]); return; }
            // 上传上传前关闭定时器
            FileManageTimer.Stop();
            Task upload = null;
            //  如果存在2个url上传失败，这个按钮不响应
            try
            {
                // Proceeds when at least one of the two statuses shows the str266 text. For
                // example, a PDF status of str472 with a model status of str266 uploads only the
                // model part.
                if (currentPdfStatus != language["str266"] && currentModeStatus != language["str266"])
                {
                    MessageBox.Show(language["str472"] +" : "+ currentSelectedPathString); return;
                } // 如果PDF和MODE都不满足上传条件则不上传
                // A missing folder stops the upload here, before any task is created.
                if (!Directory.Exists(currentSelectedPathString))
                {
                    MessageBox.Show(language["str266"] + " : " +currentSelectedPathString); return;
                }
                // The task runs off the UI thread, so every grid or label change goes through
                // BeginInvoke or Invoke. Status texts are written into the row that is current
                // when the invoked action runs.
                upload = Task.Run(() =>
                {
                    bool IsPdfSuccess = false;  // PDF 是否
                    bool IsModeSuccess = false; // Mode 是否
                                                // xxx/info.json
                    string info_json_path = currentSelectedPathString + "/info.json";
                    // Without info.json nothing is sent and both flags stay false. The management
                    // file is still reread and written back.
                    if (File.Exists(info_json_path))
                    {
                        string info_JsonString = File.ReadAllText(info_json_path);
                        Foot_cmd.Dto.FootAllDto info_item = JsonHelper.Instance.Deserialize<Foot_cmd.Dto.FootAllDto>(info_JsonString);
                        if (currentPdfStatus == language["str266"]) // 如果是待上传则按照标准进行上传
                        {
                            this.BeginInvoke(new Action(() =>
                            {
                                dataGridView1.CurrentRow.Cells["pdfInfo"].Value = language["str459"]; // 上传中
                            }));
                            // 1.PDF 文件上传
                            Foot_cmd.Dto.DataPdf dataPdf = new Foot_cmd.Dto.DataPdf();
                            // The PDF request sends the user section of info.json as data, with
                            // the report attached as the part "filePdf", using the common file
                            // timeout.
                            dataPdf.data = info_item.user;
                            dataPdf.file = new List<Foot_cmd.Dto.file>();
                            dataPdf.file.Add(new Foot_cmd.Dto.file("filePdf", "toe_report.pdf", "application/pdf", currentSelectedPathString + "/toe_report.pdf"));
                            var uploadPdf = JsonConvert.SerializeObject(dataPdf);
                            JObject jsonPdf = JObject.Parse(uploadPdf);
                            var resultPdf = FootSdkApi.Common.HttpService.HttpUploadFile("/api/device/data/save", jsonPdf, FootSdkApi.Common.CommonData.commonFileTimeOut);
                            // 返回jobjects的{code:0,msg:"成功",data:{id:2976,path:"cb314b5c-c4b7-449b-836e-2835895e7bdc"}}
                            if (!String.IsNullOrEmpty(resultPdf))
                            {
                                JObject jsonPdfresult = JObject.Parse(resultPdf);
                                // On code "0" the returned ID and path are stored in info_item. On
                                // "1" the server message is shown and the row turns red. Any other
                                // code, or an empty response, leaves the flag false and the cell
                                // still showing the str459 text.
                                if (jsonPdfresult["code"].ToString() == "0")
                                {
                                    // 更新trackID
                                    info_item.MesInfo.id = long.Parse(jsonPdfresult["data"]["id"].ToString());
                                    info_item.path = jsonPdfresult["data"]["path"].ToString(); // 返回path,id
                                    IsPdfSuccess = true;
                                    // 生成并写入PDF 加入二维码
                                    Create_QrCode(info_item.path); // 生成二维码
                                    //生成带二维码的pdf
                                    SpirePdf.UpdatePdfQrcode(currentSelectedPathString + "/toe_report.pdf");
                                    this.BeginInvoke(new Action(() =>
                                    {
                                        dataGridView1.CurrentRow.Cells["pdfInfo"].Value = language["str472"]; // 上传完成
                                        // When this folder is the one Form2 currently shows, the
                                        // open Form2's viewer reloads the updated report. If no
                                        // Form2 is open, the null-conditional call skips it.
                                        if (currentSelectedPathString == Form2.OutPath)
                                        {
                                            Application.OpenForms
                                            .OfType<Form2>()
                                            .FirstOrDefault()
                                            ?.pdfViewer1.LoadFromFile(currentSelectedPathString + "/toe_report.pdf");
                                        }
                                    }));
                                }
                                else if (jsonPdfresult["code"].ToString() == "1")
                                {
                                    // Invoke, unlike the BeginInvoke calls, waits until the
                                    // message and the red background have been applied.
                                    this.Invoke(new Action(() =>
                                    {
                                        this.str608.Text = language["str608"] + currentSelectedPathString + " -- " + jsonPdfresult["msg"].ToString();
                                        dataGridView1.CurrentRow.DefaultCellStyle.BackColor = Color.Red;
                                    }));
                                    IsPdfSuccess = false; // 上传失败关闭按钮事件
                                }
                            }
                        }
                        try
                        {
                            // The model is uploaded only when its status shows the str266 text and
                            // a server ID greater than 1 exists. That ID can come from this run's
                            // PDF reply or be already saved in info.json; an ID of 0 or 1 skips
                            // the step.
                            if (currentModeStatus == language["str266"] && info_item.MesInfo.id > 1) // 如果是待上传则按照标准进行上传                        
                            {
                                this.BeginInvoke(new Action(() =>
                                {
                                    dataGridView1.CurrentRow.Cells["modeInfo"].Value = language["str459"]; // 上传中
                                }));
                                // 上传图像和Mode文件
                                Foot_cmd.Dto.DataFile dataFile = new Foot_cmd.Dto.DataFile();
                                // MesInfo, which carries the server ID, is sent together with
                                // eleven file parts. These are three images, seven STL models
                                // under 3d_models (all sharing the part name "file3d") and the
                                // point cloud from the folder with "output" removed.
                                dataFile.data = info_item.MesInfo;
                                dataFile.file = new List<Foot_cmd.Dto.file>();
                                dataFile.file.Add(new Foot_cmd.Dto.file("fileOne", "toe.jpg", "application/x-bmp", currentSelectedPathString + "/images/" + "toe.jpg"));
                                dataFile.file.Add(new Foot_cmd.Dto.file("fileTwo", "heel.jpg", "application/x-bmp", currentSelectedPathString + "/images/" + "heel.jpg"));
                                dataFile.file.Add(new Foot_cmd.Dto.file("fileThree", "arch.jpg", "application/x-bmp", currentSelectedPathString + "/images/" + "arch.jpg"));

                                dataFile.file.Add(new Foot_cmd.Dto.file("file3d", "feet.stl", "application/x-bmp", currentSelectedPathString + "/3d_models" + "/feet.stl"));
                                dataFile.file.Add(new Foot_cmd.Dto.file("file3d", "feet_simple.stl", "application/x-bmp", currentSelectedPathString + "/3d_models" + "/feet_simple.stl"));
                                dataFile.file.Add(new Foot_cmd.Dto.file("file3d", "left.stl", "application/x-bmp", currentSelectedPathString + "/3d_models" + "/left.stl"));
                                dataFile.file.Add(new Foot_cmd.Dto.file("file3d", "left_sole.stl", "application/x-bmp", currentSelectedPathString + "/3d_models" + "/left_sole.stl"));
                                dataFile.file.Add(new Foot_cmd.Dto.file("file3d", "right.stl", "application/x-bmp", currentSelectedPathString + "/3d_models" + "/right.stl"));
                                dataFile.file.Add(new Foot_cmd.Dto.file("file3d", "right_sole.stl", "application/x-bmp", currentSelectedPathString + "/3d_models" + "/right_sole.stl"));
                                dataFile.file.Add(new Foot_cmd.Dto.file("file3d", "soles.stl", "application/x-bmp", currentSelectedPathString + "/3d_models" + "/soles.stl"));
                                dataFile.file.Add(new Foot_cmd.Dto.file("fileAsc", "scan_cloud.asc", "application/x-bmp", currentSelectedPathString.Replace("output", "") + "/scan_cloud.asc"));
                                var uploadModeFile = JsonConvert.SerializeObject(dataFile);
                                JObject jsonMode = JObject.Parse(uploadModeFile);
                                var resultMode = FootSdkApi.Common.HttpService.HttpUploadFile("/api/device/data/save/file", jsonMode, FootSdkApi.Common.CommonData.commonFileTimeOut);
                                if (!String.IsNullOrEmpty(resultMode))
                                {
                                    JObject jsonModeupload = JObject.Parse(resultMode);
                                    // Codes "0" and "402" both count as success. Code "1" shows
                                    // the server message and paints the row red.
                                    if (jsonModeupload["code"].ToString() == "0" || jsonModeupload["code"].ToString() == "402")
                                    {
                                        IsModeSuccess = true;
                                        this.BeginInvoke(new Action(() =>
                                        {
                                            dataGridView1.CurrentRow.Cells["modeInfo"].Value = language["str472"]; //上传完成
                                        }));
                                    }
                                    else if (jsonModeupload["code"].ToString() == "1")
                                    {
                                        // 该文件夹上传失败，联系网关请求帮助
                                        this.Invoke(new Action(() =>
                                        {
                                            this.str608.Text = language["str608"] + currentSelectedPathString + " -- " + jsonModeupload["msg"].ToString();
                                            dataGridView1.CurrentRow.DefaultCellStyle.BackColor = Color.Red;
                                        }));
                                        IsModeSuccess = false; // 上传失败关闭按钮事件
                                    }
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            // A failure in the model step is only logged, so that info.json and
                            // the management file below are still written.
                            Foot_cmd.Common.Log.Error("Form-manageFile button_UploadFile_Click :", ex.ToString());

                        }
                        // 修改info文件中的内容
                        string info_item_jsonString = JsonConvert.SerializeObject(info_item);
                        // Saving info_item keeps any new server ID and path, so a later model
                        // upload can pass the ID check even if the PDF is not sent again.
                        File.WriteAllText(currentSelectedPathString + "/info.json", info_item_jsonString);
                    }
                    // 修改管理文件
                    string full_name = CommonData.SamplePath + CommonData.manageCfgFile;
                    // 读取文件
                    if (File.Exists(full_name))
                    {
                        // 反序列化
                        string jsonString = File.ReadAllText(full_name);
                        Foot_cmd.Dto.ManageFile manageFil = JsonHelper.Instance.Deserialize<Foot_cmd.Dto.ManageFile>(jsonString);
                        for (int i = 0; i < manageFil.data.Count; i++)
                        {
                            if (manageFil.data[i].pathInfo == currentSelectedPathString)
                            {
                                // Only a successful step writes the code "2". A failed or skipped
                                // step keeps the stored code, so the record stays pending in the
                                // file.
                                if (IsPdfSuccess) { manageFil.data[i].pdfInfo = IsPdfSuccess ? "2" : "0"; } // 修改PDF上传的状态
                                if (IsModeSuccess) { manageFil.data[i].modeInfo = IsModeSuccess ? "2" : "0"; }  // 修改Mode上传的状态
                                break;
                            }
                        }
                        string jsonString_after = JsonConvert.SerializeObject(manageFil);
                        File.WriteAllText(full_name, jsonString_after);
                    }
                }).ContinueWith(t =>
                {
                    // The timer starts again once the upload has ended, so a tick never starts a
                    // second upload of the same row; a failed upload is logged and shown.
                    FileManageTimer.Start();
                    if (t.IsFaulted)
                    {
                        // t.Exception is an AggregateException, so the message shown comes from
                        // its inner exception.
                        Foot_cmd.Common.Log.Error("Form-manageFile button_UploadFile_Click :", t.Exception.ToString());
                        this.BeginInvoke(new Action(() => MessageBox.Show(language["str609"] + currentSelectedPathString + " : " + t.Exception.InnerException.Message)));
                    }
                });
            }
            catch (Exception ex) { MessageBox.Show(language["str609"] + currentSelectedID.ToString() + " : " + ex.Message); }
            finally
            {
                // Without an upload under way, the timer starts again at once.
                if (upload == null) FileManageTimer.Start();
            }

        }

        private void button_OpenPdfFile_Click(object sender, EventArgs e)
        {
            // Opens the selected folder's toe_report.pdf; without a selection it shows the str610
            // message instead.
            if (currentSelectedID < 1) { MessageBox.Show(language["str610"]); return; }
            try
            {
                Process pr = new Process();
                pr.StartInfo.FileName = currentSelectedPathString + "/toe_report.pdf";
                // 使用Shell打开文件
                pr.StartInfo.UseShellExecute = true;
                // The shell opens the file with the default PDF application. Mono's shell open
                // never reaches xdg-open, so on Unix the report is handed to it. A missing file
                // raises an error that is shown below.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    // The existence check runs first because xdg-open starts without the shell and
                    // would report a missing file only inside its own process.
                    if (!File.Exists(pr.StartInfo.FileName)) throw new Win32Exception(2);
                    // Putting the path in quotes keeps a path that contains spaces together as a
                    // single argument.
                    pr.StartInfo.Arguments = "\"" + pr.StartInfo.FileName + "\"";
                    pr.StartInfo.FileName = "xdg-open";
                    pr.StartInfo.UseShellExecute = false;
                }
                pr.Start(); //  启动
            }
            catch (Exception ex) { MessageBox.Show(language["str610"] + currentSelectedID.ToString() + " : " + ex.Message); }
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // CellClick fires before the double-click event, so the selection fields already
            // describe the clicked row.
            Console.WriteLine("双击行号：" + currentSelectedID.ToString());
            button_OpenPdfFile_Click(null, null);
        }

        /// <summary>
        /// Sets the Text of each Label, Button, TextBox and RadioButton on the form from the table,
        /// keyed by control Name. Menu items and their first-level sub-items are handled the same
        /// way, and other containers only one level deep. A missing key is swallowed and that
        /// control keeps its text. Because FileManageEvent calls this on every tick, texts written
        /// elsewhere into str612, str608 or the storage label are replaced whenever the table has
        /// their name as a key.
        /// </summary>
        private void SetLanguage()
        {
            // 遍历 Form 上的每个控件
            foreach (Control C in this.Controls)
            {
                try
                {
                    if (C is Label || C is Button || C is TextBox || C is RadioButton)
                    {
                        C.Text = language[C.Name];
                    }
                    else if (C is MenuStrip)
                    {
                        foreach (ToolStripMenuItem item in ((MenuStrip)C).Items)
                        {
                            try
                            {
                                // If this item's key is missing, the exception also skips all of
                                // its sub-items.
                                item.Text = language[item.Name];
                                foreach (ToolStripMenuItem subItem in item.DropDownItems)
                                {
                                    subItem.Text = language[subItem.Name];
                                }
                            }
                            catch (Exception ex) { }
                        }
                    }
                    else
                    {
                        // 递归遍历子控件
                        foreach (Control childControl in C.Controls)
                        {
                            try
                            {
                                if (childControl is Label || childControl is Button || childControl is TextBox || childControl is RadioButton)
                                {
                                    childControl.Text = language[childControl.Name];
                                }
                            }
                            catch (Exception ex) { }
                        }
                    }

                }
                catch (Exception ex) { }
            }

        }

        private void Form_manageFile_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Shows a fixed diagnostic message when the form has closed.
            MessageBox.Show("Form_manageFile_FormClosed");
        }

        /// <summary>
        /// Cancelling every close keeps the single instance alive for GetInstance. The timer and
        /// the file watcher also go on running while the window is hidden.
        /// </summary>
        private void Form_manageFile_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 取消关闭窗体事件
            e.Cancel = true;
            // 只是隐藏窗体
            this.Hide();
        }

        private void batch_measure_edit_batch_object_Click(object sender, EventArgs e)
        {
            // 编辑个人信息
            //  1 打开个人信息编辑窗体
            try
            {
                // The person editor opens only if the selected folder has an info.json; otherwise
                // nothing happens apart from restarting the timer.
                string info_json_path = currentSelectedPathString + "/info.json";
                FootAllDto footAllDto = null;
                if (File.Exists(info_json_path))
                {
                    // The timer stays stopped while the modal editor is open, so no automatic
                    // upload reads or writes these files in the meantime.
                    FileManageTimer.Stop();
                    Foot_cmd.Common.Log.Info("batch_measure_edit_batch_object_Click :", "修改个人信息");
                    string info_JsonString = File.ReadAllText(info_json_path);
                    footAllDto = JsonHelper.Instance.Deserialize<Foot_cmd.Dto.FootAllDto>(info_JsonString);
                    Foot_cmd.Common.Log.Info("个人信息修改前 :", JsonConvert.SerializeObject(footAllDto.user));
                    // The editor gets footAllDto by reference, and whatever object it leaves there
                    // is what gets saved on OK.
                    Foot_cmd.FootForm.FormPersonInfoEdit FormPersonInfoEdit = new Foot_cmd.FootForm.FormPersonInfoEdit(ref footAllDto);

                    DialogResult dr = FormPersonInfoEdit.ShowDialog(); // 不会跳父窗口，不予许主窗口操作
                    if (dr == DialogResult.OK)
                    {
                        Console.WriteLine("person Info OK");
                        string info_write_jsonString = JsonConvert.SerializeObject(footAllDto);
                        File.WriteAllText(info_json_path, info_write_jsonString);
                        Foot_cmd.Common.Log.Info("个人信息修改后 :", JsonConvert.SerializeObject(footAllDto.user));
                        // 2 修改管理文件 xxx/managePdf.json
                        string full_name = CommonData.SamplePath + CommonData.manageCfgFile;
                        // 读取文件
                        if (File.Exists(full_name))
                        {
                            // 反序列化
                            string jsonString_manageCfg = File.ReadAllText(full_name);
                            Foot_cmd.Dto.ManageFile manageFil = JsonHelper.Instance.Deserialize<Foot_cmd.Dto.ManageFile>(jsonString_manageCfg);

                            // 3 更新管理文件中对应记录
                            for (int i = 0; i < manageFil.data.Count; i++)
                            {
                                if (manageFil.data[i].pathInfo == currentSelectedPathString)
                                {
                                    // Updates only the first record with a matching path. When
                                    // none matches, the list is written back without changes.
                                    manageFil.data[i].name = footAllDto.user.name;
                                    manageFil.data[i].sex = footAllDto.user.sex.ToString();
                                    manageFil.data[i].shoeSize = footAllDto.user.shoeSize;
                                    // The stored value is multiplied by 1000 before FromUnixTime;
                                    // for example, 946684800 becomes 946684800000.
                                    // ToShortDateString then formats the date in the current
                                    // culture.
                                    manageFil.data[i].dateOfBirth = CommonData.FromUnixTime(footAllDto.user.dateOfBirth * 1000).ToShortDateString();
                                    // Resetting both codes to "0" makes the edited record pending
                                    // again, so it is uploaded again with the new personal data.
                                    manageFil.data[i].pdfInfo = "0";
                                    manageFil.data[i].modeInfo = "0";
                                    break;
                                }
                            }
                            string jsonString_after = JsonConvert.SerializeObject(manageFil);
                            File.WriteAllText(full_name, jsonString_after);
                        }
                        // 4 文件夹下toe_report.pdf内的个人信息
                        var filePath = currentSelectedPathString + "/toe_report.pdf";
                        // The report in the folder is rewritten from the edited data after both
                        // JSON files have been saved.
                        SpirePdf.UpdatePdfPersonInfo(ref footAllDto, filePath);
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        Console.WriteLine("person Info Cancel");
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(language["batch_measure_edit_batch_object"] + currentSelectedID.ToString() + " : " + ex.Message); }
            // Runs after the try, so the timer restarts after an OK, after a cancel, after an
            // error message, and also when info.json was missing.
            FileManageTimer.Start();
        }
    }
}
