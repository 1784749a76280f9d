using System.Text;
using Microsoft.Office.Interop.Word;

namespace SoldeTo
{
    /// <summary>
    /// What each kind of run-in heading (style separator, TC field) does to a paragraph.
    /// </summary>
    public abstract partial class RunInHeadingDefinition
    {
        /// <summary>
        /// Whether the ending mark (EndsWith) belongs to the heading part.
        /// </summary>
        public bool IncludeEndsWith { get; set; }

        protected abstract bool IsDifferentThanBaseStyle();

        protected virtual RunInHeadingDefinition GetBaseStyle()
        {
            return BaseStyle;
        }

        public abstract bool HasRunInHeadingApplied(Paragraph paragraph);

        public abstract void ApplyRunInHeading(Paragraph paragraph);

        public abstract void RemoveRunInHeading(Paragraph paragraph);

        public abstract bool ContainsEndsWith(Paragraph paragraph);

        /// <summary>
        /// The ending mark as a wildcard search text: wildcard characters escaped, and each quote
        /// matching its straight and typographic forms.
        /// </summary>
        protected static string ReplaceQuotationMarkForRangeFind(string endsWith)
        {
            var builder = new StringBuilder();
            foreach (char c in endsWith ?? string.Empty)
            {
                switch (c)
                {
                    case '"': case '\u201C': case '\u201D': builder.Append("[\"\u201C\u201D]"); break;
                    case '\'': case '\u2018': case '\u2019': builder.Append("['\u2018\u2019]"); break;
                    case '(': case ')': case '[': case ']': case '{': case '}': case '<': case '>':
                    case '?': case '*': case '@': case '!': case '\\':
                        builder.Append('\\').Append(c); break;
                    default: builder.Append(c); break;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// The outline level (1 to 9) of the active document's style, 0 for body text or an unknown
        /// style.
        /// </summary>
        protected static int GetOutlineLeveOFStyle(string styleName)
        {
            foreach (Style style in ThisAddIn.Instance.Application.ActiveDocument.Styles)
            {
                if (style.NameLocal == styleName)
                {
                    int level = (int)style.ParagraphFormat.OutlineLevel;
                    return level >= 1 && level <= 9 ? level : 0;
                }
            }
            return 0;
        }
    }
}
