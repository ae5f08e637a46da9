namespace PelnoVia
{
    partial class InnWithDraw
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnWithDraw));
            this.words = new System.Windows.Forms.CheckBox();
            this.english = new System.Windows.Forms.CheckBox();
            this.numbers = new System.Windows.Forms.CheckBox();
            this.space = new System.Windows.Forms.CheckBox();
            this.underline = new System.Windows.Forms.CheckBox();
            this.simbles = new System.Windows.Forms.CheckBox();
            this.place = new System.Windows.Forms.Button();
            this.regexp = new System.Windows.Forms.CheckBox();
            this.addtxt = new System.Windows.Forms.TextBox();
            this.additional = new System.Windows.Forms.Label();
            this.regpattern = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // words
            // 
            this.words.AutoSize = true;
            this.words.Location = new System.Drawing.Point(8, 8);
            this.words.Name = "words";
            this.words.Size = new System.Drawing.Size(48, 16);
            this.words.TabIndex = 0;
            this.words.Text = "汉字";
            this.words.UseVisualStyleBackColor = true;
            // 
            // english
            // 
            this.english.AutoSize = true;
            this.english.Location = new System.Drawing.Point(73, 8);
            this.english.Name = "english";
            this.english.Size = new System.Drawing.Size(48, 16);
            this.english.TabIndex = 1;
            this.english.Text = "英文";
            this.english.UseVisualStyleBackColor = true;
            // 
            // numbers
            // 
            this.numbers.AutoSize = true;
            this.numbers.Location = new System.Drawing.Point(143, 8);
            this.numbers.Name = "numbers";
            this.numbers.Size = new System.Drawing.Size(48, 16);
            this.numbers.TabIndex = 2;
            this.numbers.Text = "数字";
            this.numbers.UseVisualStyleBackColor = true;
            // 
            // space
            // 
            this.space.AutoSize = true;
            this.space.Location = new System.Drawing.Point(8, 40);
            this.space.Name = "space";
            this.space.Size = new System.Drawing.Size(48, 16);
            this.space.TabIndex = 3;
            this.space.Text = "空格";
            this.space.UseVisualStyleBackColor = true;
            // 
            // underline
            // 
            this.underline.AutoSize = true;
            this.underline.Location = new System.Drawing.Point(73, 40);
            this.underline.Name = "underline";
            this.underline.Size = new System.Drawing.Size(60, 16);
            this.underline.TabIndex = 4;
            this.underline.Text = "下划线";
            this.underline.UseVisualStyleBackColor = true;
            // 
            // simbles
            // 
            this.simbles.AutoSize = true;
            this.simbles.Location = new System.Drawing.Point(143, 40);
            this.simbles.Name = "simbles";
            this.simbles.Size = new System.Drawing.Size(48, 16);
            this.simbles.TabIndex = 5;
            this.simbles.Text = "符号";
            this.simbles.UseVisualStyleBackColor = true;
            // 
            // place
            // 
            this.place.Location = new System.Drawing.Point(126, 96);
            this.place.Name = "place";
            this.place.Size = new System.Drawing.Size(65, 23);
            this.place.TabIndex = 6;
            this.place.Text = "提 取";
            this.place.UseVisualStyleBackColor = true;
            this.place.Click += new System.EventHandler(this.place_Click);
            // 
            // regexp
            // 
            this.regexp.AutoSize = true;
            this.regexp.Location = new System.Drawing.Point(8, 100);
            this.regexp.Name = "regexp";
            this.regexp.Size = new System.Drawing.Size(48, 16);
            this.regexp.TabIndex = 7;
            this.regexp.Text = "正则";
            this.regexp.UseVisualStyleBackColor = true;
            this.regexp.CheckedChanged += new System.EventHandler(this.regexp_CheckedChanged);
            // 
            // addtxt
            // 
            this.addtxt.Location = new System.Drawing.Point(52, 68);
            this.addtxt.Name = "addtxt";
            this.addtxt.Size = new System.Drawing.Size(66, 21);
            this.addtxt.TabIndex = 10;
            // 
            // additional
            // 
            this.additional.AutoSize = true;
            this.additional.Location = new System.Drawing.Point(6, 73);
            this.additional.Name = "additional";
            this.additional.Size = new System.Drawing.Size(41, 12);
            this.additional.TabIndex = 11;
            this.additional.Text = "附加：";
            // 
            // regpattern
            // 
            this.regpattern.Location = new System.Drawing.Point(56, 97);
            this.regpattern.Name = "regpattern";
            this.regpattern.Size = new System.Drawing.Size(62, 21);
            this.regpattern.TabIndex = 12;
            // 
            // InnWithDraw
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(198, 124);
            this.Controls.Add(this.regpattern);
            this.Controls.Add(this.additional);
            this.Controls.Add(this.addtxt);
            this.Controls.Add(this.regexp);
            this.Controls.Add(this.place);
            this.Controls.Add(this.simbles);
            this.Controls.Add(this.underline);
            this.Controls.Add(this.space);
            this.Controls.Add(this.numbers);
            this.Controls.Add(this.english);
            this.Controls.Add(this.words);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InnWithDraw";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "提取字符";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.InnWithDraw_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox words;
        private System.Windows.Forms.CheckBox english;
        private System.Windows.Forms.CheckBox numbers;
        private System.Windows.Forms.CheckBox space;
        private System.Windows.Forms.CheckBox underline;
        private System.Windows.Forms.CheckBox simbles;
        private System.Windows.Forms.Button place;
        private System.Windows.Forms.CheckBox regexp;
        private System.Windows.Forms.TextBox addtxt;
        private System.Windows.Forms.Label additional;
        private System.Windows.Forms.TextBox regpattern;
    }
}
