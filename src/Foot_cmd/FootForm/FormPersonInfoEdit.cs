/*
 * Lets the user edit the person record held in a FootAllDto and writes it back only when all
 * checks pass. The constructor keeps the DTO in a field, translates the control texts, copies the
 * stored values into the inputs and attaches live checks. On confirm, inputUserInfo validates the
 * fields in order and writes each one into footAllDto.user as it passes. The first failing check
 * shows a message and returns false, so the form stays open and fields already written keep their
 * new values. Returning true sets DialogResult to OK and closes the form.
 */
using System;
using System.Windows.Forms;
using NordevikSdk;
using Foot_cmd.Dto;
using NordevikSdk.Common;

namespace Foot_cmd.FootForm
{
    public partial class FormPersonInfoEdit : Form
    {
        Foot_cmd.Dto.FootAllDto footAllDto;
        public FormPersonInfoEdit(ref FootAllDto footAllDto)
        {
            InitializeComponent();

            //让窗口在屏幕中心打开
            this.StartPosition = FormStartPosition.CenterScreen;
            // Keeps this borderless form above other windows while it is open.
            this.TopMost = true;
            this.BringToFront();

            // Must run before the fields are filled, because it also sets TextBox texts from the
            // language table and would overwrite the loaded values.
            SetLanguage();
            try
            {
                this.footAllDto = footAllDto;
                textBox_userName.Text = footAllDto.user.name;

                // A sex value other than 1 or 2 changes neither button, so the designer default
                // (str367 checked) stays and a later save writes 2.
                if (footAllDto.user.sex == 1)
                {
                    str366.Checked = true;
                }
                else if (footAllDto.user.sex == 2)
                {
                    str367.Checked = true;
                }

                textBox_userPhone.Text = footAllDto.user.phone;
                textBox_userHeight.Text = footAllDto.user.stature;
                textBox_userWeight.Text = footAllDto.user.weight;
                textBox_userShoeSize.Text = footAllDto.user.shoeSize;
                textBox_userEmail.Text = footAllDto.user.email;
                // dateOfBirth is held in seconds, so it is multiplied by 1000 here. inputUserInfo
                // divides by 1000 when saving, so the two conversions mirror each other. Value is
                // assigned before MaxDate is lowered to today.
                dateTimePicker1.Value = CommonData.FromUnixTime(footAllDto.user.dateOfBirth * 1000);
                dateTimePicker1.MaxDate = DateTime.Today;
                dateTimePicker1.Show();
                #region 输入事件
                //身高输入事件
                textBox_userHeight.TextChanged += (sender, e) => Form2.checkTextBox_userHeight(textBox_userHeight, false);
                //体重输入事件
                textBox_userWeight.TextChanged += (sender, e) => Form2.checkTextBox_userWeight(textBox_userWeight, false);
                //鞋码输入事件
                textBox_userShoeSize.TextChanged += (sender, e) => Form2.checkTextBox_userShoeSize(textBox_userShoeSize, false);

                //校验生日是否小于等于当前时间
                dateTimePicker1.TextChanged += (sender, e) =>
                {
                    DateTime date = DateTime.Now;
                    long nowTick = date.Ticks;

                    // Round-trips the picked calendar date through the same conversions used for
                    // saving, then compares its ticks with the current moment.
                    date = CommonData.FromUnixTime(CommonData.FromDateTime(dateTimePicker1.Value.Date));

                    if (nowTick - date.Ticks <= 0)
                    {
                        MessageBox.Show(Form2.language["batch_measure_string_19"]);
                    }

                };
                #endregion 输入事件
            }
            catch (Exception ex)
            {
                // Any failure while loading shows the full exception text, and the form stays open
                // with whatever fields were already filled.
                MessageBox.Show(ex.ToString());
            }
        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {

        }

        private void FormPersonInfoEdit_Load(object sender, EventArgs e)
        {

        }

        private bool inputUserInfo(ref FootAllDto footAllDto)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(textBox_userName.Text))
                {
                    MessageBox.Show(Form2.language["str76"]);
                    return false;
                }
                else
                {
                    footAllDto.user.name = textBox_userName.Text;
                }

                // Sex is 1 only when str366 is checked; any other state saves 2.
                footAllDto.user.sex = str366.Checked ? 1 : 2;


                int formSearchInt = 0;
                // Uses the picker's full value including its time, so only a moment later than now
                // is refused.
                TimeSpan ts1 = DateTime.Now - dateTimePicker1.Value;
                if (ts1.TotalDays < 0)
                {
                    MessageBox.Show(Form2.language["batch_measure_string_19"]);
                    return false;

                }
                else
                {
                    //生日是秒
                    footAllDto.user.dateOfBirth = CommonData.FromDateTime(dateTimePicker1.Value.Date) / 1000;
                }

                // At least one contact is required. The phone is then saved even if it is blank,
                // as long as an email was given.
                if (string.IsNullOrWhiteSpace(textBox_userEmail.Text) && string.IsNullOrWhiteSpace(textBox_userPhone.Text))
                {
                    MessageBox.Show(Form2.language["str410"]);
                    return false;
                }
                else
                {
                    footAllDto.user.phone = textBox_userPhone.Text;
                }

                // Email format is checked only when the box is not blank, and a blank email is
                // still written at the next step.
                if (!string.IsNullOrWhiteSpace(textBox_userEmail.Text))
                {
                    if (!CommonData.IsValidEmail(textBox_userEmail))
                    {
                        MessageBox.Show(Form2.language["str401"]);
                        return false;
                    }
                }
                footAllDto.user.email = textBox_userEmail.Text;

                formSearchInt = 0;
                //身高
                if (Form2.checkTextBox_userHeight(textBox_userHeight, true) == false)
                {
                    return false;
                }
                // TryParse's result is ignored: "abc" leaves 0 and saves "0", while " 07" parses
                // to 7 and saves "7".
                int.TryParse(textBox_userHeight.Text, out formSearchInt);
                footAllDto.user.stature = formSearchInt.ToString();

                formSearchInt = 0;
                //体重
                if (Form2.checkTextBox_userWeight(textBox_userWeight, true) == false)
                {
                    return false;
                }
                int.TryParse(textBox_userWeight.Text, out formSearchInt);
                footAllDto.user.weight = formSearchInt.ToString();

                formSearchInt = 0;
                //鞋号
                if (Form2.checkTextBox_userShoeSize(textBox_userShoeSize, true) == false)
                {
                    return false;
                }
                int.TryParse(textBox_userShoeSize.Text, out formSearchInt);
                footAllDto.user.shoeSize = formSearchInt.ToString();

                //年龄: the span's DateTime starts at year 1, so the whole years lived are one less
                footAllDto.age = new DateTime(DateTime.Now.Ticks - CommonData.FromUnixTime(footAllDto.user.dateOfBirth * 1000).Ticks).Year - 1;

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            // Reached only after an exception; fields written before it keep their new values.
            return false;
        }

        private void dialog_button_confirm_Click(object sender, EventArgs e)
        {
            // Writes into the DTO the constructor stored, and the caller reads the outcome from
            // DialogResult.
            if (inputUserInfo(ref footAllDto))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void dialog_button_cancel_Click(object sender, EventArgs e)
        {
            // Leaves the DTO unchanged, since nothing is written back on cancel.
            DialogResult = DialogResult.Cancel;
            Close();
        }


        #region 多语言
        /// <summary>
        /// 根据当前语言设置界面文本
        /// </summary>
        private void SetLanguage()
        {
            // Only two levels are visited: top-level controls and their direct children. Here
            // every input sits in panel3, so the last branch translates them, while panel4 and
            // anything below it are not translated.
            foreach (Control item in Controls)
            {
                try
                {
                    if (item is Label || item is Button || item is TextBox || item is RadioButton)
                    {
                        // The text is looked up by the control's Name, so label str83 takes the
                        // entry with key str83.
                        item.Text = Form2.language[item.Name];
                    }
                    else if (item is MenuStrip)
                    {
                        foreach (ToolStripMenuItem menuItem in ((MenuStrip)item).Items)
                        {
                            try
                            {
                                menuItem.Text = Form2.language[menuItem.Name];
                                foreach (ToolStripMenuItem childItem in menuItem.DropDownItems)
                                {
                                    childItem.Text = Form2.language[childItem.Name];
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed lookup skips only that menu item and its remaining
                                // children, and the loop goes on with the next item.
                                continue;
                            }
                        }
                    }
                    else
                    {
                        foreach (Control childControl in item.Controls)
                        {
                            try
                            {
                                if (childControl is Label || childControl is Button || childControl is TextBox || childControl is RadioButton)
                                {
                                    childControl.Text = Form2.language[childControl.Name];
                                }
                            }
                            catch (Exception ex)
                            {
                                continue;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    continue;
                }
            }
        }

        #endregion
    }
}
