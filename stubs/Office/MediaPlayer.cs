// Stand-in for the Windows Media Player control (AxWMPLib.AxWindowsMediaPlayer) that plays the tutorial videos.
// It is a renderer and cannot run here: this plain control only shows the title (Text) and the address (URL) it
// was given, nothing more. No video is read or played.
using System.Drawing;
using System.Windows.Forms;

namespace OfficeStandIn
{
    public class MediaPlayer : Control
    {
        string url = "";

        public MediaPlayer()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>The address of the media to play, as on the Windows Media Player control.</summary>
        public string URL
        {
            get { return url; }
            set { url = value ?? ""; Invalidate(); }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text + "\n" + URL, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
