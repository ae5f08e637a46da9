/*
 * A WinForms dialog that adds one column to a database table, taking the table name from column A
 * of the active Excel row and the column definition from its own controls. On load it fills the
 * type list to match PblcVar.ComputeType and centres itself; clicking the button validates the
 * name, then hands off to the MySQL, SQL Server or Oracle builder, each of which writes an ALTER
 * TABLE statement into the shared pb.Strsql and runs it through pb. The auto-increment checkbox
 * switches every builder to a fixed integer column, and Oracle builds that with a sequence and a
 * trigger. The dialog closes only after its statement runs without an exception.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Excel=Microsoft.Office.Interop.Excel;
using MySql.Data.MySqlClient;
using ADODB;
using System.Data.Odbc;

namespace PelnoVia
{
    public class AddFieldsN : Form
    {
        /// <summary>
        /// Form width captured at load; Resize keeps the width between this and 1.3 times it.
        /// </summary>
        private int wid;
        /// <summary>
        /// Form height captured at load, used by Resize in the same way as wid.
        /// </summary>
        private int hgt;
        /// <summary>
        /// Stays false until Load has recorded wid and hgt, so Resize events fired before then are
        /// ignored rather than clamped against zero.
        /// </summary>
        private bool kj;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox FieldName;
        private System.Windows.Forms.ComboBox DataTypet;
        private System.Windows.Forms.ComboBox isNullabled;
        private System.Windows.Forms.CheckBox AutoIncrese;

        /// <summary>
        /// Read fresh on every access, so each use follows whatever cell is active at that moment.
        /// </summary>
        private string TBName
        {
            get
            {
                // activeSheet holds the active cell, not a sheet; only its Row is used, to pick
                // column 1 of that row.
                Microsoft.Office.Interop.Excel.Range activeSheet = Globals.ThisAddIn.Application.ActiveCell;
                Microsoft.Office.Interop.Excel.Worksheet gydb = Globals.ThisAddIn.Application.ActiveSheet;
                return PblcDBOPT.GetString(gydb.Cells[activeSheet.Row, 1]);
            }
        }
        /// <summary>
        /// One Pblc shared by every builder; pb.Strsql and pb.rs carry the current statement and
        /// lookup result from one call to the next.
        /// </summary>
        private Pblc pb = new Pblc();
        public AddFieldsN()
        {
            InitializeComponent();
        }

        private void AddFieldsN_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            // Set only after the baseline size is recorded, so later Resize events can clamp
            // against it.
            kj = true;
            String[] DataTypes = null;
            // Type lists are exact-match on the ComputeType string; for any other value DataTypes
            // stays null and the combo gets no items.
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                DataTypes = new String[] { "int", "varchar(10)", "varchar(30)", "varchar(50)", "varchar(100)", "varchar(300)", "varchar(600)",
            "bigint", "float", "double", "tinyint(1)", "date", "decimal"};
            }
            else
            {
                if (PblcVar.ComputeType.Equals("SqlServer"))
                {
                    DataTypes = new String[] { "int", "varchar(10)", "varchar(30)", "varchar(50)", "varchar(100)", "varchar(300)", "varchar(600)",
             "bigint", "real", "float", "tinyint(1)", "date", "decimal" };
                }
                else
                {
                    if (PblcVar.ComputeType.Equals("Oracle"))
                    {
                        DataTypes = new String[] { "TRUE","FALSE","NUMBER","VARCHAR2(10)", "VARCHAR2(30)", "VARCHAR2(50)",
                            "VARCHAR2(100)", "VARCHAR2(300)", "VARCHAR2(600)", "DATE"};
                    }
                }
            }
            DataTypet.DataSource = DataTypes;
            // Clears the selection the binding just made, so no type is preselected.
            DataTypet.Text = "";
            String[] isNullables = { "True", "False" };
            isNullabled.DataSource = isNullables;
            isNullabled.Text = "True";
            var scree = System.Windows.Forms.SystemInformation.WorkingArea;
            var width = scree.Width / 2;
            var hight = System.Windows.Forms.SystemInformation.WorkingArea.Height / 2;
            // Centres on the working area, e.g. 1920x1040 with a 242x183 form gives Left
            // 960-121=839 and Top 520-91=429.
            this.Top = hight - this.Height / 2;
            this.Left = width - this.Width / 2;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Checks run in order, empty name, then pb.IsRegularWords, then whether pb.IsColumnin
            // finds the column in the table; the first failure shows a message and nothing is sent
            // to the database.
            string FieldNames = FieldName.Text.Trim();
            if (FieldNames.Length == 0)
            {
                MessageBox.Show("请填写字段名！", "字段提示", System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            if (!pb.IsRegularWords(FieldNames))
            {
                MessageBox.Show("字段名只能为数字、字母或下划线！", "字段提示", System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            if (pb.IsColumnin(TBName, FieldNames))
            {
                MessageBox.Show("该字段在表中已存在", "字段已存在", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            // When ComputeType matches none of the three strings, the click does nothing after
            // validation.
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                AddFields_Mysql();
            }
            else
            {
                if (PblcVar.ComputeType.Equals("SqlServer"))
                {
                    AddFields_SqlServer();
                }
                else
                {
                    if (PblcVar.ComputeType.Equals("Oracle"))
                    {
                        AddFields_Oracle();
                    }
                }

            }
        }
        /// <summary>
        ///  添加字段 Mysql
        /// </summary>
        private void AddFields_Mysql()
        {
            // The builder trims the field text again rather than taking it from button1_Click.
            string FieldNames = FieldName.Text.Trim();
            if (AutoIncrese.Checked)
            {
                // The auto-increment form ignores the type and nullability combos and also makes
                // the column the primary key.
                pb.Strsql = "ALTER TABLE " + TBName + " ADD " + FieldNames + " INT AUTO_INCREMENT PRIMARY KEY";
            }
            else
            {
                string DataTypes = DataTypet.Text.Trim();
                string isNulls;
                // Convert.ToBoolean accepts only True or False text, case-insensitively; other
                // text typed into the combo throws here, before the try below.
                if (Convert.ToBoolean(isNullabled.Text) == true)
                {
                    isNulls = "NULL";
                }
                else
                {
                    isNulls = "NOT NULL";
                }
                pb.Strsql = "ALTER TABLE " + TBName + " ADD " + FieldNames + " " + DataTypes + " " + isNulls;
            }
            try
            {
                pb.UpdateMysql(pb.Strsql, "");
                // The dialog closes before the confirmation shows; if the statement throws, the
                // form stays open and only the exception message appears.
                Close();
                DialogResult result = MessageBox.Show("已经添加了字段 '" + FieldNames + "'", "添加字段提示", System.Windows.Forms.MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }            
        }
        
        /// <summary>
        ///  添加字段 Oracle
        /// </summary>
        private void AddFields_Oracle()
        {
            string FieldNames = FieldName.Text.Trim();
            if (AutoIncrese.Checked)
            {
                // Names derive from the table, e.g. table ORDERS gets sequence ORDERS_SEQUENCE and
                // trigger ORDERS_rai, so one table has one auto-number sequence.
                pb.Strsql = "SELECT * FROM USER_SEQUENCES WHERE SEQUENCE_NAME='" + TBName + "_SEQUENCE'";
                System.Data.DataTable dt = pb.GetData(pb.Strsql, "", "");
                pb.rs = DataTableQuery.DataTableToRecordset(dt);
                // A non-EOF recordset means the lookup found a row, so the existing sequence is
                // dropped before it is recreated, restarting numbering at 1.
                if (pb.rs.EOF == false)
                {
                    pb.CloseOdbc();
                    pb.Strsql = "DROP SEQUENCE " + TBName + "_SEQUENCE";
                    try
                    {
                        pb.UpdateOracle(pb.Strsql, "");
                    }
                    catch (Exception exp)
                    {
                        pb.CloseOdbc();
                        MessageBox.Show(exp.Message);
                        return;
                    }
                }
                // CloseOdbc runs on every path before the next statement, whether or not a
                // sequence was found.
                pb.CloseOdbc();
                try
                {
                    pb.Strsql = "CREATE SEQUENCE " + TBName + "_SEQUENCE INCREMENT BY 1 START" +
                       " WITH 1 NOMAXVALUE NOCYCLE CACHE 20";
                    pb.UpdateOracle(pb.Strsql, "");
                }
                catch (Exception exp)
                {
                    string err = exp.Message;
                    // Appends a hint to shorten the table name, since the sequence name is the
                    // table name plus _SEQUENCE.
                    string add = "\r\n可尝试把表名改短一些";
                    MessageBox.Show(err + add);
                    return;
                }
                try
                {
                    // The new column is added as a nullable NUMBER so that existing rows stay
                    // valid; values come from the trigger only on later inserts.
                    pb.Strsql = "ALTER TABLE " + TBName + " ADD (" + FieldNames + " NUMBER NULL)";
                    pb.UpdateOracle(pb.Strsql, "");
                    pb.Strsql = "SELECT * FROM user_triggers WHERE TRIGGER_NAME='" + TBName + "_rai'";
                    dt = pb.GetData(pb.Strsql, "", "");
                    pb.rs = DataTableQuery.DataTableToRecordset(dt);
                    // An existing trigger of that name is dropped here, even though the CREATE OR
                    // REPLACE below would also replace it.
                    if (pb.rs.EOF == false)
                    {
                        pb.CloseOdbc();
                        pb.Strsql = "DROP TRIGGER " + TBName + "_rai";
                        pb.UpdateOracle(pb.Strsql, "");
                    }
                    else
                    {
                        pb.CloseOdbc();
                    }
                }
                catch (Exception exp)
                {
                    pb.CloseOdbc();
                    MessageBox.Show(exp.Message);
                    return;
                }
                // Only built here; it runs in the shared try below, so a failure leaves the column
                // and sequence in place but no trigger, and the form stays open.
                pb.Strsql = "CREATE OR REPLACE TRIGGER " + TBName + "_rai " +
                     "\r\nBEFORE INSERT ON " + TBName + " FOR EACH ROW " +
                     "\r\nBEGIN \r\nSELECT " + TBName + "_SEQUENCE.NEXTVAL INTO :new." + FieldNames +
                        " FROM DUAL;END;";
            }
            else
            {
                string DataTypes = DataTypet.Text.Trim();
                string isNulls;
                if (Convert.ToBoolean(isNullabled.Text) == true)
                {
                    isNulls = "NULL";
                }
                else
                {
                    isNulls = "NOT NULL";
                }
                // Oracle takes the column definition in parentheses, unlike the MySQL and SQL
                // Server forms.
                pb.Strsql = "ALTER TABLE " + TBName + " ADD (" + FieldNames + " " + DataTypes + " " + isNulls + ")";
            }
            try
            {
                pb.UpdateOracle(pb.Strsql,"");
                Close();
                MessageBox.Show("已经添加了字段 '" + FieldNames + "'", "添加字段提示", System.Windows.Forms.MessageBoxButtons.OK);
            }
            catch(Exception exp)
            {
                string err=exp.Message;
                MessageBox.Show(err);
                return;
            }
            
        }
        // 添加 SqlServer
        private void AddFields_SqlServer()
        {
            string FieldNames = FieldName.Text.Trim();
            if (AutoIncrese.Checked)
            {
                // SQL Server allows one identity column per table, so an existing one named by
                // pb.GetSqlIdent stops the add with a message naming it.
                string ident = pb.GetSqlIdent(TBName, "");
                if (ident.Length > 0)
                {
                    MessageBox.Show("表 " + TBName + " 中已存在唯一标识字段 " + ident + "!", "字段存在",
                         System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
                // Seed 1, increment 1; unlike the MySQL branch, no primary key is declared.
                pb.Strsql = "ALTER TABLE " + TBName + " ADD " + FieldNames + " INT IDENTITY(1,1)";
            }
            else
            {
                string DataTypes = DataTypet.Text.Trim();
                string isNulls;
                if (Convert.ToBoolean(isNullabled.Text) == true)
                {
                    isNulls = "NULL";
                }
                else
                {
                    isNulls = "NOT NULL";
                }
                pb.Strsql = "ALTER TABLE " + TBName + " ADD " + FieldNames + " " + DataTypes + " " + isNulls;
            }
            try
            {
                pb.UpdateSql(pb.Strsql, "");
                Close();
                MessageBox.Show("已经添加了字段 '" + FieldNames + "'", "添加字段提示", System.Windows.Forms.MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                DialogResult dr1 = MessageBox.Show(ex.Message);
            }
        }
        // 自动增长字段的改变事件，
        private void AutoIncrese_CheckedChanged(object sender, EventArgs e)
        {
            // The auto-increment branches ignore the type and nullability combos, so they are
            // disabled while the box is checked.
            if (AutoIncrese.Checked)
            {
                DataTypet.Enabled = false;
                isNullabled.Enabled = false;
            }
            else
            {
                DataTypet.Enabled = true;
                isNullabled.Enabled = true;
            }
        }

        private void AddFieldsN_Resize(object sender, EventArgs e)
        {
            if (!kj)
            { return; }
            // Clamps to between the load size and 1.3 times it, e.g. hgt 183 caps height at
            // Convert.ToInt32(237.9)=238 and raises anything under 183 back to 183.
            if (this.Height > hgt * 1.3)
            {
                this.Height = Convert.ToInt32(hgt * 1.3);
            }
            if (this.Width > wid * 1.3)
            {
                this.Width = Convert.ToInt32(wid * 1.3);
            }
            if (this.Height < hgt)
            {
                this.Height = hgt;
            }
            if (this.Width < wid)
            {
                this.Width = wid;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when non-null and when disposing from code rather than
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; besides placing controls it wires the button click, the checkbox
        /// change, Load and Resize, and without those the dialog would neither fill its lists nor
        /// act.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.FieldName = new System.Windows.Forms.TextBox();
            this.DataTypet = new System.Windows.Forms.ComboBox();
            this.isNullabled = new System.Windows.Forms.ComboBox();
            this.AutoIncrese = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "字段名：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "数据类型：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "允许为空：";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(146, 116);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "确 定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FieldName
            // 
            this.FieldName.Location = new System.Drawing.Point(81, 6);
            this.FieldName.Name = "FieldName";
            this.FieldName.Size = new System.Drawing.Size(140, 21);
            this.FieldName.TabIndex = 4;
            // 
            // DataTypet
            // 
            this.DataTypet.FormattingEnabled = true;
            this.DataTypet.Location = new System.Drawing.Point(81, 47);
            this.DataTypet.Name = "DataTypet";
            this.DataTypet.Size = new System.Drawing.Size(140, 20);
            this.DataTypet.TabIndex = 5;
            // 
            // isNullabled
            // 
            this.isNullabled.FormattingEnabled = true;
            this.isNullabled.Location = new System.Drawing.Point(81, 85);
            this.isNullabled.Name = "isNullabled";
            this.isNullabled.Size = new System.Drawing.Size(140, 20);
            this.isNullabled.TabIndex = 6;
            // 
            // AutoIncrese
            // 
            this.AutoIncrese.AutoSize = true;
            this.AutoIncrese.Location = new System.Drawing.Point(14, 120);
            this.AutoIncrese.Name = "AutoIncrese";
            this.AutoIncrese.Size = new System.Drawing.Size(60, 16);
            this.AutoIncrese.TabIndex = 7;
            this.AutoIncrese.Text = "自增长";
            this.AutoIncrese.UseVisualStyleBackColor = true;
            this.AutoIncrese.CheckedChanged += new System.EventHandler(this.AutoIncrese_CheckedChanged);
            // 
            // AddFieldsN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(226, 144);
            this.Controls.Add(this.AutoIncrese);
            this.Controls.Add(this.isNullabled);
            this.Controls.Add(this.DataTypet);
            this.Controls.Add(this.FieldName);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddFieldsN";
            this.Text = "添加字段";
            this.Load += new System.EventHandler(this.AddFieldsN_Load);
            this.Resize += new System.EventHandler(this.AddFieldsN_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
