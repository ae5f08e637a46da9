namespace PelnoVia
{
    /// <summary>通用操作 of the Inn* forms.</summary>
    internal static class CommonOP
    {
        /// <summary>The colour as Excel stores it (Interior.Color): red + green * 256 + blue * 65536, as VBA's RGB().</summary>
        public static int ColorFromRGB(int r, int g, int b)
        {
            return (r & 0xFF) | (g & 0xFF) << 8 | (b & 0xFF) << 16;
        }
    }
}
