/*
 * Static helpers that format one Word table row through its Range and Borders: centring its
 * paragraphs, turning off three of its borders, and setting its font size and name.
 */
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Util
{
    internal static class TableUtil
    {
        /// <summary>
        /// Applies a center alignment to all cells in the table row
        /// </summary>
        /// <param name="tableRow">The Row object</param>
        public static void CenterRowCells(Row tableRow)
        {
            tableRow.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
        }

        /// <summary>
        /// Only the left, top and right borders are turned off; the row's bottom border is left as
        /// it is.
        /// </summary>
        public static void HidePrivateBorders(Row tableRow)
        {
            tableRow.Borders[WdBorderType.wdBorderLeft].Visible = false;
            tableRow.Borders[WdBorderType.wdBorderTop].Visible = false;
            tableRow.Borders[WdBorderType.wdBorderRight].Visible = false;
        }

        public static void SetRowFont(Row tableRow, string fontName, int fontSize)
        {
            Font rowFont = tableRow.Range.Font;
            rowFont.Size = fontSize;
            // The same name goes into the general, ASCII and bidirectional font slots, so the font
            // applies whatever script the text uses.
            rowFont.Name = rowFont.NameAscii = rowFont.NameBi = fontName;
        }
    }
}
