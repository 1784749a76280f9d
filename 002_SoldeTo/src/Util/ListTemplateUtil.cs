using Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows.ParagraphNumbering
{
    /// <summary>
    /// Helpers over the active document's list templates and their linked styles.
    /// </summary>
    public static partial class ListTemplateUtil
    {
        /// <summary>
        /// Whether the active document has a style of that local name.
        /// </summary>
        public static bool CheckStyleExists(string styleName)
        {
            foreach (Style style in ThisAddIn.Instance.Application.ActiveDocument.Styles)
            {
                if (style.NameLocal == styleName) return true;
            }
            return false;
        }
    }
}
