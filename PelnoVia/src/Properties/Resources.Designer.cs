//------------------------------------------------------------------------------
// The project's resources. The images of the first commit are missing: each name that the ribbon
// (SqlCelRibbon.Designer.cs) reads is a blank placeholder image.
//------------------------------------------------------------------------------

namespace PelnoVia.Properties
{
    internal class Resources
    {
        private static System.Drawing.Bitmap Blank()
        {
            return new System.Drawing.Bitmap(32, 32);
        }

        internal static System.Drawing.Bitmap AddField { get { return Blank(); } }
        internal static System.Drawing.Bitmap AddNewRecord { get { return Blank(); } }
        internal static System.Drawing.Bitmap BAIDU_LG { get { return Blank(); } }
        internal static System.Drawing.Bitmap BatchExp { get { return Blank(); } }
        internal static System.Drawing.Bitmap BetweenDB { get { return Blank(); } }
        internal static System.Drawing.Bitmap BetweenService { get { return Blank(); } }
        internal static System.Drawing.Bitmap Chosed { get { return Blank(); } }
        internal static System.Drawing.Bitmap Clear { get { return Blank(); } }
        internal static System.Drawing.Bitmap ConnectAuth { get { return Blank(); } }
        internal static System.Drawing.Bitmap Connection { get { return Blank(); } }
        internal static System.Drawing.Bitmap Delete { get { return Blank(); } }
        internal static System.Drawing.Bitmap DupDB { get { return Blank(); } }
        internal static System.Drawing.Bitmap Eling { get { return Blank(); } }
        internal static System.Drawing.Bitmap Excelhome { get { return Blank(); } }
        internal static System.Drawing.Bitmap ExpTB { get { return Blank(); } }
        internal static System.Drawing.Bitmap FieldCompute3 { get { return Blank(); } }
        internal static System.Drawing.Bitmap FieldMatch { get { return Blank(); } }
        internal static System.Drawing.Bitmap FirstPage { get { return Blank(); } }
        internal static System.Drawing.Bitmap FolderPath { get { return Blank(); } }
        internal static System.Drawing.Bitmap GetFields { get { return Blank(); } }
        internal static System.Drawing.Bitmap GetRecords { get { return Blank(); } }
        internal static System.Drawing.Bitmap ImportDt { get { return Blank(); } }
        internal static System.Drawing.Bitmap LieFenge { get { return Blank(); } }
        internal static System.Drawing.Bitmap MS_Outlook { get { return Blank(); } }
        internal static System.Drawing.Bitmap MS_Powerpoint { get { return Blank(); } }
        internal static System.Drawing.Bitmap MS_Word { get { return Blank(); } }
        internal static System.Drawing.Bitmap MySql { get { return Blank(); } }
        internal static System.Drawing.Bitmap NewTB { get { return Blank(); } }
        internal static System.Drawing.Bitmap Notepad { get { return Blank(); } }
        internal static System.Drawing.Bitmap Oracle { get { return Blank(); } }
        internal static System.Drawing.Bitmap Paixu { get { return Blank(); } }
        internal static System.Drawing.Bitmap PivoTable { get { return Blank(); } }
        internal static System.Drawing.Bitmap ReName { get { return Blank(); } }
        internal static System.Drawing.Bitmap ReadOrigin { get { return Blank(); } }
        internal static System.Drawing.Bitmap RemoveDup2 { get { return Blank(); } }
        internal static System.Drawing.Bitmap Remove_Column_2_ { get { return Blank(); } }
        internal static System.Drawing.Bitmap ReplaceChars { get { return Blank(); } }
        internal static System.Drawing.Bitmap ReviseField { get { return Blank(); } }
        internal static System.Drawing.Bitmap ReviseRecord { get { return Blank(); } }
        internal static System.Drawing.Bitmap Rights { get { return Blank(); } }
        internal static System.Drawing.Bitmap SQLServer { get { return Blank(); } }
        internal static System.Drawing.Bitmap SqlCelWeb { get { return Blank(); } }
        internal static System.Drawing.Bitmap Status { get { return Blank(); } }
        internal static System.Drawing.Bitmap TBMerge { get { return Blank(); } }
        internal static System.Drawing.Bitmap TableJoin { get { return Blank(); } }
        internal static System.Drawing.Bitmap ToCSV { get { return Blank(); } }
        internal static System.Drawing.Bitmap Truncate { get { return Blank(); } }
        internal static System.Drawing.Bitmap ViewCSV { get { return Blank(); } }
        internal static System.Drawing.Bitmap Vupdate { get { return Blank(); } }
        internal static System.Drawing.Bitmap YongHuJieMian { get { return Blank(); } }
        internal static System.Drawing.Bitmap agt_action_success { get { return Blank(); } }
        internal static System.Drawing.Bitmap lianjieshujuku2 { get { return Blank(); } }
        internal static System.Drawing.Bitmap pachong { get { return Blank(); } }
    }
}
