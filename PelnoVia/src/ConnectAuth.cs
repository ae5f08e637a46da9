/*
 * Shows a small window with a picture and a button that passes the work to ConnectAuthor.ConnectMe
 * to start a mail message. On load it records its own size and centres itself on the working area.
 * After that, Resize keeps it between that size and 1.3 times it.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace PelnoVia
{
    public partial class ConnectAuth : Form
    {
        public ConnectAuth()
        {
            InitializeComponent();
        }

        private void SendALetter_Click(object sender, EventArgs e)
        {
            ConnectAuthor.ConnectMe();
        }

        private int wid;
        private int hgt;
        /// <summary>
        /// False until Load has stored wid and hgt, so resizes during InitializeComponent are not
        /// clamped to a size of 0.
        /// </summary>
        private bool kj;
        private void ConnectAuth_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            int width = (SystemInformation.WorkingArea.Width) / 2;
            int height = (SystemInformation.WorkingArea.Height) / 2;
            this.Top = height - this.Height / 2;
            this.Left = width - this.Width / 2;
        }
        private void ConnectAuth_Resize(object sender, EventArgs e)
        {
            if (kj == false)
            {
                return;
            }
            // Oversized values are cut back first, then undersized ones are raised; with wid 220
            // the width stays within 220 to 286.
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
    }
}
