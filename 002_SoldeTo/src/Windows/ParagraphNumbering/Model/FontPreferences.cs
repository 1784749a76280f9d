/*
 * Holds the font settings of a numbering level's number or of a paragraph style as an observable
 * model whose values may each stay null, meaning unset. Every property setter writes its backing
 * field through ObservableModel's Set, so any change goes through one path. Copy moves all
 * thirteen base values across through those same setters rather than through the fields.
 * ParagraphFontPreferences adds two flags for the paragraph text's font and extends Copy so the
 * flags travel only between two paragraph font objects.
 */
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows.ParagraphNumbering
{
    /// <summary>
    /// Font settings of a numbering level's number (or of a paragraph style). A null value means
    /// "not set here": the value then comes from the linked or base style.
    /// </summary>
    public class FontPreferences : ObservableModel
    {
        /// <summary>
        /// The size Word reports for an undefined (mixed or unset) font size.
        /// </summary>
        public const int UndefinedSizeMacro = 9999999;

        /// <summary>
        /// After construction, these fields are written only through the property setters below; a
        /// null in any of them leaves the value to the linked or base style.
        /// </summary>
        private string name, nameBi, hexColor;
        private float? size, sizeBi;
        private bool? isBold, isItalic, isAllCaps, isSmallCaps, isBoldBi, isItalicBi;
        private WdUnderline? underlineType;
        private WdLanguageID? languageId;

        public FontPreferences()
        {
        }

        /// <summary>
        /// Assigns the fields directly and skips Set, so a new object starts filled without going
        /// through the setters. The parameter order does not follow the field order (isSmallCaps
        /// comes after languageId), so positional callers must match this signature exactly.
        /// </summary>
        public FontPreferences(string name, float? size, bool? isBold, bool? isItalic, bool? isAllCaps, WdUnderline? underlineType, string hexColor,
            WdLanguageID? languageId, bool? isSmallCaps, string nameBi, float? sizeBi, bool? isBoldBi, bool? isItalicBi)
        {
            this.name = name;
            this.size = size;
            this.isBold = isBold;
            this.isItalic = isItalic;
            this.isAllCaps = isAllCaps;
            this.underlineType = underlineType;
            this.hexColor = hexColor;
            this.languageId = languageId;
            this.isSmallCaps = isSmallCaps;
            this.nameBi = nameBi;
            this.sizeBi = sizeBi;
            this.isBoldBi = isBoldBi;
            this.isItalicBi = isItalicBi;
        }

        public string Name
        {
            get => name;
            set
            {
                // A ContinuationParagraphFormat that mirrors a level subscribes to that level's
                // FontPreferences.PropertyChanged, so edits made through these setters can make it
                // resync.
                Set(ref name, value);
            }
        }

        public float? Size
        {
            get => size;
            set
            {
                Set(ref size, value);
            }
        }

        public bool? IsBold
        {
            get => isBold;
            set
            {
                Set(ref isBold, value);
            }
        }

        public bool? IsItalic
        {
            get => isItalic;
            set
            {
                Set(ref isItalic, value);
            }
        }

        public bool? IsAllCaps
        {
            get => isAllCaps;
            set
            {
                Set(ref isAllCaps, value);
            }
        }

        public bool? IsSmallCaps
        {
            get => isSmallCaps;
            set
            {
                Set(ref isSmallCaps, value);
            }
        }

        public WdUnderline? UnderlineType
        {
            get => underlineType;
            set
            {
                Set(ref underlineType, value);
            }
        }

        /// <summary>Colour as "#RRGGBB".</summary>
        public string HexColor
        {
            get => hexColor;
            set
            {
                Set(ref hexColor, value);
            }
        }

        public WdLanguageID? LanguageId
        {
            get => languageId;
            set
            {
                Set(ref languageId, value);
            }
        }

        public string NameBi
        {
            get => nameBi;
            set
            {
                Set(ref nameBi, value);
            }
        }

        public float? SizeBi
        {
            get => sizeBi;
            set
            {
                Set(ref sizeBi, value);
            }
        }

        public bool? IsBoldBi
        {
            get => isBoldBi;
            set
            {
                Set(ref isBoldBi, value);
            }
        }

        public bool? IsItalicBi
        {
            get => isItalicBi;
            set
            {
                Set(ref isItalicBi, value);
            }
        }

        /// <summary>
        /// Assigns property by property, so each value passes through its setter and Set, unlike
        /// the constructor. A null other throws on the first read. Overrides call this first and
        /// then copy their own additions.
        /// </summary>
        public virtual void Copy(FontPreferences other)
        {
            Name = other.Name;
            Size = other.Size;
            IsBold = other.IsBold;
            IsItalic = other.IsItalic;
            IsAllCaps = other.IsAllCaps;
            IsSmallCaps = other.IsSmallCaps;
            UnderlineType = other.UnderlineType;
            HexColor = other.HexColor;
            LanguageId = other.LanguageId;
            NameBi = other.NameBi;
            SizeBi = other.SizeBi;
            IsBoldBi = other.IsBoldBi;
            IsItalicBi = other.IsItalicBi;
        }
    }

    /// <summary>
    /// Font settings of a level's paragraph style (the text after the number).
    /// </summary>
    public class ParagraphFontPreferences : FontPreferences
    {
        /// <summary>
        /// Flags that sit outside the base font values, with the field and property name spelled as
        /// shown.
        /// </summary>
        private bool applyToNumberStyle, applyToUnnumbererdStyle;

        /// <summary>The number takes the paragraph's font.</summary>
        public bool ApplyToNumberStyle
        {
            get => applyToNumberStyle;
            set
            {
                Set(ref applyToNumberStyle, value);
            }
        }

        /// <summary>The level's continuation (unnumbered) paragraphs take this font too.</summary>
        public bool ApplyToUnnumbererdStyle
        {
            get => applyToUnnumbererdStyle;
            set
            {
                Set(ref applyToUnnumbererdStyle, value);
            }
        }

        /// <summary>
        /// The two flags are copied only when other is also a ParagraphFontPreferences. For
        /// example, copying from a plain FontPreferences takes the thirteen font values but keeps
        /// this object's ApplyToNumberStyle and ApplyToUnnumbererdStyle as they were.
        /// </summary>
        public override void Copy(FontPreferences other)
        {
            base.Copy(other);
            if (other is ParagraphFontPreferences paragraphFont)
            {
                ApplyToNumberStyle = paragraphFont.ApplyToNumberStyle;
                ApplyToUnnumbererdStyle = paragraphFont.ApplyToUnnumbererdStyle;
            }
        }
    }
}
