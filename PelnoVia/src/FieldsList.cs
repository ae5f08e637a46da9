/*
 * A small drop-down popup that maps one entry of the open LoadDataToDB form's AllFields list to
 * one of the names in list. The caller fills list and sets pos before showing it. On load, a name
 * that contains, or is contained in, the field at pos is preselected and the popup is placed at
 * the mouse. Picking an item writes it into AllFieldsDB at pos and closes the popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PelnoVia
{
    public class FieldsList : Form
    {
        /// <summary>
        /// True while Load sets the combo text, so that selection does not write back or close the
        /// form.
        /// </summary>
        private bool cancl = false;
        private System.ComponentModel.IContainer components;

        private ComboBox AllFlds;

        public List<string> list = new List<string>();
        LoadDataToDB loadData = new LoadDataToDB();

        /// <summary>
        /// Index into both AllFields and AllFieldsDB; it must be valid in both before the form
        /// loads.
        /// </summary>
        public int pos = -1;

        public FieldsList()
        {
            InitializeComponent();
        }

        private void FieldsList_Load(object sender, EventArgs e)
        {
            AllFlds.Items.AddRange(list.ToArray());

            // Uses the LoadDataToDB form that is already open, if any, so the write in the handler
            // reaches the visible form rather than the instance created by the field initializer.
            Form f = Application.OpenForms["LoadDataToDB"];
            if (f != null)
            {
                loadData = (LoadDataToDB)f;
            }

            string FldNm = loadData.AllFields.Items[pos].ToString();

            // Each match overwrites the previous one, so the last matching name in list is the one
            // preselected.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Contains(FldNm) || FldNm.Contains(list[i]))
                {
                    cancl = true;
                    AllFlds.Text = list[i];
                }
            }
            this.Top = Control.MousePosition.Y;
            this.Left = Control.MousePosition.X;
            cancl = false;
        }

        private void AllFlds_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cancl) return;

            loadData.AllFieldsDB.Items[pos] = AllFlds.Text;
            this.Close();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.AllFlds = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // AllFlds
            // 
            this.AllFlds.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AllFlds.FormattingEnabled = true;
            this.AllFlds.Location = new System.Drawing.Point(1, 0);
            this.AllFlds.Name = "AllFlds";
            this.AllFlds.Size = new System.Drawing.Size(132, 20);
            this.AllFlds.TabIndex = 0;
            this.AllFlds.SelectedIndexChanged += new System.EventHandler(this.AllFlds_SelectedIndexChanged);
            // 
            // FieldsList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(134, 22);
            this.Controls.Add(this.AllFlds);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldsList";
            this.Text = "对应库表字段";
            this.Load += new System.EventHandler(this.FieldsList_Load);
            this.ResumeLayout(false);

        }
    }
}
