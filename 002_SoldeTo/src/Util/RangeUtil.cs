using Microsoft.Office.Interop.Word;

namespace SoldeTo.Util
{
    /// <summary>
    /// Styles applied to the active selection from the ribbon's style buttons.
    /// </summary>
    public static class RangeUtil
    {
        /// <summary>
        /// Applies the style to the selection: a character style to the selected text only, a
        /// paragraph style to every paragraph the selection touches. Styles missing from the
        /// document are left alone.
        /// </summary>
        public static void SetSelectionStyle(string styleName, bool characterStyle)
        {
            if (string.IsNullOrEmpty(styleName) || !DocumentStyleManager.CheckStyleExists(styleName))
            {
                return;
            }
            Range selection = ThisAddIn.Instance.Application.Selection.Range;
            object style = styleName;
            if (characterStyle)
            {
                selection.set_Style(ref style);
            }
            else
            {
                selection.Paragraphs.set_Style(ref style);
            }
        }
    }
}
