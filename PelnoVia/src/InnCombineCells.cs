/*
 * Dialog in an Excel add-in where the user picks a cell range, a separator and whether to skip
 * blanks before combining cells. On load it fills the separator list and shows the current
 * selection as "[sheet]address" in SlctAdd, after passing it through InnPblc.SlctedRange. The
 * "..." button replaces that range through a prompt, by the same steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
#region InnCombineCells

namespace PelnoVia
{
    public partial class InnCombineCells : Form
    {
        private Excel.Application app;


        public InnCombineCells()
        {
            // Set before InitializeComponent so the Load handler can read the active sheet and
            // selection.
            app = Globals.ThisAddIn.Application;
            InitializeComponent();
        }

       
       

        private void InnCombineCells_Load(object sender, EventArgs e)
        {
            #region 单元格分隔符
            // The first entry is empty, so cells can be joined with no separator.
            object[] combineArray = {"", ",", "|", "/", "-", "_", "&" };
            CellSplitors.Items.AddRange(combineArray);
            #endregion

            // Address[0, 0] gives a relative address without $ signs, e.g. "[Sheet1]A1:B5".
            Excel.Range rng = InnPblc.SlctedRange("[" + app.ActiveSheet.Name + "]" + app.Selection.Address[0, 0]);
            // On null the text box stays empty and the Excel selection is left unchanged.
            if (rng == null)
            {
                return;
            }
            SlctAdd.Text = "[" + rng.Parent.Name+"]"+rng.Address[0, 0];

            // Selects the resolved range so the sheet matches the text box.
            rng.Select();

            
           
        }

        private void slctRng_Click(object sender, EventArgs e)
        {
            var rng = InnPblc.GetCmptRange("请选择待合并的单元格区域", "选择区域",null, true);
            if (rng == null)
            {
                return;
            }

            Excel.Range rng2 = InnPblc.SlctedRange("[" + rng.Parent.Name + "]" + rng.Address[0, 0]);
            if (rng2 == null)
            {
                return;
            }
            SlctAdd.Text = "[" + rng2.Parent.Name + "]" + rng2.Address[0, 0];

            rng2.Select();
        }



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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnCombineCells));
            this.skipBlanks = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CellSplitors = new System.Windows.Forms.ComboBox();
            this.Combine = new System.Windows.Forms.Button();
            this.CombineRegion = new System.Windows.Forms.GroupBox();
            this.slctRng = new System.Windows.Forms.Button();
            this.SlctAdd = new System.Windows.Forms.TextBox();
            this.CombineRegion.SuspendLayout();
            this.SuspendLayout();
            // 
            // skipBlanks
            // 
            this.skipBlanks.AutoSize = true;
            this.skipBlanks.Location = new System.Drawing.Point(12, 94);
            this.skipBlanks.Name = "skipBlanks";
            this.skipBlanks.Size = new System.Drawing.Size(72, 16);
            this.skipBlanks.TabIndex = 0;
            this.skipBlanks.Text = "跳过空格";
            this.skipBlanks.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "单元格分隔符：";
            // 
            // CellSplitors
            // 
            this.CellSplitors.FormattingEnabled = true;
            this.CellSplitors.Location = new System.Drawing.Point(99, 58);
            this.CellSplitors.Name = "CellSplitors";
            this.CellSplitors.Size = new System.Drawing.Size(93, 20);
            this.CellSplitors.TabIndex = 2;
            // 
            // Combine
            // 
            this.Combine.Location = new System.Drawing.Point(142, 90);
            this.Combine.Name = "Combine";
            this.Combine.Size = new System.Drawing.Size(50, 23);
            this.Combine.TabIndex = 3;
            this.Combine.Text = "合并";
            this.Combine.UseVisualStyleBackColor = true;
            this.Combine.Click += new System.EventHandler(this.Combine_Click);
            // 
            // CombineRegion
            // 
            this.CombineRegion.Controls.Add(this.slctRng);
            this.CombineRegion.Controls.Add(this.SlctAdd);
            this.CombineRegion.Location = new System.Drawing.Point(12, 5);
            this.CombineRegion.Name = "CombineRegion";
            this.CombineRegion.Size = new System.Drawing.Size(179, 42);
            this.CombineRegion.TabIndex = 4;
            this.CombineRegion.TabStop = false;
            this.CombineRegion.Text = "合并区域";
            // 
            // slctRng
            // 
            this.slctRng.Location = new System.Drawing.Point(148, 16);
            this.slctRng.Name = "slctRng";
            this.slctRng.Size = new System.Drawing.Size(25, 19);
            this.slctRng.TabIndex = 10;
            this.slctRng.Text = "...";
            this.slctRng.UseVisualStyleBackColor = true;
            this.slctRng.Click += new System.EventHandler(this.slctRng_Click);
            // 
            // SlctAdd
            // 
            this.SlctAdd.Location = new System.Drawing.Point(4, 15);
            this.SlctAdd.Name = "SlctAdd";
            this.SlctAdd.Size = new System.Drawing.Size(170, 21);
            this.SlctAdd.TabIndex = 9;
            // 
            // InnCombineCells
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(205, 119);
            this.Controls.Add(this.CombineRegion);
            this.Controls.Add(this.Combine);
            this.Controls.Add(this.CellSplitors);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.skipBlanks);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InnCombineCells";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "合并单元格";
            this.Load += new System.EventHandler(this.InnCombineCells_Load);
            this.CombineRegion.ResumeLayout(false);
            this.CombineRegion.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private CheckBox skipBlanks;
        private Label label1;
        private ComboBox CellSplitors;
        private Button Combine;
        private GroupBox CombineRegion;
        private Button slctRng;
        private TextBox SlctAdd;

     



    }
}
#endregion
