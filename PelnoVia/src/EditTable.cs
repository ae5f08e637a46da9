using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PelnoVia
{
    /// <summary>
    /// 编辑表：editType 为 "FirstPage"（查看第一页）或 "JsonEdit"（Json编辑）。
    /// 文件夹模式下把 CSV/TXT 文件按页（每页 PageLines 行，第1页含字段名行）读入 sbdic，逐页以文本
    /// （JsonEdit 时为 Json）编辑，保存时写回文件，并可拆分文件（FileSplit 取用 sbdic、flds）。
    /// 数据库中编辑表的第一页（前 PageLines 行）：FirstPage 在表格中编辑，JsonEdit 以 Json 编辑；
    /// 保存时按原值定位记录执行 UPDATE / DELETE / INSERT（值作为参数传入）。
    /// </summary>
    public partial class EditTable : Form
    {
        public string TBName;
        public string editType;
        /// <summary>文件的各页文本，页号从1开始，每行以回车换行结束</summary>
        public Dictionary<int, StringBuilder> sbdic;
        /// <summary>文件的字段名行（不含换行）</summary>
        public string flds;
        /// <summary>有未保存的修改时为 true，关闭时提示保存；FileSplit 用完 sbdic 后置为 false 再关闭</summary>
        public bool IsSaved;

        const int PageLines = 1000;
        Pblc pb = new Pblc();
        int curPage = 1;
        bool loading = false;
        DataTable origPage;//数据库：第一页的原值

        int wid = 0, hgt = 0;
        bool kj = false;//控件跟随窗体调整大小

        public EditTable()
        {
            InitializeComponent();
        }

        private bool IsJson
        {
            get { return "JsonEdit".Equals(editType); }
        }

        private bool IsFolder
        {
            get { return PblcVar.ComputeType.Equals("FolderPath"); }
        }

        private void EditTable_Load(object sender, EventArgs e)
        {
            wid = this.Width; hgt = this.Height;
            kj = true;
            TBName = TBName.Trim();
            this.Text = (IsJson ? "Json编辑-" : "编辑表-") + TBName;
            try
            {
                if (IsFolder)
                {
                    LoadPages();
                    EditGrid.Visible = false;
                    ShowPage(1);
                }
                else
                {
                    LoadFirstPage();
                    PrePage.Enabled = false;
                    NextPage.Enabled = false;
                    SplitFile.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "读取出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            IsSaved = false;
            int x = System.Windows.Forms.SystemInformation.WorkingArea.Width / 2;
            int y = System.Windows.Forms.SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;
        }

        #region 文件夹：分页
        private void LoadPages()
        {
            sbdic = new Dictionary<int, StringBuilder>();
            flds = "";
            using (StreamReader sr = new StreamReader(PblcVar.Folder + TBName, pb.CsvEncoding(), true))
            {
                string line;
                int n = 0;
                StringBuilder sb = new StringBuilder();
                while ((line = sr.ReadLine()) != null)
                {
                    if (n == 0 && sbdic.Count == 0)
                    {
                        flds = line;
                    }
                    sb.Append(line).Append("\r\n");
                    n++;
                    if (n == PageLines)
                    {
                        sbdic[sbdic.Count + 1] = sb;
                        sb = new StringBuilder();
                        n = 0;
                    }
                }
                if (sb.Length > 0 || sbdic.Count == 0)
                {
                    sbdic[sbdic.Count + 1] = sb;
                }
            }
        }

        private string Delim
        {
            get
            {
                if (TBName.ToUpper().EndsWith(".CSV") || PblcVar.delimiter == null || PblcVar.delimiter.Length == 0) return ",";
                return PblcVar.delimiter[0].ToString();
            }
        }

        private void ShowPage(int page)
        {
            curPage = page;
            loading = true;
            EditBox.Text = IsJson ? PageToJson(page) : sbdic[page].ToString();
            loading = false;
            PageInfo.Text = "第" + page + "页/共" + sbdic.Count + "页";
            PrePage.Enabled = page > 1;
            NextPage.Enabled = page < sbdic.Count;
        }

        // 编辑框的内容存回当前页
        private void StorePage()
        {
            if (sbdic == null || !sbdic.ContainsKey(curPage)) return;
            if (IsJson)
            {
                sbdic[curPage] = new StringBuilder(JsonToPage(EditBox.Text, curPage == 1));
            }
            else
            {
                string text = EditBox.Text.Replace("\r\n", "\n").Replace("\n", "\r\n");
                if (text.Length > 0 && !text.EndsWith("\r\n"))
                {
                    text += "\r\n";
                }
                sbdic[curPage] = new StringBuilder(text);
            }
            if (curPage == 1)
            {
                string p1 = sbdic[1].ToString();
                int k = p1.IndexOf("\r\n");
                flds = k >= 0 ? p1.Substring(0, k) : p1;
            }
        }

        // 一页文本转为 Json 数组：每行一个对象，属性为字段名
        private string PageToJson(int page)
        {
            char[] splt = Delim.ToCharArray();
            string[] head = ReadData.StrtoAry(flds, splt);
            string[] lines = sbdic[page].ToString().Split(new string[] { "\r\n" }, StringSplitOptions.None);
            JArray arr = new JArray();
            for (int i = page == 1 ? 1 : 0; i < lines.Length; i++)
            {
                if (lines[i].Length == 0) continue;
                string[] vals = ReadData.StrtoAry(lines[i], splt);
                JObject obj = new JObject();
                for (int j = 0; j < head.Length; j++)
                {
                    obj[head[j]] = j < vals.Length ? vals[j] : "";
                }
                arr.Add(obj);
            }
            return arr.ToString(Formatting.Indented);
        }

        // Json 数组转回一页文本（第1页含字段名行）
        private string JsonToPage(string json, bool withHead)
        {
            char[] splt = Delim.ToCharArray();
            DataTable dt = new DataTable();
            foreach (string h in ReadData.StrtoAry(flds, splt))
            {
                dt.Columns.Add(h, typeof(string));
            }
            foreach (JToken tok in JArray.Parse(json))
            {
                JObject obj = (JObject)tok;
                DataRow row = dt.NewRow();
                foreach (DataColumn c in dt.Columns)
                {
                    JToken v = obj[c.ColumnName];
                    row[c] = v == null || v.Type == JTokenType.Null ? "" : (v.Type == JTokenType.String ? (string)v : v.ToString(Formatting.None));
                }
                dt.Rows.Add(row);
            }
            StringBuilder sb = DataTrans.DataTableToCsv(dt, Delim);
            string text = sb.ToString();
            if (!withHead)
            {
                text = text.Substring(text.IndexOf("\r\n") + 2);
            }
            return text;
        }

        private void PrePage_Click(object sender, EventArgs e)
        {
            if (!ChangePage(curPage - 1)) return;
        }

        private void NextPage_Click(object sender, EventArgs e)
        {
            if (!ChangePage(curPage + 1)) return;
        }

        private bool ChangePage(int page)
        {
            if (sbdic == null || !sbdic.ContainsKey(page)) return false;
            try
            {
                StorePage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "格式错误", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            ShowPage(page);
            return true;
        }

        private void SplitFile_Click(object sender, EventArgs e)
        {
            try
            {
                StorePage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "格式错误", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Form open = Application.OpenForms["FileSplit"];
            if (open != null)
            {
                open.Close();
            }
            new FileSplit().Show();
        }
        #endregion

        #region 数据库：第一页
        private void LoadFirstPage()
        {
            if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                pb.Strsql = "SELECT TOP " + PageLines + " * FROM " + PblcDBOPT.QuoteName(TBName);
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                pb.Strsql = "SELECT * FROM " + PblcDBOPT.QuoteName(TBName) + " WHERE ROWNUM <= " + PageLines;
            }
            else
            {
                pb.Strsql = "SELECT * FROM " + PblcDBOPT.QuoteName(TBName) + " LIMIT " + PageLines;
            }
            origPage = pb.GetData(pb.Strsql, "", "");
            PageInfo.Text = "第1页（前" + PageLines + "行）";
            loading = true;
            if (IsJson)
            {
                EditGrid.Visible = false;
                EditBox.Visible = true;
                EditBox.Text = JsonConvert.SerializeObject(origPage, Formatting.Indented);
            }
            else
            {
                EditBox.Visible = false;
                EditGrid.Visible = true;
                EditGrid.DataSource = origPage.Copy();
            }
            loading = false;
        }

        // 编辑后的第一页：与原值逐行比较，返回 (原行, 新值) 对；原行为 null 为新增，新值为 null 为删除
        private List<KeyValuePair<object[], object[]>> PageChanges()
        {
            List<KeyValuePair<object[], object[]>> ops = new List<KeyValuePair<object[], object[]>>();
            if (IsJson)
            {
                DataTable dt = origPage.Clone();
                foreach (JToken tok in JArray.Parse(EditBox.Text))
                {
                    JObject obj = (JObject)tok;
                    DataRow row = dt.NewRow();
                    foreach (DataColumn c in dt.Columns)
                    {
                        JToken v = obj[c.ColumnName];
                        row[c] = v == null || v.Type == JTokenType.Null ? DBNull.Value : v.ToObject(c.DataType);
                    }
                    dt.Rows.Add(row);
                }
                int n = Math.Max(dt.Rows.Count, origPage.Rows.Count);
                for (int i = 0; i < n; i++)
                {
                    object[] o = i < origPage.Rows.Count ? origPage.Rows[i].ItemArray : null;
                    object[] v = i < dt.Rows.Count ? dt.Rows[i].ItemArray : null;
                    if (o != null && v != null && SameValues(o, v)) continue;
                    ops.Add(new KeyValuePair<object[], object[]>(o, v));
                }
            }
            else
            {
                EditGrid.EndEdit();
                DataTable dt = (DataTable)EditGrid.DataSource;
                BindingContext[dt].EndCurrentEdit();
                foreach (DataRow row in dt.Rows)
                {
                    if (row.RowState == DataRowState.Added)
                    {
                        ops.Add(new KeyValuePair<object[], object[]>(null, row.ItemArray));
                    }
                    else if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Modified)
                    {
                        object[] o = new object[dt.Columns.Count];
                        for (int j = 0; j < o.Length; j++)
                        {
                            o[j] = row[j, DataRowVersion.Original];
                        }
                        object[] v = row.RowState == DataRowState.Deleted ? null : row.ItemArray;
                        if (v != null && SameValues(o, v)) continue;
                        ops.Add(new KeyValuePair<object[], object[]>(o, v));
                    }
                }
            }
            return ops;
        }

        private static bool SameValues(object[] a, object[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (!Equals(a[i], b[i]) && !Convert.ToString(a[i], CultureInfo.InvariantCulture).Equals(Convert.ToString(b[i], CultureInfo.InvariantCulture)))
                {
                    return false;
                }
            }
            return true;
        }

        // 按原值定位一条记录的条件（空值为 IS NULL；浮点字段不参与比较）
        private string MatchWhere(object[] o, List<object> nv)
        {
            string where = "";
            for (int j = 0; j < o.Length; j++)
            {
                Type t = origPage.Columns[j].DataType;
                if (t == typeof(float) || t == typeof(double) || t == typeof(byte[])) continue;
                string f = PblcDBOPT.QuoteName(origPage.Columns[j].ColumnName);
                if (where.Length > 0) where += " AND ";
                if (o[j] == null || o[j] is DBNull)
                {
                    where += f + " IS NULL";
                }
                else
                {
                    where += f + " = " + AddParam(nv, o[j]);
                }
            }
            return where.Length == 0 ? "1 = 1" : where;
        }

        private static string AddParam(List<object> nv, object value)
        {
            string mark = PblcDBOPT.ParamMark("p" + (nv.Count / 2));
            nv.Add(mark.TrimStart(':'));
            nv.Add(value);
            return mark;
        }

        private int[] SavePage()
        {
            int[] counts = new int[3];//更新、删除、插入
            string tb = PblcDBOPT.QuoteName(TBName);
            string type = PblcVar.ComputeType;
            foreach (KeyValuePair<object[], object[]> op in PageChanges())
            {
                List<object> nv = new List<object>();
                if (op.Key == null)
                {
                    string cols = "", vals = "";
                    for (int j = 0; j < op.Value.Length; j++)
                    {
                        if (op.Value[j] == null || op.Value[j] is DBNull) continue;
                        cols += (cols.Length > 0 ? ", " : "") + PblcDBOPT.QuoteName(origPage.Columns[j].ColumnName);
                        vals += (vals.Length > 0 ? ", " : "") + AddParam(nv, op.Value[j]);
                    }
                    if (cols.Length == 0) continue;
                    PblcDBOPT.ExecParams("INSERT INTO " + tb + " (" + cols + ") VALUES (" + vals + ")", nv.ToArray());
                    counts[2]++;
                }
                else if (op.Value == null)
                {
                    string where = MatchWhere(op.Key, nv);
                    if (type.Equals("SqlServer"))
                        PblcDBOPT.ExecParams("DELETE TOP (1) FROM " + tb + " WHERE " + where, nv.ToArray());
                    else if (type.Equals("Oracle"))
                        PblcDBOPT.ExecParams("DELETE FROM " + tb + " WHERE " + where + " AND ROWNUM = 1", nv.ToArray());
                    else
                        PblcDBOPT.ExecParams("DELETE FROM " + tb + " WHERE " + where + " LIMIT 1", nv.ToArray());
                    counts[1]++;
                }
                else
                {
                    string set = "";
                    for (int j = 0; j < op.Value.Length; j++)
                    {
                        if (Equals(op.Key[j], op.Value[j])) continue;
                        set += (set.Length > 0 ? ", " : "") + PblcDBOPT.QuoteName(origPage.Columns[j].ColumnName) + " = " + AddParam(nv, op.Value[j]);
                    }
                    if (set.Length == 0) continue;
                    string where = MatchWhere(op.Key, nv);
                    if (type.Equals("SqlServer"))
                        PblcDBOPT.ExecParams("UPDATE TOP (1) " + tb + " SET " + set + " WHERE " + where, nv.ToArray());
                    else if (type.Equals("Oracle"))
                        PblcDBOPT.ExecParams("UPDATE " + tb + " SET " + set + " WHERE " + where + " AND ROWNUM = 1", nv.ToArray());
                    else
                        PblcDBOPT.ExecParams("UPDATE " + tb + " SET " + set + " WHERE " + where + " LIMIT 1", nv.ToArray());
                    counts[0]++;
                }
            }
            return counts;
        }
        #endregion

        #region 保存
        private void SaveTB_Click(object sender, EventArgs e)
        {
            SaveChanges();
        }

        private bool SaveChanges()
        {
            try
            {
                if (IsFolder)
                {
                    StorePage();
                    StringBuilder all = new StringBuilder();
                    for (int i = 1; i <= sbdic.Count; i++)
                    {
                        all.Append(sbdic[i]);
                    }
                    DataTrans.StringBilderToFile(all, PblcVar.Folder + TBName, pb.CsvEncoding());
                    IsSaved = false;
                    MessageBox.Show("已经保存了表" + TBName + "的修改！", "保存修改", MessageBoxButtons.OK);
                }
                else
                {
                    int[] counts = SavePage();
                    IsSaved = false;
                    LoadFirstPage();
                    MessageBox.Show("已经保存了表" + TBName + "的修改：更新" + counts[0] + "行，删除" + counts[1] + "行，插入" + counts[2] + "行", "保存修改", MessageBoxButtons.OK);
                }
                return true;
            }
            catch (JsonException ex)
            {
                MessageBox.Show(ex.Message, "格式错误", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "保存出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        private void EditBox_TextChanged(object sender, EventArgs e)
        {
            if (!loading)
            {
                IsSaved = true;
            }
        }

        private void EditGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!loading)
            {
                IsSaved = true;
            }
        }

        private void EditTable_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!IsSaved) return;
            DialogResult r = MessageBox.Show("是否保存对表" + TBName + "的修改？", "保存修改", MessageBoxButtons.YesNoCancel);
            if (r == DialogResult.Yes)
            {
                if (!SaveChanges())
                {
                    e.Cancel = true;
                }
            }
            else if (r == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }

        private void ExitMe_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 窗体跟随调整
        private void EditTable_Resize(object sender, EventArgs e)
        {
            if (kj)
            {
                //编辑区随窗体伸缩
                EditBox.Width = this.ClientSize.Width - 10;
                EditBox.Height = this.ClientSize.Height - 45;
                EditGrid.Width = EditBox.Width;
                EditGrid.Height = EditBox.Height;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private TextBox EditBox;
        private DataGridView EditGrid;
        private Button PrePage;
        private Button NextPage;
        private Label PageInfo;
        private Button SaveTB;
        private Button SplitFile;
        private Button ExitMe;

        private void InitializeComponent()
        {
            this.EditBox = new System.Windows.Forms.TextBox();
            this.EditGrid = new System.Windows.Forms.DataGridView();
            this.PrePage = new System.Windows.Forms.Button();
            this.NextPage = new System.Windows.Forms.Button();
            this.PageInfo = new System.Windows.Forms.Label();
            this.SaveTB = new System.Windows.Forms.Button();
            this.SplitFile = new System.Windows.Forms.Button();
            this.ExitMe = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.EditGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // PrePage
            // 
            this.PrePage.Location = new System.Drawing.Point(5, 5);
            this.PrePage.Name = "PrePage";
            this.PrePage.Size = new System.Drawing.Size(75, 23);
            this.PrePage.TabIndex = 1;
            this.PrePage.Text = "上一页";
            this.PrePage.UseVisualStyleBackColor = true;
            this.PrePage.Click += new System.EventHandler(this.PrePage_Click);
            // 
            // NextPage
            // 
            this.NextPage.Location = new System.Drawing.Point(85, 5);
            this.NextPage.Name = "NextPage";
            this.NextPage.Size = new System.Drawing.Size(75, 23);
            this.NextPage.TabIndex = 2;
            this.NextPage.Text = "下一页";
            this.NextPage.UseVisualStyleBackColor = true;
            this.NextPage.Click += new System.EventHandler(this.NextPage_Click);
            // 
            // PageInfo
            // 
            this.PageInfo.AutoSize = true;
            this.PageInfo.Location = new System.Drawing.Point(170, 10);
            this.PageInfo.Name = "PageInfo";
            this.PageInfo.Size = new System.Drawing.Size(0, 12);
            this.PageInfo.TabIndex = 3;
            // 
            // SaveTB
            // 
            this.SaveTB.Location = new System.Drawing.Point(465, 5);
            this.SaveTB.Name = "SaveTB";
            this.SaveTB.Size = new System.Drawing.Size(75, 23);
            this.SaveTB.TabIndex = 4;
            this.SaveTB.Text = "保 存";
            this.SaveTB.UseVisualStyleBackColor = true;
            this.SaveTB.Click += new System.EventHandler(this.SaveTB_Click);
            // 
            // SplitFile
            // 
            this.SplitFile.Location = new System.Drawing.Point(545, 5);
            this.SplitFile.Name = "SplitFile";
            this.SplitFile.Size = new System.Drawing.Size(75, 23);
            this.SplitFile.TabIndex = 5;
            this.SplitFile.Text = "拆分文件";
            this.SplitFile.UseVisualStyleBackColor = true;
            this.SplitFile.Click += new System.EventHandler(this.SplitFile_Click);
            // 
            // ExitMe
            // 
            this.ExitMe.Location = new System.Drawing.Point(625, 5);
            this.ExitMe.Name = "ExitMe";
            this.ExitMe.Size = new System.Drawing.Size(75, 23);
            this.ExitMe.TabIndex = 6;
            this.ExitMe.Text = "退 出";
            this.ExitMe.UseVisualStyleBackColor = true;
            this.ExitMe.Click += new System.EventHandler(this.ExitMe_Click);
            // 
            // EditBox
            // 
            this.EditBox.Location = new System.Drawing.Point(5, 35);
            this.EditBox.MaxLength = 0;
            this.EditBox.Multiline = true;
            this.EditBox.Name = "EditBox";
            this.EditBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.EditBox.Size = new System.Drawing.Size(695, 405);
            this.EditBox.TabIndex = 0;
            this.EditBox.WordWrap = false;
            this.EditBox.TextChanged += new System.EventHandler(this.EditBox_TextChanged);
            // 
            // EditGrid
            // 
            this.EditGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.EditGrid.Location = new System.Drawing.Point(5, 35);
            this.EditGrid.Name = "EditGrid";
            this.EditGrid.RowTemplate.Height = 23;
            this.EditGrid.Size = new System.Drawing.Size(695, 405);
            this.EditGrid.TabIndex = 7;
            this.EditGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.EditGrid_CellValueChanged);
            // 
            // EditTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(705, 445);
            this.Controls.Add(this.EditBox);
            this.Controls.Add(this.EditGrid);
            this.Controls.Add(this.PrePage);
            this.Controls.Add(this.NextPage);
            this.Controls.Add(this.PageInfo);
            this.Controls.Add(this.SaveTB);
            this.Controls.Add(this.SplitFile);
            this.Controls.Add(this.ExitMe);
            this.Name = "EditTable";
            this.Text = "编辑表";
            this.Load += new System.EventHandler(this.EditTable_Load);
            this.Resize += new System.EventHandler(this.EditTable_Resize);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditTable_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.EditGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
