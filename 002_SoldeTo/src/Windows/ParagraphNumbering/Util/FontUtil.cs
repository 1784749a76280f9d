using Microsoft.Office.Interop.Word;
using System.Globalization;

namespace SoldeTo.Windows.ParagraphNumbering.Util
{
    /// <summary>
    /// Converts between Word colours (0x00BBGGRR) and "#RRGGBB" text.
    /// </summary>
    public static class FontUtil
    {
        /// <summary>Automatic and undefined colours have no hex form and give null.</summary>
        public static string ConvertWdColorToHex(WdColor color)
        {
            int value = (int)color;
            if (color == WdColor.wdColorAutomatic || value == (int)WdConstants.wdUndefined || value < 0)
                return null;

            int red = value & 0xFF, green = (value >> 8) & 0xFF, blue = (value >> 16) & 0xFF;
            return $"#{red:X2}{green:X2}{blue:X2}";
        }

        /// <summary>Null or unreadable text gives the automatic colour.</summary>
        public static WdColor ConvertHexToWdColor(string hexColor)
        {
            string hex = hexColor?.TrimStart('#');
            if (hex == null || hex.Length != 6 || !int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int rgb))
                return WdColor.wdColorAutomatic;

            int red = (rgb >> 16) & 0xFF, green = (rgb >> 8) & 0xFF, blue = rgb & 0xFF;
            return (WdColor)(red | (green << 8) | (blue << 16));
        }
    }
}
