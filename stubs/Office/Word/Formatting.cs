// Stands in for Word's formatting enumerations (Microsoft.Office.Interop.Word: WdUnderline, WdColor,
// WdOutlineLevel, WdColorIndex), with Word's values.
namespace Microsoft.Office.Interop.Word
{
    public enum WdUnderline { wdUnderlineNone = 0, wdUnderlineSingle = 1, wdUnderlineWords = 2, wdUnderlineDouble = 3, wdUnderlineDotted = 4, wdUnderlineThick = 6, wdUnderlineDash = 7, wdUnderlineDotDash = 9, wdUnderlineDotDotDash = 10, wdUnderlineWavy = 11 }
    /// <summary>
    /// Only four of Word's colours are defined; others, such as wdColorRed (255), exist in Word but
    /// not here.
    /// </summary>
    public enum WdColor { wdColorAutomatic = -16777216, wdColorBlack = 0, wdColorGreen = 32768, wdColorBlue = 16711680 }
    public enum WdOutlineLevel { wdOutlineLevel1 = 1, wdOutlineLevel2, wdOutlineLevel3, wdOutlineLevel4, wdOutlineLevel5, wdOutlineLevel6, wdOutlineLevel7, wdOutlineLevel8, wdOutlineLevel9, wdOutlineLevelBodyText }
    public enum WdColorIndex
    {
        wdNoHighlight = 0, wdBlack = 1, wdBlue = 2, wdTurquoise = 3, wdBrightGreen = 4, wdPink = 5, wdRed = 6, wdYellow = 7,
        wdWhite = 8, wdDarkBlue = 9, wdTeal = 10, wdGreen = 11, wdViolet = 12, wdDarkRed = 13, wdDarkYellow = 14, wdGray50 = 15, wdGray25 = 16
    }
}
