using Newtonsoft.Json;

namespace SoldeTo.Windows.ParagraphNumbering.Model
{
    /// <summary>
    /// Format of a level's continuation paragraphs (the unnumbered paragraphs under a numbered
    /// one). While MirrorNumberingParagraphFormat is set it follows the level's paragraph format,
    /// with the text aligned where the numbered paragraph's text starts: a hanging level at 0.5 in
    /// with 0.5 in hanging gives continuation paragraphs a 1 in left indent and no special indent.
    /// </summary>
    public class ContinuationParagraphFormat : ParagraphFormat
    {
        private ParagraphFormat numberingParagraphFormat;
        private bool mirrorNumberingParagraphFormat = true;

        public ContinuationParagraphFormat()
        {
        }

        public ContinuationParagraphFormat(ParagraphFormat numberingParagraphFormat)
        {
            NumberingParagraphFormat = numberingParagraphFormat;
        }

        public bool MirrorNumberingParagraphFormat
        {
            get => mirrorNumberingParagraphFormat;
            set
            {
                Set(ref mirrorNumberingParagraphFormat, value);
                if (value)
                    SyncPropertiesWithNumberingParagraphStyle();
            }
        }

        /// <summary>The level's paragraph format this one mirrors.</summary>
        [JsonIgnore]
        public ParagraphFormat NumberingParagraphFormat
        {
            get => numberingParagraphFormat;
            set
            {
                if (numberingParagraphFormat != null)
                {
                    numberingParagraphFormat.PropertyChanged -= OnNumberingParagraphFormatChanged;
                    numberingParagraphFormat.FontPreferences.PropertyChanged -= OnNumberingParagraphFormatChanged;
                }
                numberingParagraphFormat = value;
                if (numberingParagraphFormat != null)
                {
                    numberingParagraphFormat.PropertyChanged += OnNumberingParagraphFormatChanged;
                    numberingParagraphFormat.FontPreferences.PropertyChanged += OnNumberingParagraphFormatChanged;
                    if (MirrorNumberingParagraphFormat)
                        SyncPropertiesWithNumberingParagraphStyle();
                }
            }
        }

        private void OnNumberingParagraphFormatChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (MirrorNumberingParagraphFormat)
                SyncPropertiesWithNumberingParagraphStyle();
        }

        /// <summary>
        /// Takes the level's paragraph format, then moves the text to where the numbered paragraph's
        /// text starts, with no special indent, body-text outline level and no page break before.
        /// </summary>
        public void SyncPropertiesWithNumberingParagraphStyle()
        {
            if (numberingParagraphFormat == null)
                return;

            base.Copy(numberingParagraphFormat);
            if (numberingParagraphFormat.SpecialIndentType == SpecialParagraphIndentation.HANGING)
                LeftIndent = numberingParagraphFormat.LeftIndent + numberingParagraphFormat.SpecialIndentValue;
            SpecialIndentType = SpecialParagraphIndentation.NONE;
            SpecialIndentValue = 0f;
            OutlineLevel = Microsoft.Office.Interop.Word.WdOutlineLevel.wdOutlineLevelBodyText;
            PageBreakBefore = false;
            StyleToFollow = null;
        }

        /// <summary>A copy that mirrors the same level format.</summary>
        public new ContinuationParagraphFormat Clone()
        {
            var clone = new ContinuationParagraphFormat();
            clone.Copy(this);
            clone.NumberingParagraphFormat = NumberingParagraphFormat;
            return clone;
        }

        public override void Copy(ParagraphFormat other)
        {
            base.Copy(other);
            if (other is ContinuationParagraphFormat continuation)
                mirrorNumberingParagraphFormat = continuation.MirrorNumberingParagraphFormat;
        }
    }
}
