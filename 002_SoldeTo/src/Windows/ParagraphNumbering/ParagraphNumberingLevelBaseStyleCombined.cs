/*
 * Wraps a paragraph numbering level together with three named Word styles, so the level's
 * effective formatting can be shown and edited, and later only what differs from those styles is
 * written back. CreateFromLevel resolves the base, level and continuation style names, falling
 * back when a name fails the existence check. It then copies the level and fills its unset values
 * from the styles through SetBaseStyleValuesWhereNull. UpdateOriginal is the reverse step: it
 * copies this object onto OriginalLevel and then clears values that match the styles, so the saved
 * level keeps its own overrides. The calls must come in that order, because UpdateOriginal works
 * on the OriginalLevel that CreateFromLevel stores.
 */
using SoldeTo.Windows.ParagraphNumbering.Model;
using SoldeTo.Util;
using System.Collections.Generic;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows.ParagraphNumbering
{
    public partial class ParagraphNumberingLevelBaseStyleCombined : ParagraphNumberingLevel
    {
        #region Props
        /// <summary>
        /// Name of the style for the level paragraph. CreateFromLevel sets it to the requested name
        /// when that style exists, and otherwise to the resolved base style name.
        /// </summary>
        public string LevelStyleName { get; set; }
        /// <summary>
        /// Name of the style for the continuation paragraph. It is resolved the same way as
        /// LevelStyleName and falls back to the base style name when the requested style does not
        /// exist.
        /// </summary>
        public string ContinuationStyleName { get; set; }
        /// <summary>
        /// Name of the fallback style. CreateFromLevel replaces a base name that fails the
        /// existence check with the standard style name, and the other two names fall back to
        /// whatever this resolves to.
        /// </summary>
        public string BaseStyleName { get; set; }

        private ParagraphFormat levelStyle;
        private ParagraphFormat continuationStyle;
        private ParagraphFormat baseStyle;

        /// <summary>
        /// The dictionary is static, so every instance shares one dictionary for the life of the
        /// process. It maps a string key to a ParagraphFormat and starts out empty.
        /// </summary>
        public static Dictionary<string, ParagraphFormat> CachedStyles { get; set; } = new Dictionary<string, ParagraphFormat>();
        #endregion
        #region Init
        /// <summary>
        /// The level this object was built from. CreateFromLevel stores the caller's object itself,
        /// so UpdateOriginal changes the caller's level. If it is null, UpdateOriginal throws a
        /// NullReferenceException on its first access.
        /// </summary>
        public ParagraphNumberingLevel OriginalLevel { get; set; }
        /// <summary>
        /// Builds the editable combined level. Style names are the only inputs checked here. The
        /// level is stored as OriginalLevel and also passed to Copy, so the result starts with the
        /// level's own values before any style defaults are applied.
        /// </summary>
        public static ParagraphNumberingLevelBaseStyleCombined CreateFromLevel(ParagraphNumberingLevel level, string baseStyle, string levelStyle, string continuationStyle)
        {
            // The base style is resolved first because the other two names fall back to it. For
            // example, if base "A" and level "B" both fail the check, base becomes the standard
            // style name and level becomes that same standard name, not "A".
            if (!ListTemplateUtil.CheckStyleExists(baseStyle))
                baseStyle = Utils.GetStandardStyleName();

            // The instance is created before the remaining checks. Its position does not matter,
            // since the checks only touch the local name variables.
            ParagraphNumberingLevelBaseStyleCombined result = new ParagraphNumberingLevelBaseStyleCombined();

            // This falls back to baseStyle after baseStyle has already been resolved, so the
            // result is always a name that existed or the standard style name.
            if (!ListTemplateUtil.CheckStyleExists(levelStyle))
                levelStyle = baseStyle;

            // The continuation style gets the same fallback as the level style, so the level and
            // continuation paragraphs can both end up on the base style.
            if (!ListTemplateUtil.CheckStyleExists(continuationStyle))
                continuationStyle = baseStyle;
            // It is stored before Copy runs. UpdateOriginal later reads this reference both to
            // capture the old font values and as the target of the write-back.
            result.OriginalLevel = level;

            // The level's own values are copied before the defaults are filled in, so any value
            // the level sets itself wins over the level and continuation styles.
            result.Copy(level);
            // Only the resolved names are stored here, not the names the caller asked for. A
            // replaced name therefore shows up as the base or standard style name.
            result.LevelStyleName = levelStyle;
            result.ContinuationStyleName = continuationStyle;
            result.BaseStyleName = baseStyle;

            // This must run after Copy and after the style names are set. Only values still null
            // or empty after the copy are filled from the level and continuation styles.
            result.SetBaseStyleValuesWhereNull();

            // Unset values are now filled from the styles for the level paragraph, the
            // continuation paragraph and the level's own font. The result therefore shows
            // effective values wherever the styles supply them.
            return result;
        }
        #endregion
        #region Values setters
        /// <summary>
        /// If level does not have its own value, take it from the level style (the continuation
        /// style for the continuation paragraph), the styles UpdateOriginal compares against
        /// </summary>
        public void SetBaseStyleValuesWhereNull()
        {
            /*** paragraph style properties ***/
            if (!ParagraphFormat.FontPreferences.Size.HasValue)
                ParagraphFormat.FontPreferences.Size = LevelStyle.FontPreferences.Size;
            // Each property is filled for the level paragraph and then for the continuation
            // paragraph. The level paragraph takes the level style's value and the continuation
            // paragraph the continuation style's, so an unchanged value is cleared again on save.
            if (!this.ContinuationParagraphFormat.FontPreferences.Size.HasValue)
                this.ContinuationParagraphFormat.FontPreferences.Size = ContinuationStyle.FontPreferences.Size;
            // Name is tested with IsNullOrEmpty, so an empty name counts as unset and takes the
            // level style's name. NameBi below is replaced only when it is null.
            if (string.IsNullOrEmpty(ParagraphFormat.FontPreferences.Name))
                ParagraphFormat.FontPreferences.Name = LevelStyle.FontPreferences.Name;
            if (string.IsNullOrEmpty(this.ContinuationParagraphFormat.FontPreferences.Name))
                ContinuationParagraphFormat.FontPreferences.Name = ContinuationStyle.FontPreferences.Name;
            // A flag that is false is a real setting and is kept. Only null means unset. For
            // example, IsItalic false on the level stays false even when the level style has true.
            if (!ParagraphFormat.FontPreferences.IsItalic.HasValue)
                ParagraphFormat.FontPreferences.IsItalic = LevelStyle.FontPreferences.IsItalic;
            if (!ContinuationParagraphFormat.FontPreferences.IsItalic.HasValue)
                ContinuationParagraphFormat.FontPreferences.IsItalic = ContinuationStyle.FontPreferences.IsItalic;
            if (!ParagraphFormat.FontPreferences.IsBold.HasValue)
                ParagraphFormat.FontPreferences.IsBold = LevelStyle.FontPreferences.IsBold;
            if (!ContinuationParagraphFormat.FontPreferences.IsBold.HasValue)
                ContinuationParagraphFormat.FontPreferences.IsBold = ContinuationStyle.FontPreferences.IsBold;
            if (!ParagraphFormat.FontPreferences.IsAllCaps.HasValue)
                ParagraphFormat.FontPreferences.IsAllCaps = LevelStyle.FontPreferences.IsAllCaps;
            if (!ContinuationParagraphFormat.FontPreferences.IsAllCaps.HasValue)
                ContinuationParagraphFormat.FontPreferences.IsAllCaps = ContinuationStyle.FontPreferences.IsAllCaps;
            if (!ParagraphFormat.FontPreferences.IsSmallCaps.HasValue)
                ParagraphFormat.FontPreferences.IsSmallCaps = LevelStyle.FontPreferences.IsSmallCaps;
            if (!ContinuationParagraphFormat.FontPreferences.IsSmallCaps.HasValue)
                ContinuationParagraphFormat.FontPreferences.IsSmallCaps = ContinuationStyle.FontPreferences.IsSmallCaps;
            // Only null triggers the fallback here, unlike Name above. So whatever non-null NameBi
            // the level holds stays in place.
            if (ParagraphFormat.FontPreferences.NameBi == null)
                ParagraphFormat.FontPreferences.NameBi = LevelStyle.FontPreferences.NameBi;
            if (this.ContinuationParagraphFormat.FontPreferences.NameBi == null)
                ContinuationParagraphFormat.FontPreferences.NameBi = ContinuationStyle.FontPreferences.NameBi;
            if (!ParagraphFormat.FontPreferences.SizeBi.HasValue)
                ParagraphFormat.FontPreferences.SizeBi = LevelStyle.FontPreferences.SizeBi;
            if (!ContinuationParagraphFormat.FontPreferences.SizeBi.HasValue)
                ContinuationParagraphFormat.FontPreferences.SizeBi = ContinuationStyle.FontPreferences.SizeBi;
            if (!ParagraphFormat.FontPreferences.IsBoldBi.HasValue)
                ParagraphFormat.FontPreferences.IsBoldBi = LevelStyle.FontPreferences.IsBoldBi;
            if (!ContinuationParagraphFormat.FontPreferences.IsBoldBi.HasValue)
                ContinuationParagraphFormat.FontPreferences.IsBoldBi = ContinuationStyle.FontPreferences.IsBoldBi;
            if (!ParagraphFormat.FontPreferences.IsItalicBi.HasValue)
                ParagraphFormat.FontPreferences.IsItalicBi = LevelStyle.FontPreferences.IsItalicBi;
            if (!ContinuationParagraphFormat.FontPreferences.IsItalicBi.HasValue)
                ContinuationParagraphFormat.FontPreferences.IsItalicBi = ContinuationStyle.FontPreferences.IsItalicBi;
            // UnderlineType is nullable like the flags. Only a missing value takes the style's
            // underline, and any value the level set is kept.
            if (!ParagraphFormat.FontPreferences.UnderlineType.HasValue)
                ParagraphFormat.FontPreferences.UnderlineType = LevelStyle.FontPreferences.UnderlineType;
            if (!ContinuationParagraphFormat.FontPreferences.UnderlineType.HasValue)
                ContinuationParagraphFormat.FontPreferences.UnderlineType = ContinuationStyle.FontPreferences.UnderlineType;
            // HexColor is replaced only when it is null, for the level paragraph from the level
            // style and for the continuation paragraph from the continuation style.
            if (ParagraphFormat.FontPreferences.HexColor == null)
                ParagraphFormat.FontPreferences.HexColor = LevelStyle.FontPreferences.HexColor;
            if (ContinuationParagraphFormat.FontPreferences.HexColor == null)
                ContinuationParagraphFormat.FontPreferences.HexColor = ContinuationStyle.FontPreferences.HexColor;
            // The spacing and layout values follow the same rule as the font values: a value the
            // level already holds is never overwritten, and each paragraph reads from its own
            // style.
            if (!ParagraphFormat.SpacingBefore.HasValue)
                ParagraphFormat.SpacingBefore = LevelStyle.SpacingBefore;
            if (!ContinuationParagraphFormat.SpacingBefore.HasValue)
                ContinuationParagraphFormat.SpacingBefore = ContinuationStyle.SpacingBefore;
            if (!ParagraphFormat.SpacingBefore.HasValue)
                ParagraphFormat.SpacingBefore = LevelStyle.SpacingBefore;
            if (!ContinuationParagraphFormat.SpacingBefore.HasValue)
                ContinuationParagraphFormat.SpacingBefore = ContinuationStyle.SpacingBefore;
            if (!ParagraphFormat.SpacingAfter.HasValue)
                ParagraphFormat.SpacingAfter = LevelStyle.SpacingAfter;
            if (!ContinuationParagraphFormat.SpacingAfter.HasValue)
                ContinuationParagraphFormat.SpacingAfter = ContinuationStyle.SpacingAfter;
            // Line spacing value and line spacing type are filled independently. A level that set
            // only the value keeps it and takes the type from the style, and the reverse holds as
            // well.
            if (!ParagraphFormat.LineSpacingValue.HasValue)
                ParagraphFormat.LineSpacingValue = LevelStyle.LineSpacingValue;
            if (!ContinuationParagraphFormat.LineSpacingValue.HasValue)
                ContinuationParagraphFormat.LineSpacingValue = ContinuationStyle.LineSpacingValue;
            if (!ParagraphFormat.LineSpacingType.HasValue)
                ParagraphFormat.LineSpacingType = LevelStyle.LineSpacingType;
            if (!ContinuationParagraphFormat.LineSpacingType.HasValue)
                ContinuationParagraphFormat.LineSpacingType = ContinuationStyle.LineSpacingType;
            // Each format gets a right indent from its own style when the level has none. The
            // level paragraph reads LevelStyle and the continuation paragraph reads
            // ContinuationStyle.
            if (!ParagraphFormat.RightIndent.HasValue)
                ParagraphFormat.RightIndent = LevelStyle.RightIndent;
            if (!ContinuationParagraphFormat.RightIndent.HasValue)
                ContinuationParagraphFormat.RightIndent = ContinuationStyle.RightIndent;
            // NoSpaceBetweenParagraphsOfSameStyle is a nullable flag. An explicit false on the
            // level is kept, and only null takes the style's value.
            if (!ParagraphFormat.NoSpaceBetweenParagraphsOfSameStyle.HasValue)
                ParagraphFormat.NoSpaceBetweenParagraphsOfSameStyle = LevelStyle.NoSpaceBetweenParagraphsOfSameStyle;
            if (!ContinuationParagraphFormat.NoSpaceBetweenParagraphsOfSameStyle.HasValue)
                ContinuationParagraphFormat.NoSpaceBetweenParagraphsOfSameStyle = ContinuationStyle.NoSpaceBetweenParagraphsOfSameStyle;
            // The pagination flags below, WindowControl, KeepWithNext, KeepLinesTogether and
            // PageBreakBefore, are each filled independently for both paragraphs. A level can
            // therefore override one and inherit the rest.
            if (!ParagraphFormat.WindowControl.HasValue)
                ParagraphFormat.WindowControl = LevelStyle.WindowControl;
            if (!ContinuationParagraphFormat.WindowControl.HasValue)
                ContinuationParagraphFormat.WindowControl = ContinuationStyle.WindowControl;
            if (!ParagraphFormat.KeepWithNext.HasValue)
                ParagraphFormat.KeepWithNext = LevelStyle.KeepWithNext;
            if (!ContinuationParagraphFormat.KeepWithNext.HasValue)
                ContinuationParagraphFormat.KeepWithNext = ContinuationStyle.KeepWithNext;
            if (!ParagraphFormat.KeepLinesTogether.HasValue)
                ParagraphFormat.KeepLinesTogether = LevelStyle.KeepLinesTogether;
            if (!ContinuationParagraphFormat.KeepLinesTogether.HasValue)
                ContinuationParagraphFormat.KeepLinesTogether = ContinuationStyle.KeepLinesTogether;
            if (!ParagraphFormat.PageBreakBefore.HasValue)
                ParagraphFormat.PageBreakBefore = LevelStyle.PageBreakBefore;
            if (!ContinuationParagraphFormat.PageBreakBefore.HasValue)
                ContinuationParagraphFormat.PageBreakBefore = ContinuationStyle.PageBreakBefore;
            // The alignment flags are filled only for the level paragraph. The continuation
            // paragraph's alignment flags are left as Copy set them, even though UpdateOriginal
            // compares them against the continuation style.
            if (!ParagraphFormat.IsCenterAligned.HasValue)
                ParagraphFormat.IsCenterAligned = LevelStyle.IsCenterAligned;
            // Each alignment flag is filled on its own. If the level set one flag and left the
            // others null, the rest come from the level style.
            if (!ParagraphFormat.IsLeftAligned.HasValue)
                ParagraphFormat.IsLeftAligned = LevelStyle.IsLeftAligned;
            if (!ParagraphFormat.IsRightAligned.HasValue)
                ParagraphFormat.IsRightAligned = LevelStyle.IsRightAligned;
            if (!ParagraphFormat.IsJustifiedAligned.HasValue)
                ParagraphFormat.IsJustifiedAligned = LevelStyle.IsJustifiedAligned;
            // An explicit BordersAreEnabled on the level, whether true or false, skips this whole
            // block. In that case none of the style's border details are copied, and the level's
            // own details stay.
            if (!ParagraphFormat.BordersAreEnabled.HasValue)
            {
                    // After this assignment the flag mirrors the level style. If the style's flag
                    // is itself null, the level's flag stays null and the details below are
                    // skipped.
                    ParagraphFormat.BordersAreEnabled = LevelStyle.BordersAreEnabled;
                    // Border details are copied from the level style only when the level style
                    // turns borders on. If it has borders off, the flag becomes false and the
                    // details stay as they were.
                    if (ParagraphFormat.BordersAreEnabled == true)
                    {
                        // All four sides, the shadow and the four distances are copied together.
                        // The result is the style's complete border, not sides mixed from the
                        // level and the style.
                        ParagraphFormat.LeftBorderLineStyle = LevelStyle.LeftBorderLineStyle;
                        ParagraphFormat.LeftBorderLineWidth = LevelStyle.LeftBorderLineWidth;
                        ParagraphFormat.LeftBorderColor = LevelStyle.LeftBorderColor;
                        ParagraphFormat.TopBorderLineStyle = LevelStyle.TopBorderLineStyle;
                        ParagraphFormat.TopBorderLineWidth = LevelStyle.TopBorderLineWidth;
                        ParagraphFormat.TopBorderColor = LevelStyle.TopBorderColor;
                        ParagraphFormat.RightBorderLineStyle = LevelStyle.RightBorderLineStyle;
                        ParagraphFormat.RightBorderLineWidth = LevelStyle.RightBorderLineWidth;
                        ParagraphFormat.RightBorderColor = LevelStyle.RightBorderColor;
                        ParagraphFormat.BottomBorderLineStyle = LevelStyle.BottomBorderLineStyle;
                        ParagraphFormat.BottomBorderLineWidth = LevelStyle.BottomBorderLineWidth;
                        ParagraphFormat.BottomBorderColor = LevelStyle.BottomBorderColor;
                        ParagraphFormat.BorderHasShadow = LevelStyle.BorderHasShadow;
                        ParagraphFormat.BorderDistanceFromLeft = LevelStyle.BorderDistanceFromLeft;
                        ParagraphFormat.BorderDistanceFromTop = LevelStyle.BorderDistanceFromTop;
                        ParagraphFormat.BorderDistanceFromRight = LevelStyle.BorderDistanceFromRight;
                        ParagraphFormat.BorderDistanceFromBottom = LevelStyle.BorderDistanceFromBottom;
                    }
            }

            // The continuation paragraph gets the same border rule, taken from the continuation
            // style.
            if (!ContinuationParagraphFormat.BordersAreEnabled.HasValue)
            {
                    // The continuation flag takes the continuation style's value. As above, the
                    // details are copied only when the result is true.
                    ContinuationParagraphFormat.BordersAreEnabled = ContinuationStyle.BordersAreEnabled;
                    // An explicit false, or a null from the continuation style, leaves the
                    // continuation border details untouched.
                    if (ContinuationParagraphFormat.BordersAreEnabled == true)
                    {
                        // The continuation style supplies the whole border set here, mirroring the
                        // level paragraph block but reading ContinuationStyle.
                        ContinuationParagraphFormat.LeftBorderLineStyle = ContinuationStyle.LeftBorderLineStyle;
                        ContinuationParagraphFormat.LeftBorderLineWidth = ContinuationStyle.LeftBorderLineWidth;
                        ContinuationParagraphFormat.LeftBorderColor = ContinuationStyle.LeftBorderColor;
                        ContinuationParagraphFormat.TopBorderLineStyle = ContinuationStyle.TopBorderLineStyle;
                        ContinuationParagraphFormat.TopBorderLineWidth = ContinuationStyle.TopBorderLineWidth;
                        ContinuationParagraphFormat.TopBorderColor = ContinuationStyle.TopBorderColor;
                        ContinuationParagraphFormat.RightBorderLineStyle = ContinuationStyle.RightBorderLineStyle;
                        ContinuationParagraphFormat.RightBorderLineWidth = ContinuationStyle.RightBorderLineWidth;
                        ContinuationParagraphFormat.RightBorderColor = ContinuationStyle.RightBorderColor;
                        ContinuationParagraphFormat.BottomBorderLineStyle = ContinuationStyle.BottomBorderLineStyle;
                        ContinuationParagraphFormat.BottomBorderLineWidth = ContinuationStyle.BottomBorderLineWidth;
                        ContinuationParagraphFormat.BottomBorderColor = ContinuationStyle.BottomBorderColor;
                        ContinuationParagraphFormat.BorderHasShadow = ContinuationStyle.BorderHasShadow;
                        ContinuationParagraphFormat.BorderDistanceFromLeft = ContinuationStyle.BorderDistanceFromLeft;
                        ContinuationParagraphFormat.BorderDistanceFromTop = ContinuationStyle.BorderDistanceFromTop;
                        ContinuationParagraphFormat.BorderDistanceFromRight = ContinuationStyle.BorderDistanceFromRight;
                        ContinuationParagraphFormat.BorderDistanceFromBottom = ContinuationStyle.BorderDistanceFromBottom;
                    }
            }

            /*** font preferences ***/
            if (!FontPreferences.Size.HasValue)
                FontPreferences.Size = ParagraphFormat.FontPreferences.Size;
            // From here the level's own font values are filled from the level paragraph's font,
            // which was itself filled from the level style above, so this block must stay after
            // the paragraph block. For example, if the level's IsBold is null, the paragraph's
            // IsBold is null and the level style's is true, both become true.
            if (string.IsNullOrEmpty(FontPreferences.Name))
                FontPreferences.Name = ParagraphFormat.FontPreferences.Name;
            if (!FontPreferences.IsItalic.HasValue)
                FontPreferences.IsItalic = ParagraphFormat.FontPreferences.IsItalic;
            if (!FontPreferences.IsBold.HasValue)
                FontPreferences.IsBold = ParagraphFormat.FontPreferences.IsBold;
            if (!FontPreferences.IsAllCaps.HasValue)
                FontPreferences.IsAllCaps = ParagraphFormat.FontPreferences.IsAllCaps;
            if (!FontPreferences.IsSmallCaps.HasValue)
                FontPreferences.IsSmallCaps = ParagraphFormat.FontPreferences.IsSmallCaps;
            // As with the paragraph fonts, NameBi is replaced only when null, while Name above
            // treats an empty string as unset too.
            if (FontPreferences.NameBi == null)
                FontPreferences.NameBi = ParagraphFormat.FontPreferences.NameBi;
            if (!FontPreferences.SizeBi.HasValue)
                FontPreferences.SizeBi = ParagraphFormat.FontPreferences.SizeBi;
            if (!FontPreferences.IsBoldBi.HasValue)
                FontPreferences.IsBoldBi = ParagraphFormat.FontPreferences.IsBoldBi;
            if (!FontPreferences.IsItalicBi.HasValue)
                FontPreferences.IsItalicBi = ParagraphFormat.FontPreferences.IsItalicBi;
            if (!FontPreferences.UnderlineType.HasValue)
                FontPreferences.UnderlineType = ParagraphFormat.FontPreferences.UnderlineType;
            // HexColor is the last value filled. After this, any value that was still null here is
            // still null, because the paragraph font also had none.
            if (FontPreferences.HexColor == null)
                FontPreferences.HexColor = ParagraphFormat.FontPreferences.HexColor;
        }
        #endregion
        #region Update Original
        /// <summary>
        /// Writes the edited values back into OriginalLevel. Each value equal to its style is then
        /// cleared to null, so the level keeps only its own overrides. SetBaseStyleValuesWhereNull
        /// filled values from these same styles, so a value it filled and nobody changed matches
        /// its style and is cleared again.
        /// </summary>
        public void UpdateOriginal()
        {
            // This is a snapshot of the original level's font values, taken before they are
            // overwritten. The font rules below use it to tell whether the original had a value of
            // its own.
            var oldValues = new FontPreferences();
            // This must run before OriginalLevel.Copy(this). Otherwise oldValues would already
            // hold the edited values, and every old-value test would compare against the new
            // state.
            oldValues.Copy(this.OriginalLevel.FontPreferences);
            // After this copy, OriginalLevel holds this object's values as Copy transfers them.
            // The assignments below then overwrite the font, paragraph and continuation values
            // that can match a style.
            OriginalLevel.Copy(this);

            /*
             * Basically if the style has the same value, don't change the value except if it used to be 9999999,
             * In that case - we're setting it like the style
             */
            var currentParagraphLevelFontPreferences = ParagraphFormat.FontPreferences;
            // This is a local alias of the original level's font. Some lines below write through
            // it, and others write through OriginalLevel.FontPreferences directly.
            var destinationLevelFontPreferences = OriginalLevel.FontPreferences;
            // Worked cases: Size 12 with paragraph 12 and old 9999999 gives null. Size 9999999
            // with paragraph 11 gives 11. Size 14 gives 14. Size 12 with paragraph 12 and an old
            // value of null also gives 12, because only the 9999999 old value clears it.
            destinationLevelFontPreferences.Size = FontPreferences.Size == currentParagraphLevelFontPreferences.Size && oldValues.Size == 9999999 ? (float?)null : FontPreferences.Size == 9999999 ? ParagraphFormat.FontPreferences.Size : FontPreferences.Size;
            // Name follows the Size rule, with an empty string where Size uses 9999999. A name
            // equal to the paragraph's name with an empty old name gives null. An empty current
            // name gives the paragraph's name. Anything else keeps the current name.
            OriginalLevel.FontPreferences.Name = FontPreferences.Name == currentParagraphLevelFontPreferences.Name && oldValues.Name == "" ? (string)null : FontPreferences.Name == "" ? ParagraphFormat.FontPreferences.Name : FontPreferences.Name;
            // A flag is cleared only when it equals the paragraph's flag and the original had none
            // before. For example, IsItalic true, paragraph true and old null gives null, while
            // old false with the same values saves true.
            destinationLevelFontPreferences.IsItalic = FontPreferences.IsItalic == currentParagraphLevelFontPreferences.IsItalic && oldValues.IsItalic == null ? null : FontPreferences.IsItalic;
            destinationLevelFontPreferences.IsBold = FontPreferences.IsBold == currentParagraphLevelFontPreferences.IsBold && oldValues.IsBold == null ? null : FontPreferences.IsBold;
            destinationLevelFontPreferences.IsAllCaps = FontPreferences.IsAllCaps == currentParagraphLevelFontPreferences.IsAllCaps && oldValues.IsAllCaps == null ? null : FontPreferences.IsAllCaps;
            destinationLevelFontPreferences.IsSmallCaps = FontPreferences.IsSmallCaps == currentParagraphLevelFontPreferences.IsSmallCaps && oldValues.IsSmallCaps == null ? null : FontPreferences.IsSmallCaps;
            // NameBi and the values that follow use the same null-based rule as the flags. A value
            // equal to the paragraph's that the original did not set is cleared again.
            OriginalLevel.FontPreferences.NameBi = FontPreferences.NameBi == currentParagraphLevelFontPreferences.NameBi && oldValues.NameBi == null ? null : FontPreferences.NameBi;
            destinationLevelFontPreferences.SizeBi = FontPreferences.SizeBi == currentParagraphLevelFontPreferences.SizeBi && oldValues.SizeBi == null ? null : FontPreferences.SizeBi;
            destinationLevelFontPreferences.IsBoldBi = FontPreferences.IsBoldBi == currentParagraphLevelFontPreferences.IsBoldBi && oldValues.IsBoldBi == null ? null : FontPreferences.IsBoldBi;
            destinationLevelFontPreferences.IsItalicBi = FontPreferences.IsItalicBi == currentParagraphLevelFontPreferences.IsItalicBi && oldValues.IsItalicBi == null ? null : FontPreferences.IsItalicBi;
            // UnderlineType, compared with the paragraph font, returns to null when the original
            // had no underline of its own and the value still matches.
            destinationLevelFontPreferences.UnderlineType = FontPreferences.UnderlineType == currentParagraphLevelFontPreferences.UnderlineType && oldValues.UnderlineType == null ? null : FontPreferences.UnderlineType;
            // HexColor finishes the level-font section. The paragraph and continuation values
            // follow, and they are compared with the styles instead of with old values.
            destinationLevelFontPreferences.HexColor = FontPreferences.HexColor == currentParagraphLevelFontPreferences.HexColor && oldValues.HexColor == null ? null : FontPreferences.HexColor;

            // From here each paragraph value is compared with its style using lifted nullable
            // equality. Null equal to null gives null, 12 against a style of 12 gives null, and 14
            // against 12 saves 14. The original's old value plays no part in these lines.
            OriginalLevel.ParagraphFormat.FontPreferences.Size = this.ParagraphFormat.FontPreferences.Size == LevelStyle.FontPreferences.Size ? null : this.ParagraphFormat.FontPreferences.Size;
            // Continuation values are compared with ContinuationStyle, not LevelStyle, matching
            // where SetBaseStyleValuesWhereNull took them from.
            OriginalLevel.ContinuationParagraphFormat.FontPreferences.Size = this.ContinuationParagraphFormat.FontPreferences.Size == ContinuationStyle.FontPreferences.Size ? null : this.ContinuationParagraphFormat.FontPreferences.Size;
            // Plain string equality is used here, so an empty name against a style whose name is
            // null is saved as empty.
            OriginalLevel.ParagraphFormat.FontPreferences.Name = this.ParagraphFormat.FontPreferences.Name == LevelStyle.FontPreferences.Name ? null : this.ParagraphFormat.FontPreferences.Name;
            OriginalLevel.ContinuationParagraphFormat.FontPreferences.Name = this.ContinuationParagraphFormat.FontPreferences.Name == ContinuationStyle.FontPreferences.Name ? null : this.ContinuationParagraphFormat.FontPreferences.Name;
            OriginalLevel.ParagraphFormat.FontPreferences.IsItalic = this.ParagraphFormat.FontPreferences.IsItalic == LevelStyle.FontPreferences.IsItalic ? null : this.ParagraphFormat.FontPreferences.IsItalic;
            OriginalLevel.ContinuationParagraphFormat.FontPreferences.IsItalic = this.ContinuationParagraphFormat.FontPreferences.IsItalic == ContinuationStyle.FontPreferences.IsItalic ? null : this.ContinuationParagraphFormat.FontPreferences.IsItalic;
            OriginalLevel.ParagraphFormat.FontPreferences.IsBold = this.ParagraphFormat.FontPreferences.IsBold == LevelStyle.FontPreferences.IsBold ? null : this.ParagraphFormat.FontPreferences.IsBold;
            OriginalLevel.ContinuationParagraphFormat.FontPreferences.IsBold = this.ContinuationParagraphFormat.FontPreferences.IsBold == ContinuationStyle.FontPreferences.IsBold ? null : this.ContinuationParagraphFormat.FontPreferences.IsBold;
            OriginalLevel.ParagraphFormat.FontPreferences.IsAllCaps = this.ParagraphFormat.FontPreferences.IsAllCaps == LevelStyle.FontPreferences.IsAllCaps ? null : this.ParagraphFormat.FontPreferences.IsAllCaps;
            OriginalLevel.ContinuationParagraphFormat.FontPreferences.IsAllCaps = this.ContinuationParagraphFormat.FontPreferences.IsAllCaps == ContinuationStyle.FontPreferences.IsAllCaps ? null : this.ContinuationParagraphFormat.FontPreferences.IsAllCaps;
            OriginalLevel.ParagraphFormat.FontPreferences.IsSmallCaps = this.ParagraphFormat.FontPreferences.IsSmallCaps == LevelStyle.FontPreferences.IsSmallCaps ? null : this.ParagraphFormat.FontPreferences.IsSmallCaps;
            OriginalLevel.ContinuationParagraphFormat.FontPreferences.IsSmallCaps = this.ContinuationParagraphFormat.FontPreferences.IsSmallCaps == ContinuationStyle.FontPreferences.IsSmallCaps ? null : this.ContinuationParagraphFormat.FontPreferences.IsSmallCaps;
            OriginalLevel.ParagraphFormat.FontPreferences.NameBi = this.ParagraphFormat.FontPreferences.NameBi == LevelStyle.FontPreferences.NameBi ? null : this.ParagraphFormat.FontPreferences.NameBi;
            OriginalLevel.ContinuationParagraphFormat.FontPreferences.NameBi = this.ContinuationParagraphFormat.FontPreferences.NameBi == ContinuationStyle.FontPreferences.NameBi ? null : this.ContinuationParagraphFormat.FontPreferences.NameBi;
            OriginalLevel.ParagraphFormat.FontPreferences.SizeBi = this.ParagraphFormat.FontPreferences.SizeBi == LevelStyle.FontPreferences.SizeBi ? null : this.ParagraphFormat.FontPreferences.SizeBi;
            OriginalLevel.ContinuationParagraphFormat.FontPreferences.SizeBi = this.ContinuationParagraphFormat.FontPreferences.SizeBi == ContinuationStyle.FontPreferences.SizeBi ? null : this.ContinuationParagraphFormat.FontPreferences.SizeBi;
            OriginalLevel.ParagraphFormat.FontPreferences.IsBoldBi = this.ParagraphFormat.FontPreferences.IsBoldBi == LevelStyle.FontPreferences.IsBoldBi ? null : this.ParagraphFormat.FontPreferences.IsBoldBi;
            OriginalLevel.ContinuationParagraphFormat.FontPreferences.IsBoldBi = this.ContinuationParagraphFormat.FontPreferences.IsBoldBi == ContinuationStyle.FontPreferences.IsBoldBi ? null : this.ContinuationParagraphFormat.FontPreferences.IsBoldBi;
            OriginalLevel.ParagraphFormat.FontPreferences.IsItalicBi = this.ParagraphFormat.FontPreferences.IsItalicBi == LevelStyle.FontPreferences.IsItalicBi ? null : this.ParagraphFormat.FontPreferences.IsItalicBi;
            OriginalLevel.ContinuationParagraphFormat.FontPreferences.IsItalicBi = this.ContinuationParagraphFormat.FontPreferences.IsItalicBi == ContinuationStyle.FontPreferences.IsItalicBi ? null : this.ContinuationParagraphFormat.FontPreferences.IsItalicBi;
            OriginalLevel.ParagraphFormat.FontPreferences.UnderlineType = this.ParagraphFormat.FontPreferences.UnderlineType == LevelStyle.FontPreferences.UnderlineType ? null : this.ParagraphFormat.FontPreferences.UnderlineType;
            OriginalLevel.ContinuationParagraphFormat.FontPreferences.UnderlineType = this.ContinuationParagraphFormat.FontPreferences.UnderlineType == ContinuationStyle.FontPreferences.UnderlineType ? null : this.ContinuationParagraphFormat.FontPreferences.UnderlineType;
            OriginalLevel.ParagraphFormat.FontPreferences.HexColor = this.ParagraphFormat.FontPreferences.HexColor == LevelStyle.FontPreferences.HexColor ? null : this.ParagraphFormat.FontPreferences.HexColor;
            OriginalLevel.ContinuationParagraphFormat.FontPreferences.HexColor = this.ContinuationParagraphFormat.FontPreferences.HexColor == ContinuationStyle.FontPreferences.HexColor ? null : this.ContinuationParagraphFormat.FontPreferences.HexColor;

            // Spacing follows the same rule: before-spacing equal to the style becomes null, and a
            // different value is saved.
            OriginalLevel.ParagraphFormat.SpacingBefore = this.ParagraphFormat.SpacingBefore == LevelStyle.SpacingBefore ? null : this.ParagraphFormat.SpacingBefore;
            OriginalLevel.ContinuationParagraphFormat.SpacingBefore = this.ContinuationParagraphFormat.SpacingBefore == ContinuationStyle.SpacingBefore ? null : this.ContinuationParagraphFormat.SpacingBefore;
            OriginalLevel.ParagraphFormat.SpacingBefore = this.ParagraphFormat.SpacingBefore == LevelStyle.SpacingBefore ? null : this.ParagraphFormat.SpacingBefore;
            OriginalLevel.ContinuationParagraphFormat.SpacingBefore = this.ContinuationParagraphFormat.SpacingBefore == ContinuationStyle.SpacingBefore ? null : this.ContinuationParagraphFormat.SpacingBefore;
            // After-spacing is compared with its own style value, so before and after spacing can
            // be cleared independently.
            OriginalLevel.ParagraphFormat.SpacingAfter = this.ParagraphFormat.SpacingAfter == LevelStyle.SpacingAfter ? null : this.ParagraphFormat.SpacingAfter;
            OriginalLevel.ContinuationParagraphFormat.SpacingAfter = this.ContinuationParagraphFormat.SpacingAfter == ContinuationStyle.SpacingAfter ? null : this.ContinuationParagraphFormat.SpacingAfter;
            // Line spacing value and type are compared independently. A level whose value matches
            // the style but whose type differs saves only the type.
            OriginalLevel.ParagraphFormat.LineSpacingValue = this.ParagraphFormat.LineSpacingValue == LevelStyle.LineSpacingValue ? null : this.ParagraphFormat.LineSpacingValue;
            OriginalLevel.ContinuationParagraphFormat.LineSpacingValue = this.ContinuationParagraphFormat.LineSpacingValue == ContinuationStyle.LineSpacingValue ? null : this.ContinuationParagraphFormat.LineSpacingValue;
            OriginalLevel.ParagraphFormat.LineSpacingType = this.ParagraphFormat.LineSpacingType == LevelStyle.LineSpacingType ? null : this.ParagraphFormat.LineSpacingType;
            OriginalLevel.ContinuationParagraphFormat.LineSpacingType = this.ContinuationParagraphFormat.LineSpacingType == ContinuationStyle.LineSpacingType ? null : this.ContinuationParagraphFormat.LineSpacingType;
            // The right indent is cleared when it equals the style's indent, for example 0 against
            // 0, and kept otherwise.
            OriginalLevel.ParagraphFormat.RightIndent = this.ParagraphFormat.RightIndent == LevelStyle.RightIndent ? null : this.ParagraphFormat.RightIndent;
            OriginalLevel.ContinuationParagraphFormat.RightIndent = this.ContinuationParagraphFormat.RightIndent == ContinuationStyle.RightIndent ? null : this.ContinuationParagraphFormat.RightIndent;
            // For nullable flags, false against a style of true is saved as false, and true
            // against true is cleared.
            OriginalLevel.ParagraphFormat.NoSpaceBetweenParagraphsOfSameStyle = this.ParagraphFormat.NoSpaceBetweenParagraphsOfSameStyle == LevelStyle.NoSpaceBetweenParagraphsOfSameStyle ? null : this.ParagraphFormat.NoSpaceBetweenParagraphsOfSameStyle;
            OriginalLevel.ContinuationParagraphFormat.NoSpaceBetweenParagraphsOfSameStyle = this.ContinuationParagraphFormat.NoSpaceBetweenParagraphsOfSameStyle == ContinuationStyle.NoSpaceBetweenParagraphsOfSameStyle ? null : this.ContinuationParagraphFormat.NoSpaceBetweenParagraphsOfSameStyle;
            // The pagination flags are compared one by one, so only those that differ from the
            // style remain on the saved level.
            OriginalLevel.ParagraphFormat.WindowControl = this.ParagraphFormat.WindowControl == LevelStyle.WindowControl ? null : this.ParagraphFormat.WindowControl;
            OriginalLevel.ContinuationParagraphFormat.WindowControl = this.ContinuationParagraphFormat.WindowControl == ContinuationStyle.WindowControl ? null : this.ContinuationParagraphFormat.WindowControl;
            OriginalLevel.ParagraphFormat.KeepWithNext = this.ParagraphFormat.KeepWithNext == LevelStyle.KeepWithNext ? null : this.ParagraphFormat.KeepWithNext;
            OriginalLevel.ContinuationParagraphFormat.KeepWithNext = this.ContinuationParagraphFormat.KeepWithNext == ContinuationStyle.KeepWithNext ? null : this.ContinuationParagraphFormat.KeepWithNext;
            OriginalLevel.ParagraphFormat.KeepLinesTogether = this.ParagraphFormat.KeepLinesTogether == LevelStyle.KeepLinesTogether ? null : this.ParagraphFormat.KeepLinesTogether;
            OriginalLevel.ContinuationParagraphFormat.KeepLinesTogether = this.ContinuationParagraphFormat.KeepLinesTogether == ContinuationStyle.KeepLinesTogether ? null : this.ContinuationParagraphFormat.KeepLinesTogether;
            // PageBreakBefore is saved only when it differs from the style, for example true
            // against a style of false.
            OriginalLevel.ParagraphFormat.PageBreakBefore = this.ParagraphFormat.PageBreakBefore == LevelStyle.PageBreakBefore ? null : this.ParagraphFormat.PageBreakBefore;
            OriginalLevel.ContinuationParagraphFormat.PageBreakBefore = this.ContinuationParagraphFormat.PageBreakBefore == ContinuationStyle.PageBreakBefore ? null : this.ContinuationParagraphFormat.PageBreakBefore;
            // Each alignment flag is compared on its own. For example, with a style of left true
            // and center false, a level of center true and left false saves both values.
            OriginalLevel.ParagraphFormat.IsCenterAligned = this.ParagraphFormat.IsCenterAligned == LevelStyle.IsCenterAligned ? null : this.ParagraphFormat.IsCenterAligned;
            // The continuation alignment flags are compared with ContinuationStyle just like the
            // others, even though SetBaseStyleValuesWhereNull did not fill them.
            OriginalLevel.ContinuationParagraphFormat.IsCenterAligned = this.ContinuationParagraphFormat.IsCenterAligned == ContinuationStyle.IsCenterAligned ? null : this.ContinuationParagraphFormat.IsCenterAligned;
            OriginalLevel.ParagraphFormat.IsLeftAligned = this.ParagraphFormat.IsLeftAligned == LevelStyle.IsLeftAligned ? null : this.ParagraphFormat.IsLeftAligned;
            OriginalLevel.ContinuationParagraphFormat.IsLeftAligned = this.ContinuationParagraphFormat.IsLeftAligned == ContinuationStyle.IsLeftAligned ? null : this.ContinuationParagraphFormat.IsLeftAligned;
            OriginalLevel.ParagraphFormat.IsRightAligned = this.ParagraphFormat.IsRightAligned == LevelStyle.IsRightAligned ? null : this.ParagraphFormat.IsRightAligned;
            OriginalLevel.ContinuationParagraphFormat.IsRightAligned = this.ContinuationParagraphFormat.IsRightAligned == ContinuationStyle.IsRightAligned ? null : this.ContinuationParagraphFormat.IsRightAligned;
            OriginalLevel.ParagraphFormat.IsJustifiedAligned = this.ParagraphFormat.IsJustifiedAligned == LevelStyle.IsJustifiedAligned ? null : this.ParagraphFormat.IsJustifiedAligned;
            OriginalLevel.ContinuationParagraphFormat.IsJustifiedAligned = this.ContinuationParagraphFormat.IsJustifiedAligned == ContinuationStyle.IsJustifiedAligned ? null : this.ContinuationParagraphFormat.IsJustifiedAligned;

            // The borders flag is cleared only when it equals the style and is false. So true is
            // saved even when the style is also true, false against a style of true is saved, and
            // null against a null style stays null.
            OriginalLevel.ParagraphFormat.BordersAreEnabled = this.ParagraphFormat.BordersAreEnabled == LevelStyle.BordersAreEnabled && false == this.ParagraphFormat.BordersAreEnabled ? null : this.ParagraphFormat.BordersAreEnabled;
            // Border details are written only when the saved flag is true. Otherwise the original
            // keeps whatever details Copy left on it.
            if (OriginalLevel.ParagraphFormat.BordersAreEnabled == true)
            {
                // The details come from this object, not from the style. A level with borders on
                // therefore saves its full border set, even when every side matches the style.
                OriginalLevel.ParagraphFormat.LeftBorderLineStyle = this.ParagraphFormat.LeftBorderLineStyle;
                OriginalLevel.ParagraphFormat.LeftBorderLineWidth = this.ParagraphFormat.LeftBorderLineWidth;
                OriginalLevel.ParagraphFormat.LeftBorderColor = this.ParagraphFormat.LeftBorderColor;
                OriginalLevel.ParagraphFormat.TopBorderLineStyle = this.ParagraphFormat.TopBorderLineStyle;
                OriginalLevel.ParagraphFormat.TopBorderLineWidth = this.ParagraphFormat.TopBorderLineWidth;
                OriginalLevel.ParagraphFormat.TopBorderColor = this.ParagraphFormat.TopBorderColor;
                OriginalLevel.ParagraphFormat.RightBorderLineStyle = this.ParagraphFormat.RightBorderLineStyle;
                OriginalLevel.ParagraphFormat.RightBorderLineWidth = this.ParagraphFormat.RightBorderLineWidth;
                OriginalLevel.ParagraphFormat.RightBorderColor = this.ParagraphFormat.RightBorderColor;
                OriginalLevel.ParagraphFormat.BottomBorderLineStyle = this.ParagraphFormat.BottomBorderLineStyle;
                OriginalLevel.ParagraphFormat.BottomBorderLineWidth = this.ParagraphFormat.BottomBorderLineWidth;
                OriginalLevel.ParagraphFormat.BottomBorderColor = this.ParagraphFormat.BottomBorderColor;
                OriginalLevel.ParagraphFormat.BorderHasShadow = this.ParagraphFormat.BorderHasShadow;
                OriginalLevel.ParagraphFormat.BorderDistanceFromLeft = this.ParagraphFormat.BorderDistanceFromLeft;
                OriginalLevel.ParagraphFormat.BorderDistanceFromTop = this.ParagraphFormat.BorderDistanceFromTop;
                OriginalLevel.ParagraphFormat.BorderDistanceFromRight = this.ParagraphFormat.BorderDistanceFromRight;
                OriginalLevel.ParagraphFormat.BorderDistanceFromBottom = this.ParagraphFormat.BorderDistanceFromBottom;
            }

            // The continuation border flag follows the same rule against ContinuationStyle. A
            // matching false becomes null, while true or a differing value is saved.
            OriginalLevel.ContinuationParagraphFormat.BordersAreEnabled = this.ContinuationParagraphFormat.BordersAreEnabled == ContinuationStyle.BordersAreEnabled && false == this.ContinuationParagraphFormat.BordersAreEnabled ? null : this.ContinuationParagraphFormat.BordersAreEnabled;
            // As with the level paragraph, continuation border details are written only when the
            // saved flag is true.
            if (OriginalLevel.ContinuationParagraphFormat.BordersAreEnabled == true)
            {
                // The whole continuation border set is copied from this object, sides, shadow and
                // distances together, so the saved border is never partly from the style.
                OriginalLevel.ContinuationParagraphFormat.LeftBorderLineStyle = this.ContinuationParagraphFormat.LeftBorderLineStyle;
                OriginalLevel.ContinuationParagraphFormat.LeftBorderLineWidth = this.ContinuationParagraphFormat.LeftBorderLineWidth;
                OriginalLevel.ContinuationParagraphFormat.LeftBorderColor = this.ContinuationParagraphFormat.LeftBorderColor;
                OriginalLevel.ContinuationParagraphFormat.TopBorderLineStyle = this.ContinuationParagraphFormat.TopBorderLineStyle;
                OriginalLevel.ContinuationParagraphFormat.TopBorderLineWidth = this.ContinuationParagraphFormat.TopBorderLineWidth;
                OriginalLevel.ContinuationParagraphFormat.TopBorderColor = this.ContinuationParagraphFormat.TopBorderColor;
                OriginalLevel.ContinuationParagraphFormat.RightBorderLineStyle = this.ContinuationParagraphFormat.RightBorderLineStyle;
                OriginalLevel.ContinuationParagraphFormat.RightBorderLineWidth = this.ContinuationParagraphFormat.RightBorderLineWidth;
                OriginalLevel.ContinuationParagraphFormat.RightBorderColor = this.ContinuationParagraphFormat.RightBorderColor;
                OriginalLevel.ContinuationParagraphFormat.BottomBorderLineStyle = this.ContinuationParagraphFormat.BottomBorderLineStyle;
                OriginalLevel.ContinuationParagraphFormat.BottomBorderLineWidth = this.ContinuationParagraphFormat.BottomBorderLineWidth;
                OriginalLevel.ContinuationParagraphFormat.BottomBorderColor = this.ContinuationParagraphFormat.BottomBorderColor;
                OriginalLevel.ContinuationParagraphFormat.BorderHasShadow = this.ContinuationParagraphFormat.BorderHasShadow;
                OriginalLevel.ContinuationParagraphFormat.BorderDistanceFromLeft = this.ContinuationParagraphFormat.BorderDistanceFromLeft;
                OriginalLevel.ContinuationParagraphFormat.BorderDistanceFromTop = this.ContinuationParagraphFormat.BorderDistanceFromTop;
                OriginalLevel.ContinuationParagraphFormat.BorderDistanceFromRight = this.ContinuationParagraphFormat.BorderDistanceFromRight;
                OriginalLevel.ContinuationParagraphFormat.BorderDistanceFromBottom = this.ContinuationParagraphFormat.BorderDistanceFromBottom;
            }
        }
        #endregion
    }
}
