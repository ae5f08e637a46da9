namespace PelnoVia
{
    partial class SqlCelMsg
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button replyAuthor;
        private System.Windows.Forms.Button previoustip;
        private System.Windows.Forms.Button nexttip;
        private System.Windows.Forms.Label notation;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox picdesc;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox noalert;
        private System.Windows.Forms.Button QQ;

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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlCelMsg));
            this.replyAuthor = new System.Windows.Forms.Button();
            this.previoustip = new System.Windows.Forms.Button();
            this.nexttip = new System.Windows.Forms.Button();
            this.notation = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.picdesc = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.noalert = new System.Windows.Forms.CheckBox();
            this.QQ = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picdesc)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // replyAuthor
            // 
            this.replyAuthor.Location = new System.Drawing.Point(436, 3);
            this.replyAuthor.Name = "replyAuthor";
            this.replyAuthor.Size = new System.Drawing.Size(75, 23);
            this.replyAuthor.TabIndex = 1;
            this.replyAuthor.Text = "回复作者";
            this.replyAuthor.UseVisualStyleBackColor = true;
            this.replyAuthor.Click += new System.EventHandler(this.replyAuthor_Click);
            // 
            // previoustip
            // 
            this.previoustip.Location = new System.Drawing.Point(206, 3);
            this.previoustip.Name = "previoustip";
            this.previoustip.Size = new System.Drawing.Size(78, 23);
            this.previoustip.TabIndex = 2;
            this.previoustip.Text = "上一条";
            this.previoustip.UseVisualStyleBackColor = true;
            this.previoustip.Click += new System.EventHandler(this.previoustip_Click);
            // 
            // nexttip
            // 
            this.nexttip.Location = new System.Drawing.Point(296, 3);
            this.nexttip.Name = "nexttip";
            this.nexttip.Size = new System.Drawing.Size(75, 23);
            this.nexttip.TabIndex = 3;
            this.nexttip.Text = "下一条";
            this.nexttip.UseVisualStyleBackColor = true;
            this.nexttip.Click += new System.EventHandler(this.nexttip_Click);
            // 
            // notation
            // 
            this.notation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notation.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.notation.Location = new System.Drawing.Point(0, 0);
            this.notation.Name = "notation";
            this.notation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.notation.Size = new System.Drawing.Size(575, 40);
            this.notation.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.notation);
            this.panel1.Location = new System.Drawing.Point(6, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(575, 40);
            this.panel1.TabIndex = 5;
            // 
            // picdesc
            // 
            this.picdesc.Location = new System.Drawing.Point(5, 46);
            this.picdesc.Name = "picdesc";
            this.picdesc.Size = new System.Drawing.Size(578, 192);
            this.picdesc.TabIndex = 6;
            this.picdesc.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.QQ);
            this.panel2.Controls.Add(this.noalert);
            this.panel2.Controls.Add(this.previoustip);
            this.panel2.Controls.Add(this.nexttip);
            this.panel2.Controls.Add(this.replyAuthor);
            this.panel2.Location = new System.Drawing.Point(37, 244);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(546, 29);
            this.panel2.TabIndex = 7;
            // 
            // noalert
            // 
            this.noalert.AutoSize = true;
            this.noalert.Location = new System.Drawing.Point(12, 7);
            this.noalert.Name = "noalert";
            this.noalert.Size = new System.Drawing.Size(72, 16);
            this.noalert.TabIndex = 4;
            this.noalert.Text = "不再提示";
            this.noalert.UseVisualStyleBackColor = true;
            this.noalert.CheckedChanged += new System.EventHandler(this.noalert_CheckedChanged);
            // 
            // QQ
            // 
            this.QQ.Location = new System.Drawing.Point(516, 3);
            this.QQ.Name = "QQ";
            this.QQ.Size = new System.Drawing.Size(27, 23);
            this.QQ.TabIndex = 5;
            this.QQ.Text = "QQ";
            this.QQ.UseVisualStyleBackColor = true;
            this.QQ.Click += new System.EventHandler(this.QQ_Click);
            // 
            // SqlCelMsg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(587, 281);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.picdesc);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SqlCelMsg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "作者来信";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.SqlCelMsg_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picdesc)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
