/*
 * Runs a dialog in an Excel add-in for choosing a single-column range and which details to extract
 * from the ID numbers in it: address level, gender, age, birthday, postcode or area code. On load
 * it takes the active workbook, sheet and selection from the host application, loads the district
 * table, and puts the selection's address in the range box unless the selection has several areas.
 * Each option control's CheckedChanged handler sets its matching flag and shows a fixed sample
 * result in the preview label. TestBeforeGenerate returns true only when the range box names one
 * column and at least one flag is set.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Drawing;
using System.Windows.Forms;
using Button = System.Windows.Forms.Button;
using CheckBox = System.Windows.Forms.CheckBox;
using GroupBox = System.Windows.Forms.GroupBox;
using Label = System.Windows.Forms.Label;
using TextBox = System.Windows.Forms.TextBox;

namespace PelnoVia
{
    public partial class InnIdentInfo : Form
    {
        /// <summary>
        /// Each preview is this sample number followed by a fixed result string. Results are typed
        /// in, not computed, so changing the number means updating every handler.
        /// </summary>
        string example = "320115197607217617  —>";
        /// <summary>
        /// Excel.Application 对象
        /// </summary>
        Microsoft.Office.Interop.Excel.Application app;
        /// <summary>
        /// Excel.Worksheet 对象
        /// </summary>
        Microsoft.Office.Interop.Excel.Worksheet sht;
        /// <summary>
        /// Excel.Workbook 对象
        /// </summary>
        Microsoft.Office.Interop.Excel.Workbook WB;
        /// <summary>
        /// 行政区划数据表
        /// </summary>
        System.Data.DataTable districtData;

        /// <summary>
        /// Each flag mirrors the Checked state of the control with the matching name. The flags are
        /// only set in the CheckedChanged handlers.
        /// </summary>
        bool provincec;
        bool cityc;
        bool districtc;
        bool genderc;
        bool agec;
        bool birthdayc;
        bool postcodec;
        bool areacodec;

        /// <summary>
        /// The host application is stored before the controls are built, and the Load handler reads
        /// the workbook, sheet and selection from it, so app must be set before the form is shown.
        /// </summary>
        public InnIdentInfo()
        {
            app = Globals.ThisAddIn.Application;
            InitializeComponent();
        }

        #region 提取信息复选框
        /// <summary>
        /// Unchecking an option leaves the preview showing its last text.
        /// </summary>
        private void province_CheckedChanged(object sender, EventArgs e)
        {
            if (province.Checked)
            {
                preview.Text = example + "\n江苏省";
                provincec = true;
            }
            else
            {
                provincec = false;
            }
        }

        /// <summary>
        /// city is a RadioButton in the same group as province and district, so choosing it also
        /// raises CheckedChanged on the one being cleared. That handler's else branch is what
        /// leaves only one of the three address flags true.
        /// </summary>
        private void city_CheckedChanged(object sender, EventArgs e)
        {
            if (city.Checked)
            {
                preview.Text = example + "\n江苏省，南京市";
                cityc = true;
            }
            else
            {
                cityc = false;
            }
        }

        private void district_CheckedChanged(object sender, EventArgs e)
        {
            if (district.Checked)
            {
                preview.Text = example + "\n江苏省，南京市，江宁区";
                districtc = true;
            }
            else
            {
                districtc = false;
            }
        }

        private void gender_CheckedChanged(object sender, EventArgs e)
        {
            if (gender.Checked)
            {
                // Each handler overwrites the preview instead of adding to it, so checking gender
                // and then age shows only the age sample.
                preview.Text = example + "\n男";
                genderc = true;
            }
            else
            {
                genderc = false;
            }
        }

        /// <summary>
        /// The age shown is fixed text and is not worked out from the birth date in example.
        /// </summary>
        private void age_CheckedChanged(object sender, EventArgs e)
        {
            if (age.Checked)
            {
                preview.Text = example + "\n43";
                agec = true;
            }
            else
            {
                agec = false;
            }
        }

        private void birthday_CheckedChanged(object sender, EventArgs e)
        {
            if (birthday.Checked)
            {
                preview.Text = example + "\n1976-07-21";
                birthdayc = true;
            }
            else
            {
                birthdayc = false;
            }
        }

        private void postcode_CheckedChanged(object sender, EventArgs e)
        {
            if (postcode.Checked)
            {
                preview.Text = example + "\n211100";
                postcodec = true;
            }
            else
            {
                postcodec = false;
            }
        }

        private void areacode_CheckedChanged(object sender, EventArgs e)
        {
            if (areacode.Checked)
            {
                preview.Text = example + "\n025";
                areacodec = true;
            }
            else
            {
                areacodec = false;
            }
        }
        #endregion
        #region 本窗体事件
        private void InnIdentInfo_Load(object sender, EventArgs e)
        {
            // The workbook and sheet are fixed here, when the form loads, and used for all later
            // range lookups.
            WB = app.ActiveWorkbook;
            sht = app.ActiveSheet;
            // 记载行政区划表
            districtData = District.INNDistrict.DistrictTable();
            // Clears the designer's sample text, so the preview stays blank until an option is
            // checked.
            preview.Text = "";
            // 从已选中的区域
            Microsoft.Office.Interop.Excel.Range rgSelect = app.Selection;
            // 已选中区域所在工作表
            Microsoft.Office.Interop.Excel.Worksheet tstSht = (Microsoft.Office.Interop.Excel.Worksheet)rgSelect.Parent;
            // Without absolute markers the address reads like "A2:A20". A comma means the
            // selection has several areas.
            string temp = rgSelect.get_Address(0, 0, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
            if (temp.Contains(",")) // 选择的不是连续区域
            {
                // The form stays open after this warning, and the range box is left empty.
                this.WindowState = FormWindowState.Minimized;
                // The form is minimized while the message box is open and restored once it closes.
                MessageBox.Show("请选择连续的区域！", "选择区域", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.WindowState = FormWindowState.Normal;
                return;
            }
            else
            {
                // If the lookup returns null, the range box stays empty.
                Microsoft.Office.Interop.Excel.Range rg1 = InnPblc.SlctedRange("[" + tstSht.Name + "]" + temp);
                // The text passed in puts the sheet name in brackets before the address, e.g.
                // "[Sheet1]A2:A20". The box then gets an address with no sheet name, so
                // onlyOneColumn resolves it on sht.
                if (rg1 != null)
                {
                    // 如果选择区域存在
                    slct.Text = rg1.get_Address(0, 0, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);// 选择区域
                }
            }
        }
        #endregion #

        #region 公共方法
        /// <summary>
        /// 输入选择的区域变量
        /// </summary>
        private string rgin => slct.Text.Trim();

        /// <summary>
        /// 选择区域是否在一列 
        /// </summary>
        /// <param name="rgin">选择区域</param>
        /// <returns>单列则返回true</returns>
        private bool onlyOneColumn(string rgin)
        {
            // An address with "!" names its sheet and is looked up in the workbook captured at
            // load. Without "!" it resolves against the sheet that was active at load, not the one
            // active now.
            if (rgin.Contains("!"))
            {
                // Counts the columns the range spans, so "A1:B5" fails and "A1:A5" passes.
                if (WB.Worksheets[rgin.Split('!')[0]].Range[rgin.Split('!')[1]].EntireColumn.Columns.Count > 1)
                {
                    MessageBox.Show("请选择一列", "选择一列", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                // An address that Sheet.Range cannot read raises COMException, which is turned
                // into a message and a false result here.
                Microsoft.Office.Interop.Excel.Range rgTest;
                try
                {
                    rgTest = sht.Range[rgin];
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    MessageBox.Show("请选择正确的区域", "选择区域", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // "A2:A20" spans one column and passes; "A2:C20" spans three and fails.
                if (rgTest.Columns.Count > 1)
                {
                    MessageBox.Show("请选择一列", "选择一列", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            // Reached only when no message has been shown, so a false result always comes with a
            // message to the user.
            return true;
        }

        /// <summary>
        /// 执行前首先执行的方法
        /// </summary>
        /// <returns></returns>
        private bool TestBeforeGenerate()
        {
            // onlyOneColumn shows its own message on failure, so none is needed here.
            if (!onlyOneColumn(rgin)) return false;
            // At least one flag must be set. At most one address flag can be set, because
            // province, city and district share one radio group.
            if (!provincec && !cityc && !districtc && !genderc && !agec && !birthdayc && !postcodec && !areacodec)
            {
                // Shown only when all eight flags are false, e.g. right after load, before any
                // option is checked.
                MessageBox.Show("请至少选择一项要提取的信息", "选择信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }
        #endregion

        #region 窗体设计部分

        /// <summary>
        /// 窗体退出时资源释放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on the Dispose() path, where disposing is true,
            // not when the finalizer calls with false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the address that rgin trims and onlyOneColumn checks. Load fills it, and the user
        /// can also type into it.
        /// </summary>
        private TextBox slct;
        private Button ChooseRange;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private CheckBox birthday;
        private CheckBox age;
        private CheckBox gender;
        private GroupBox groupBox3;
        /// <summary>
        /// The three address options are RadioButtons inside groupBox3, so at most one of them can
        /// be checked.
        /// </summary>
        private RadioButton district;
        private RadioButton city;
        private RadioButton province;
        /// <summary>
        /// Starts with the designer's gender sample, which Load clears before the form is shown.
        /// </summary>
        private Label preview;
        private CheckBox areacode;
        private CheckBox postcode;
        private GroupBox groupBox4;
        private Button GetInfoNow;

        /// <summary>
        /// Creates and lays out every control and attaches the CheckedChanged, Click and Load
        /// handlers. The constructor calls it once, after app is set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnIdentInfo));
            this.slct = new System.Windows.Forms.TextBox();
            this.ChooseRange = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.areacode = new System.Windows.Forms.CheckBox();
            this.postcode = new System.Windows.Forms.CheckBox();
            this.birthday = new System.Windows.Forms.CheckBox();
            this.age = new System.Windows.Forms.CheckBox();
            this.gender = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.district = new System.Windows.Forms.RadioButton();
            this.city = new System.Windows.Forms.RadioButton();
            this.province = new System.Windows.Forms.RadioButton();
            this.preview = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.GetInfoNow = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // slct
            // 
            this.slct.Location = new System.Drawing.Point(7, 20);
            this.slct.Name = "slct";
            this.slct.Size = new System.Drawing.Size(159, 21);
            this.slct.TabIndex = 0;
            // 
            // ChooseRange
            // 
            this.ChooseRange.Location = new System.Drawing.Point(166, 19);
            this.ChooseRange.Name = "ChooseRange";
            this.ChooseRange.Size = new System.Drawing.Size(31, 23);
            this.ChooseRange.TabIndex = 1;
            this.ChooseRange.Text = "...";
            this.ChooseRange.UseVisualStyleBackColor = true;
            this.ChooseRange.Click += new System.EventHandler(this.ChooseRange_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ChooseRange);
            this.groupBox1.Controls.Add(this.slct);
            this.groupBox1.Location = new System.Drawing.Point(7, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(206, 50);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "提取区域";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.areacode);
            this.groupBox2.Controls.Add(this.postcode);
            this.groupBox2.Controls.Add(this.birthday);
            this.groupBox2.Controls.Add(this.age);
            this.groupBox2.Controls.Add(this.gender);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Location = new System.Drawing.Point(221, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(206, 157);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "提取信息";
            // 
            // areacode
            // 
            this.areacode.AutoSize = true;
            this.areacode.Location = new System.Drawing.Point(81, 125);
            this.areacode.Name = "areacode";
            this.areacode.Size = new System.Drawing.Size(48, 16);
            this.areacode.TabIndex = 5;
            this.areacode.Text = "区号";
            this.areacode.UseVisualStyleBackColor = true;
            this.areacode.CheckedChanged += new System.EventHandler(this.areacode_CheckedChanged);
            // 
            // postcode
            // 
            this.postcode.AutoSize = true;
            this.postcode.Location = new System.Drawing.Point(6, 125);
            this.postcode.Name = "postcode";
            this.postcode.Size = new System.Drawing.Size(48, 16);
            this.postcode.TabIndex = 4;
            this.postcode.Text = "邮编";
            this.postcode.UseVisualStyleBackColor = true;
            this.postcode.CheckedChanged += new System.EventHandler(this.postcode_CheckedChanged);
            // 
            // birthday
            // 
            this.birthday.AutoSize = true;
            this.birthday.Location = new System.Drawing.Point(147, 92);
            this.birthday.Name = "birthday";
            this.birthday.Size = new System.Drawing.Size(48, 16);
            this.birthday.TabIndex = 3;
            this.birthday.Text = "生日";
            this.birthday.UseVisualStyleBackColor = true;
            this.birthday.CheckedChanged += new System.EventHandler(this.birthday_CheckedChanged);
            // 
            // age
            // 
            this.age.AutoSize = true;
            this.age.Location = new System.Drawing.Point(81, 92);
            this.age.Name = "age";
            this.age.Size = new System.Drawing.Size(48, 16);
            this.age.TabIndex = 2;
            this.age.Text = "年龄";
            this.age.UseVisualStyleBackColor = true;
            this.age.CheckedChanged += new System.EventHandler(this.age_CheckedChanged);
            // 
            // gender
            // 
            this.gender.AutoSize = true;
            this.gender.Location = new System.Drawing.Point(6, 92);
            this.gender.Name = "gender";
            this.gender.Size = new System.Drawing.Size(48, 16);
            this.gender.TabIndex = 1;
            this.gender.Text = "性别";
            this.gender.UseVisualStyleBackColor = true;
            this.gender.CheckedChanged += new System.EventHandler(this.gender_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.district);
            this.groupBox3.Controls.Add(this.city);
            this.groupBox3.Controls.Add(this.province);
            this.groupBox3.Location = new System.Drawing.Point(6, 24);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(194, 47);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "地址";
            // 
            // district
            // 
            this.district.AutoSize = true;
            this.district.Location = new System.Drawing.Point(141, 19);
            this.district.Name = "district";
            this.district.Size = new System.Drawing.Size(47, 16);
            this.district.TabIndex = 2;
            this.district.TabStop = true;
            this.district.Text = "区县";
            this.district.UseVisualStyleBackColor = true;
            this.district.CheckedChanged += new System.EventHandler(this.district_CheckedChanged);
            // 
            // city
            // 
            this.city.AutoSize = true;
            this.city.Location = new System.Drawing.Point(75, 19);
            this.city.Name = "city";
            this.city.Size = new System.Drawing.Size(35, 16);
            this.city.TabIndex = 1;
            this.city.TabStop = true;
            this.city.Text = "市";
            this.city.UseVisualStyleBackColor = true;
            this.city.CheckedChanged += new System.EventHandler(this.city_CheckedChanged);
            // 
            // province
            // 
            this.province.AutoSize = true;
            this.province.Location = new System.Drawing.Point(7, 19);
            this.province.Name = "province";
            this.province.Size = new System.Drawing.Size(35, 16);
            this.province.TabIndex = 0;
            this.province.TabStop = true;
            this.province.Text = "省";
            this.province.UseVisualStyleBackColor = true;
            this.province.CheckedChanged += new System.EventHandler(this.province_CheckedChanged);
            // 
            // preview
            // 
            this.preview.AutoSize = true;
            this.preview.Location = new System.Drawing.Point(17, 24);
            this.preview.Name = "preview";
            this.preview.Size = new System.Drawing.Size(143, 24);
            this.preview.TabIndex = 4;
            this.preview.Text = "320115197607217617  —>\r\n男";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.preview);
            this.groupBox4.Location = new System.Drawing.Point(7, 68);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(206, 73);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "预览";
            // 
            // GetInfoNow
            // 
            this.GetInfoNow.Location = new System.Drawing.Point(7, 146);
            this.GetInfoNow.Name = "GetInfoNow";
            this.GetInfoNow.Size = new System.Drawing.Size(80, 23);
            this.GetInfoNow.TabIndex = 6;
            this.GetInfoNow.Text = "确 定";
            this.GetInfoNow.UseVisualStyleBackColor = true;
            this.GetInfoNow.Click += new System.EventHandler(this.GetInfoNow_Click);
            // 
            // InnIdentInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(436, 174);
            this.Controls.Add(this.GetInfoNow);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InnIdentInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "提取身份证信息";
            this.Load += new System.EventHandler(this.InnIdentInfo_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
