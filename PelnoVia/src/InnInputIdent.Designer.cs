namespace PelnoVia
{
    partial class InnInputIdent
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button input;
        private System.Windows.Forms.Label Describe;
        private System.Windows.Forms.Label alert;
        private System.Windows.Forms.RichTextBox identCode;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnInputIdent));
            this.input = new System.Windows.Forms.Button();
            this.Describe = new System.Windows.Forms.Label();
            this.alert = new System.Windows.Forms.Label();
            this.identCode = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // input
            // 
            this.input.Font = new System.Drawing.Font("华文中宋", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.input.Location = new System.Drawing.Point(365, 5);
            this.input.Name = "input";
            this.input.Size = new System.Drawing.Size(52, 27);
            this.input.TabIndex = 1;
            this.input.Text = "录入";
            this.input.UseVisualStyleBackColor = true;
            this.input.Click += new System.EventHandler(this.input_Click);
            // 
            // Describe
            // 
            this.Describe.AutoSize = true;
            this.Describe.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Describe.Location = new System.Drawing.Point(7, 38);
            this.Describe.MaximumSize = new System.Drawing.Size(355, 0);
            this.Describe.Name = "Describe";
            this.Describe.Size = new System.Drawing.Size(11, 17);
            this.Describe.TabIndex = 2;
            this.Describe.Text = ".";
            // 
            // alert
            // 
            this.alert.AutoSize = true;
            this.alert.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.alert.ForeColor = System.Drawing.Color.Red;
            this.alert.Location = new System.Drawing.Point(363, 38);
            this.alert.Name = "alert";
            this.alert.Size = new System.Drawing.Size(25, 17);
            this.alert.TabIndex = 3;
            this.alert.Text = ". . .";
            // 
            // identCode
            // 
            this.identCode.Font = new System.Drawing.Font("华文琥珀", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.identCode.Location = new System.Drawing.Point(8, 4);
            this.identCode.Multiline = false;
            this.identCode.Name = "identCode";
            this.identCode.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.identCode.Size = new System.Drawing.Size(355, 30);
            this.identCode.TabIndex = 4;
            this.identCode.Text = "";
            this.identCode.TextChanged += new System.EventHandler(this.identCode_TextChanged);
            this.identCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.identCode_KeyPress);
            // 
            // InnInputIdent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 76);
            this.Controls.Add(this.identCode);
            this.Controls.Add(this.Describe);
            this.Controls.Add(this.alert);
            this.Controls.Add(this.input);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InnInputIdent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "录入身份证号码";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.InnInputIdent_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
