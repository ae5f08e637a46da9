namespace PelnoVia
{
    public partial class ThisAddIn
    {
        // The pattern last built by InnWithDraw (字符提取).
        public static string CelString = "";
    }
}
