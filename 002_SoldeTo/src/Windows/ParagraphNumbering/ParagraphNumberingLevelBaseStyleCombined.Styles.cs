using SoldeTo.Windows.ParagraphNumbering.Util;

namespace SoldeTo.Windows.ParagraphNumbering
{
    public partial class ParagraphNumberingLevelBaseStyleCombined
    {
        /// <summary>The base, level and continuation styles as formats, read once per style name.</summary>
        public ParagraphFormat BaseStyle => baseStyle ?? (baseStyle = GetStyleFormat(BaseStyleName));
        public ParagraphFormat LevelStyle => levelStyle ?? (levelStyle = GetStyleFormat(LevelStyleName));
        public ParagraphFormat ContinuationStyle => continuationStyle ?? (continuationStyle = GetStyleFormat(ContinuationStyleName));

        /// <summary>A style's values in full, kept in CachedStyles; an empty format when the style is missing.</summary>
        private static ParagraphFormat GetStyleFormat(string styleName)
        {
            if (styleName != null && CachedStyles.TryGetValue(styleName, out ParagraphFormat cached))
                return cached;

            var format = new ParagraphFormat();
            ParagraphNumberingSchemeManager.SyncParagraphFormatWithStyle(null, format, ListTemplateUtil.GetParagraphStyleByName(styleName), ignoreBaseStyle: true);
            if (styleName != null)
                CachedStyles[styleName] = format;
            return format;
        }
    }
}
