/*
 * Models one numbering level and keeps its paragraph format and continuation format linked.
 * Whenever either one is assigned, the continuation format's NumberingParagraphFormat is pointed
 * at the level's current paragraph format, and both constructors rely on this by assigning
 * ParagraphFormat last. FirstNumberFormatRepresentation builds a preview of the level's number
 * from NumberFormat, using the static FormatNumber and its letter and roman helpers for the
 * level's own placeholder. Copy takes another level's values into this level's existing objects.
 * RaisePropertyChangedForComplexProps then lets bindings refresh the three object properties whose
 * references stayed the same.
 */
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using SoldeTo.Windows.ParagraphNumbering.Model;
using SoldeTo.Windows.ParagraphNumbering.Model.Enums;
using System;
using System.Text;

namespace SoldeTo.Windows.ParagraphNumbering
{
    /// <summary>
    /// One level (1 to 9) of a numbering scheme: the number (format such as "(%2)", style,
    /// position, font), the trailing character, and the paragraph and continuation formats of the
    /// level's linked styles. Positions are in inches.
    /// </summary>
    public class ParagraphNumberingLevel : ObservableModel, IMultilevelOptionsSource
    {
        private int index;
        private string numberFormat, bulletCharacter;
        private WdListNumberStyle numberStyle;
        private ParagraphFormat paragraphFormat;
        private ContinuationParagraphFormat continuationParagraphFormat;
        private FontPreferences fontPreferences = new FontPreferences();
        private float tabPosition, numberIndent;
        private WdListLevelAlignment numberAlignment;
        /// <summary>
        /// startAt begins at 1 and restartAfterLevel at 0, which the RestartAfterLevel summary
        /// reads as never restarting. The value constructor replaces it with index - 1, so level 1
        /// gets 0 and level 3 restarts after level 2.
        /// </summary>
        private int startAt = 1, restartAfterLevel;
        /// <summary>
        /// TAB unless the value constructor is given another character.
        /// </summary>
        private TrailingCharacter trailingCharacter = TrailingCharacter.TAB;
        private bool isBold, isItalic, isUnderlined;

        public ParagraphNumberingLevel()
        {
            // Going through the setter also creates the continuation format and links it, so both
            // are non-null after this constructor.
            ParagraphFormat = new ParagraphFormat();
        }

        public ParagraphNumberingLevel(int index, string numberFormat, WdListNumberStyle numberStyle, ParagraphFormat paragraphFormat, float tabPosition,
            ContinuationParagraphFormat continuationParagraphFormat, FontPreferences fontPreferences, WdListLevelAlignment numberAlignment,
            float numberIndent, int startAt, TrailingCharacter trailingCharacter)
        {
            // The bullet character and the bold, italic and underline flags are not parameters and
            // stay null or false.
            this.index = index;
            this.numberFormat = numberFormat;
            this.numberStyle = numberStyle;
            this.tabPosition = tabPosition;
            this.fontPreferences = fontPreferences ?? new FontPreferences();
            this.numberAlignment = numberAlignment;
            this.numberIndent = numberIndent;
            this.startAt = startAt;
            this.trailingCharacter = trailingCharacter;
            // A level restarts after the level above it, as Word's outline lists do.
            this.restartAfterLevel = index - 1;
            // Only a given continuation format is assigned here, and its setter links it to
            // paragraphFormat, which is still null at this point. Assigning ParagraphFormat
            // afterwards re-links it to the final format, or creates a continuation format when
            // none was given. Swapping these two steps would leave the link null.
            if (continuationParagraphFormat != null)
                ContinuationParagraphFormat = continuationParagraphFormat;
            ParagraphFormat = paragraphFormat ?? new ParagraphFormat();
        }

        public int Index { get => index; set => Set(ref index, value); }
        /// <summary>Number text with a "%n" for each level's number, e.g. "%1.%2".</summary>
        public string NumberFormat { get => numberFormat; set => Set(ref numberFormat, value); }
        public WdListNumberStyle NumberStyle { get => numberStyle; set => Set(ref numberStyle, value); }
        public string BulletCharacter { get => bulletCharacter; set => Set(ref bulletCharacter, value); }
        /// <summary>
        /// Computed from NumberStyle; the NumberStyle setter announces only NumberStyle, so a
        /// binding on this property is not told when it changes.
        /// </summary>
        [JsonIgnore]
        public bool BulletCharacterIsEnabled => NumberStyle == WdListNumberStyle.wdListNumberStyleBullet;

        public ParagraphFormat ParagraphFormat
        {
            get => paragraphFormat;
            set
            {
                Set(ref paragraphFormat, value);
                // This linking runs even when Set found the same value. The continuation format is
                // created directly in the field, so no PropertyChanged is raised for
                // ContinuationParagraphFormat. A null value is stored as given and also becomes
                // the continuation's link.
                if (continuationParagraphFormat == null)
                    continuationParagraphFormat = new ContinuationParagraphFormat();
                continuationParagraphFormat.NumberingParagraphFormat = value;
            }
        }

        public ContinuationParagraphFormat ContinuationParagraphFormat
        {
            get => continuationParagraphFormat;
            set
            {
                // Null is replaced with a new continuation format, which is then tied to the
                // level's current paragraph format, so the link survives any replacement of the
                // continuation object.
                Set(ref continuationParagraphFormat, value ?? new ContinuationParagraphFormat());
                continuationParagraphFormat.NumberingParagraphFormat = paragraphFormat;
            }
        }

        /// <summary>
        /// Null becomes a new FontPreferences, so Copy can always copy into it.
        /// </summary>
        public FontPreferences FontPreferences { get => fontPreferences; set => Set(ref fontPreferences, value ?? new FontPreferences()); }
        public float TabPosition { get => tabPosition; set => Set(ref tabPosition, value); }
        public float NumberIndent { get => numberIndent; set => Set(ref numberIndent, value); }
        public WdListLevelAlignment NumberAlignment { get => numberAlignment; set => Set(ref numberAlignment, value); }
        public int StartAt { get => startAt; set => Set(ref startAt, value); }
        /// <summary>Word's ResetOnHigher: the level after which this one starts again (0 = never).</summary>
        public int RestartAfterLevel { get => restartAfterLevel; set => Set(ref restartAfterLevel, value); }
        public TrailingCharacter TrailingCharacter { get => trailingCharacter; set => Set(ref trailingCharacter, value); }
        public bool IsBold { get => isBold; set => Set(ref isBold, value); }
        public bool IsItalic { get => isItalic; set => Set(ref isItalic, value); }
        public bool IsUnderlined { get => isUnderlined; set => Set(ref isUnderlined, value); }

        /// <summary>
        /// The number as the first paragraph of each level shows it: "%1.%2" gives "1.1", "(%3)"
        /// with lower roman gives "(i)". Each level's own start value is used, and the other levels'
        /// numbers are shown in this level's style only for this level's own placeholder.
        /// </summary>
        [JsonIgnore]
        public string FirstNumberFormatRepresentation
        {
            get
            {
                // A null or empty format gives an empty preview.
                if (string.IsNullOrEmpty(NumberFormat))
                    return string.Empty;

                var result = new StringBuilder();
                for (int i = 0; i < NumberFormat.Length; i++)
                {
                    // Only a "%" followed by a digit is a placeholder, and only one digit is read,
                    // so in "%10" the 0 is kept as text. A "%" at the end or before any other
                    // character is copied as it is.
                    if (NumberFormat[i] == '%' && i + 1 < NumberFormat.Length && char.IsDigit(NumberFormat[i + 1]))
                    {
                        int level = NumberFormat[i + 1] - '0';
                        // Worked through "%1.%2" at Index 2, StartAt 1, arabic: "%1" is another
                        // level and gives "1", "." is copied, and "%2" is this level and gives
                        // FormatNumber(1) = "1", so the result is "1.1". Every other level's
                        // placeholder is "1", whatever that level's own style or start.
                        result.Append(level == Index ? FormatNumber(StartAt, NumberStyle) : "1");
                        // Skips the digit just consumed.
                        i++;
                    }
                    else
                    {
                        result.Append(NumberFormat[i]);
                    }
                }
                return result.ToString();
            }
        }

        /// <summary>Writes a number in a Word list number style: 3 gives "3", "c", "C", "iii" or "III".</summary>
        public static string FormatNumber(int number, WdListNumberStyle style)
        {
            // Letters and roman numerals come from the helpers in uppercase and are lowered for
            // the lowercase styles. No number style gives an empty string, and any other style,
            // arabic included, falls back to plain digits.
            switch (style)
            {
                case WdListNumberStyle.wdListNumberStyleLowercaseLetter:
                    return Letters(number).ToLowerInvariant();
                case WdListNumberStyle.wdListNumberStyleUppercaseLetter:
                    return Letters(number);
                case WdListNumberStyle.wdListNumberStyleLowercaseRoman:
                    return Roman(number).ToLowerInvariant();
                case WdListNumberStyle.wdListNumberStyleUppercaseRoman:
                    return Roman(number);
                case WdListNumberStyle.wdListNumberStyleNone:
                    return string.Empty;
                default:
                    return number.ToString();
            }
        }

        // Word repeats the letter after z: 27 gives "AA".
        private static string Letters(int number)
        {
            // Zero and negatives have no letter form and come back as digits.
            if (number < 1)
                return number.ToString();
            // Picks the letter by the remainder and the repeat count by the quotient: 3 gives "C",
            // 27 gives 26 % 26 = 0, "A", twice, so "AA", and 53 gives "AAA".
            char letter = (char)('A' + (number - 1) % 26);
            return new string(letter, (number - 1) / 26 + 1);
        }

        private static string Roman(int number)
        {
            if (number < 1)
                return number.ToString();
            // Greedy subtraction from the largest value, with the subtractive pairs listed in
            // place: 14 takes X and then IV, giving "XIV". There is no upper bound, so 4000 gives
            // "MMMM".
            int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
            string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            var result = new StringBuilder();
            for (int i = 0; i < values.Length; i++)
                while (number >= values[i]) { result.Append(numerals[i]); number -= values[i]; }
            return result.ToString();
        }

        /// <summary>Tells the bindings that the level's format and font objects changed within.</summary>
        public void RaisePropertyChangedForComplexProps()
        {
            // Raised by hand because Copy fills the existing objects: their references do not
            // change, so Set never announced them.
            OnPropertyChanged(nameof(ParagraphFormat));
            OnPropertyChanged(nameof(ContinuationParagraphFormat));
            OnPropertyChanged(nameof(FontPreferences));
        }

        /// <summary>Takes every value of the other level into this one's own objects.</summary>
        public void Copy(ParagraphNumberingLevel other)
        {
            // Index is copied as well, so this level also takes other's position.
            Index = other.Index;
            NumberFormat = other.NumberFormat;
            NumberStyle = other.NumberStyle;
            BulletCharacter = other.BulletCharacter;
            TabPosition = other.TabPosition;
            NumberIndent = other.NumberIndent;
            NumberAlignment = other.NumberAlignment;
            StartAt = other.StartAt;
            RestartAfterLevel = other.RestartAfterLevel;
            TrailingCharacter = other.TrailingCharacter;
            IsBold = other.IsBold;
            IsItalic = other.IsItalic;
            IsUnderlined = other.IsUnderlined;
            // These three calls copy into this level's own objects and keep the continuation
            // format's link to this level's paragraph format. The ParagraphFormat call needs that
            // property to be non-null; the constructors ensure this, but a null assignment would
            // undo it.
            FontPreferences.Copy(other.FontPreferences);
            ParagraphFormat.Copy(other.ParagraphFormat);
            ContinuationParagraphFormat.Copy(other.ContinuationParagraphFormat);
        }
    }
}
