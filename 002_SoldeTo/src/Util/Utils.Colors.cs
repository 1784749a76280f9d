using SoldeTo.Windows.ParagraphNumbering.Util;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        /// <summary>
        /// A WPF colour ("#RRGGBB") as Word's RGB value (red + green * 256 + blue * 65536).
        /// </summary>
        public static int GetRgbFromWpfColor(string hexColor)
        {
            return (int)FontUtil.ConvertHexToWdColor(hexColor);
        }
    }
}
