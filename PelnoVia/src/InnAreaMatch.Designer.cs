namespace PelnoVia
{
    partial class InnAreaMatch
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnAreaMatch));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.slctRegion = new System.Windows.Forms.Button();
            this.slct = new System.Windows.Forms.TextBox();
            this.pro = new System.Windows.Forms.RadioButton();
            this.thecity = new System.Windows.Forms.RadioButton();
            this.areaCode = new System.Windows.Forms.RadioButton();
            this.distctCode = new System.Windows.Forms.RadioButton();
            this.citycode = new System.Windows.Forms.RadioButton();
            this.post = new System.Windows.Forms.RadioButton();
            this.matchNow = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.slctRegion);
            this.groupBox1.Controls.Add(this.slct);
            this.groupBox1.Location = new System.Drawing.Point(7, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 46);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "匹配区域";
            // 
            // slctRegion
            // 
            this.slctRegion.Location = new System.Drawing.Point(165, 19);
            this.slctRegion.Name = "slctRegion";
            this.slctRegion.Size = new System.Drawing.Size(25, 19);
            this.slctRegion.TabIndex = 3;
            this.slctRegion.Text = "...";
            this.slctRegion.UseVisualStyleBackColor = true;
            this.slctRegion.Click += new System.EventHandler(this.slctRegion_Click);
            // 
            // slct
            // 
            this.slct.Location = new System.Drawing.Point(10, 18);
            this.slct.Name = "slct";
            this.slct.Size = new System.Drawing.Size(181, 21);
            this.slct.TabIndex = 2;
            // 
            // pro
            // 
            this.pro.AutoSize = true;
            this.pro.Location = new System.Drawing.Point(17, 21);
            this.pro.Name = "pro";
            this.pro.Size = new System.Drawing.Size(59, 16);
            this.pro.TabIndex = 7;
            this.pro.TabStop = true;
            this.pro.Tag = "";
            this.pro.Text = "匹配省";
            this.pro.UseVisualStyleBackColor = true;
            this.pro.MouseHover += new System.EventHandler(this.pro_MouseHover);
            // 
            // thecity
            // 
            this.thecity.AutoSize = true;
            this.thecity.Location = new System.Drawing.Point(103, 21);
            this.thecity.Name = "thecity";
            this.thecity.Size = new System.Drawing.Size(59, 16);
            this.thecity.TabIndex = 8;
            this.thecity.TabStop = true;
            this.thecity.Text = "匹配市";
            this.thecity.UseVisualStyleBackColor = true;
            this.thecity.MouseHover += new System.EventHandler(this.thecity_MouseHover);
            // 
            // areaCode
            // 
            this.areaCode.AutoSize = true;
            this.areaCode.Location = new System.Drawing.Point(17, 47);
            this.areaCode.Name = "areaCode";
            this.areaCode.Size = new System.Drawing.Size(71, 16);
            this.areaCode.TabIndex = 9;
            this.areaCode.TabStop = true;
            this.areaCode.Text = "城市区号";
            this.areaCode.UseVisualStyleBackColor = true;
            this.areaCode.MouseHover += new System.EventHandler(this.areaCode_MouseHover);
            // 
            // distctCode
            // 
            this.distctCode.AutoSize = true;
            this.distctCode.Location = new System.Drawing.Point(103, 47);
            this.distctCode.Name = "distctCode";
            this.distctCode.Size = new System.Drawing.Size(71, 16);
            this.distctCode.TabIndex = 10;
            this.distctCode.TabStop = true;
            this.distctCode.Text = "区县号码";
            this.distctCode.UseVisualStyleBackColor = true;
            this.distctCode.MouseHover += new System.EventHandler(this.distctCode_MouseHover);
            // 
            // citycode
            // 
            this.citycode.AutoSize = true;
            this.citycode.Location = new System.Drawing.Point(17, 73);
            this.citycode.Name = "citycode";
            this.citycode.Size = new System.Drawing.Size(47, 16);
            this.citycode.TabIndex = 11;
            this.citycode.TabStop = true;
            this.citycode.Text = "市号";
            this.citycode.UseVisualStyleBackColor = true;
            this.citycode.MouseHover += new System.EventHandler(this.citycode_MouseHover);
            // 
            // post
            // 
            this.post.AutoSize = true;
            this.post.Location = new System.Drawing.Point(103, 73);
            this.post.Name = "post";
            this.post.Size = new System.Drawing.Size(47, 16);
            this.post.TabIndex = 12;
            this.post.TabStop = true;
            this.post.Text = "邮编";
            this.post.UseVisualStyleBackColor = true;
            this.post.MouseHover += new System.EventHandler(this.post_MouseHover);
            // 
            // matchNow
            // 
            this.matchNow.Location = new System.Drawing.Point(132, 170);
            this.matchNow.Name = "matchNow";
            this.matchNow.Size = new System.Drawing.Size(75, 23);
            this.matchNow.TabIndex = 13;
            this.matchNow.Text = "开始匹配";
            this.matchNow.UseVisualStyleBackColor = true;
            this.matchNow.Click += new System.EventHandler(this.matchNow_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.areaCode);
            this.groupBox2.Controls.Add(this.pro);
            this.groupBox2.Controls.Add(this.post);
            this.groupBox2.Controls.Add(this.thecity);
            this.groupBox2.Controls.Add(this.citycode);
            this.groupBox2.Controls.Add(this.distctCode);
            this.groupBox2.Location = new System.Drawing.Point(7, 62);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 100);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "匹配选项";
            // 
            // InnAreaMatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(215, 198);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.matchNow);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InnAreaMatch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "省市区匹配";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.InnAreaMatch_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button slctRegion;
        private System.Windows.Forms.TextBox slct;
        private System.Windows.Forms.RadioButton pro;
        private System.Windows.Forms.RadioButton thecity;
        private System.Windows.Forms.RadioButton areaCode;
        private System.Windows.Forms.RadioButton distctCode;
        private System.Windows.Forms.RadioButton citycode;
        private System.Windows.Forms.RadioButton post;
        private System.Windows.Forms.Button matchNow;
        private System.Windows.Forms.GroupBox groupBox2;
    }
}
