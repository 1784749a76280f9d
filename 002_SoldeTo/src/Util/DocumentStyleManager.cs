/*
 * Answers whether a style exists by passing the name straight to ListTemplateUtil. Instance is one
 * shared object holding no state.
 */
using SoldeTo.Windows.ParagraphNumbering;

namespace SoldeTo.Util
{
    /// <summary>
    /// The active document's styles.
    /// </summary>
    public class DocumentStyleManager
    {
        public static DocumentStyleManager Instance { get; } = new DocumentStyleManager();

        public static bool CheckStyleExists(string styleName)
        {
            return ListTemplateUtil.CheckStyleExists(styleName);
        }
    }
}
