/*
 * Finds numbering schemes by name, saves the last used one, checks whether a style alias prefix is
 * taken, and copies a Word list template's level settings back into a scheme model.
 * SyncParagraphNumberingLevelsWithListTemplate walks the scheme's levels and drops those the
 * template cannot back. It passes each remaining level to
 * SyncParagraphNumberingLevelWithListLevel, which reads the number format, positions, trailing
 * character, restart rules and font from the list level, and paragraph formats from the linked and
 * continuation styles. The per-level continuation flag decides whether the scheme keeps
 * CreateContinuationParagraphStyles, and COM objects are released along the way.
 */
using System;
using SoldeTo.Common;
using SoldeTo.Windows.ParagraphNumbering.Model;
using SoldeTo.Windows.ParagraphNumbering.Model.Enums;
using SoldeTo.Windows.ParagraphNumbering.Repositories;
using Microsoft.Office.Interop.Word;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Application = Microsoft.Office.Interop.Word.Application;
using Utils = SoldeTo.Util.Utils;

namespace SoldeTo.Windows.ParagraphNumbering.Util
{
    public partial class ParagraphNumberingSchemeManager
    {
        /// <summary>
        /// Depth-first search that returns the category path from this category down to the one
        /// holding the scheme, together with the scheme, or null. A category's own schemes are
        /// checked before its nested categories, so a shallower match wins, and among siblings the
        /// first match wins. Example: root R holds category A, which holds scheme "X". A's call
        /// returns ([A], X), and R puts itself in front to give ([R, A], X). Names are compared
        /// with ==, so the match is exact and case-sensitive.
        /// </summary>
        private KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme>? GetFirmSchemeFromCategory(ParagraphNumberingSchemeCategory category, string schemeName)
        {
            foreach (var scheme in category.ParagraphNumberingSchemes)
            {
                if (scheme.Name == schemeName)
                {
                    return new KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme>(new List<ParagraphNumberingSchemeCategory> {category}, scheme);
                }
            }
            foreach (var nestedCategory in category.NestedParagraphNumberingSchemeCategory)
            {
                var result = GetFirmSchemeFromCategory(nestedCategory, schemeName);
                if (result != null)
                {
                    var list = new List<ParagraphNumberingSchemeCategory> {category};
                    list.AddRange(result.Value.Key);
                    return new KeyValuePair<List<ParagraphNumberingSchemeCategory>, ParagraphNumberingScheme>(list, result.Value.Value);
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search of SyncedParagraphNumberingSchemes that returns the first scheme whose
        /// name matches exactly, or null if none does.
        /// </summary>
        private ParagraphNumberingScheme GetPersonalScheme(string schemeName)
        {
            foreach (var scheme in this.SyncedParagraphNumberingSchemes)
            {
                if (scheme.Name == schemeName)
                {
                    return scheme;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the scheme's Name is recorded, not the scheme object, so any later lookup of the
        /// last used scheme has to go by name.
        /// </summary>
        public void SetLastUsedParagraphNumberingScheme(ParagraphNumberingScheme selectedParagraphNumberingScheme)
        {
            // Store most recently used scheme
            ParagraphNumberingSettingRepository.Instance.LastUsedParagraphNumberingSchemeName =
                selectedParagraphNumberingScheme.Name;
            ParagraphNumberingSettingRepository.Instance.Store();
        }

        /// <summary>
        /// Exact, case-sensitive comparison that returns true as soon as any scheme from
        /// GetAllParagraphNumberingSchemes has the same prefix.
        /// </summary>
        public bool IsStyleAliasPrefixInUse(string styleAliasPrefix)
        {
            foreach (var existingScheme in GetAllParagraphNumberingSchemes())
            {
                if (existingScheme.StyleAliasPrefix == styleAliasPrefix)
                    return true;
            }

            return false;
        }

        private void RemoveActiveDocumentParagraphNumberingSchemes()
        {
            // Clears the existing collection in place, so any code holding the same collection
            // reference also sees it empty.
            this.ActiveDocumentParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Clear();
        }

        /// <summary>
        /// Returns true on success and false if any exception is thrown. The exception is
        /// swallowed, and changes already made to the scheme stay in place.
        /// </summary>
        public static bool SyncParagraphNumberingLevelsWithListTemplate(ParagraphNumberingScheme paragraphNumberingScheme, ListTemplate listTemplate, Document fromDocument = null)
        {
            try
            {
                // Removals wait until after the loop so the level collection is not changed while
                // it is being enumerated.
                var paragraphNumberingLevelsToRemove = new List<ParagraphNumberingLevel>();
                // Becomes true once any synced level reports a continuation style. Levels that are
                // skipped or removed never set it.
                var wasLevelSynced = false;
                foreach (var paragraphNumberingLevel in paragraphNumberingScheme.ParagraphNumberingLevels)
                {
                    // Word list levels are indexed from 1, so a level is valid up to Index ==
                    // Count. Against a 9-level template, the level with Index 10 is removed.
                    if (paragraphNumberingLevel.Index > listTemplate.ListLevels.Count)
                    {
                        // Mark Numbers Level for removal
                        paragraphNumberingLevelsToRemove.Add(paragraphNumberingLevel);
                    }
                    else
                    {
                        var listLevel = listTemplate.ListLevels[paragraphNumberingLevel.Index];
                        // Mark for removal if level style is not set
                        if (string.IsNullOrWhiteSpace(listLevel.LinkedStyle))
                        {
                            paragraphNumberingLevelsToRemove.Add(paragraphNumberingLevel);
                            // A level without a linked style is removed without syncing, so it has
                            // no effect on the continuation flag.
                            continue;
                        }
                        bool hasContinuationStyle;
                        SyncParagraphNumberingLevelWithListLevel(paragraphNumberingScheme, paragraphNumberingLevel, listLevel, out hasContinuationStyle, fromDocument);
                        wasLevelSynced |= hasContinuationStyle;
                        Marshal.ReleaseComObject(listLevel);
                    }
                }

                // If there are NO levels with continuation styles then set CreateContinuationParagraphStyles to false
                if (!wasLevelSynced)
                {
                    // This only ever turns the setting off. It also turns off when every level was
                    // removed, because nothing was synced.
                    paragraphNumberingScheme.CreateContinuationParagraphStyles = false;
                }

                foreach (var paragraphNumberingLevel in paragraphNumberingLevelsToRemove)
                {
                    paragraphNumberingScheme.ParagraphNumberingLevels.Remove(paragraphNumberingLevel);
                }
                // Only the ListLevels collection is released here, and the caller still holds
                // listTemplate itself.
                Marshal.ReleaseComObject(listTemplate.ListLevels);
                // Clone to keep track of last synced Numbers Scheme with List Template
                if (paragraphNumberingScheme.OriginalScheme == null)
                {
                    // The snapshot is taken once, after levels are removed and synced. Later syncs
                    // keep the first snapshot because OriginalScheme is no longer null.
                    paragraphNumberingScheme.OriginalScheme = paragraphNumberingScheme.Clone();
                }

                return true; // success
            }
            catch (Exception)
            {
                /* ignored */
            }
            return false; // error
        }

        /// <summary>
        /// The out flag starts true and becomes false only when neither continuation style name
        /// resolves to a style.
        /// </summary>
        public static void SyncParagraphNumberingLevelWithListLevel(ParagraphNumberingScheme numberingScheme, ParagraphNumberingLevel numberingLevel, ListLevel listLevel, out bool hasContinuationStyle, Document fromDocument = null)
        {
            hasContinuationStyle = true;

            numberingLevel.NumberStyle = listLevel.NumberStyle;
            if (numberingLevel.NumberStyle != WdListNumberStyle.wdListNumberStyleBullet)
            {
                // Character Mask/Character
                numberingLevel.NumberFormat = listLevel.NumberFormat;
            }
            else
            {
                // Character
                numberingLevel.BulletCharacter = listLevel.NumberFormat;
                // For bullets, the Word format string holds the bullet itself, so it moves to
                // BulletCharacter and NumberFormat becomes a placeholder built from the index, for
                // example "%3" for level 3.
                numberingLevel.NumberFormat = $"%{numberingLevel.Index}";
            }
            // Sync TabPosition
            numberingLevel.TabPosition = app.PointsToInches(listLevel.TabPosition);
            // Sync Alignment
            numberingLevel.NumberAlignment = listLevel.Alignment;
            // Sync NumberIndent
            numberingLevel.NumberIndent = app.PointsToInches(listLevel.NumberPosition);

            // There is no default branch, so any other trailing value leaves the level's
            // TrailingCharacter unchanged.
            switch (listLevel.TrailingCharacter)
            {
                case WdTrailingCharacter.wdTrailingTab:
                    numberingLevel.TrailingCharacter = TrailingCharacter.TAB;
                    break;
                case WdTrailingCharacter.wdTrailingSpace:
                    numberingLevel.TrailingCharacter = TrailingCharacter.SPACE;
                    break;
                case WdTrailingCharacter.wdTrailingNone:
                    // Word has no new-line trailing value, so the first list in fromDocument that
                    // uses this scheme's template is checked. NONE becomes NEW_LINE only if that
                    // list uses a new line at this level.
                    var firstListUsingListTemplate = ListTemplateUtil.GetFirstListUsingListTemplate(ListTemplateUtil.GetListTemplateName(numberingScheme), fromDocument);
                    numberingLevel.TrailingCharacter = TrailingCharacter.NONE;
                    if (firstListUsingListTemplate != null)
                    {
                        if (ListTemplateUtil.IsListUsingNewLine(firstListUsingListTemplate, numberingLevel.Index))
                        {
                            numberingLevel.TrailingCharacter = TrailingCharacter.NEW_LINE;
                        }
                        else
                        {
                            Marshal.ReleaseComObject(firstListUsingListTemplate);
                        }
                    }
                    break;
            }

            // Sync Restart Numbering
            numberingLevel.StartAt = listLevel.StartAt;
            numberingLevel.RestartAfterLevel = listLevel.ResetOnHigher;

            // Sync Font properties from List
            numberingLevel.FontPreferences.Name = listLevel.Font.Name;
            numberingLevel.FontPreferences.Size = listLevel.Font.Size;
            // Word font flags use -1 for true. Any other value, including the 9999999 checked
            // further down, reads as false here.
            numberingLevel.FontPreferences.IsItalic = listLevel.Font.Italic == -1;
            numberingLevel.FontPreferences.IsBold = listLevel.Font.Bold == -1;
            numberingLevel.FontPreferences.IsAllCaps = listLevel.Font.AllCaps == -1;
            numberingLevel.FontPreferences.IsSmallCaps = listLevel.Font.SmallCaps == -1;

            numberingLevel.FontPreferences.NameBi = listLevel.Font.NameBi;
            numberingLevel.FontPreferences.SizeBi = listLevel.Font.SizeBi;
            numberingLevel.FontPreferences.IsBoldBi = listLevel.Font.BoldBi == -1;
            numberingLevel.FontPreferences.IsItalicBi = listLevel.Font.ItalicBi == -1;

            numberingLevel.FontPreferences.UnderlineType = Utils.GetValidUnderlineValue(listLevel.Font.Underline);
            numberingLevel.FontPreferences.HexColor = FontUtil.ConvertWdColorToHex(listLevel.Font.Color);

            // These level flags are set straight from the list font. Unlike FontPreferences, they
            // are not cleared by the differences pass or the reset checks below.
            numberingLevel.IsBold = listLevel.Font.Bold == -1;
            numberingLevel.IsItalic = listLevel.Font.Italic == -1;
            numberingLevel.IsUnderlined = Utils.GetValidUnderlineValue(listLevel.Font.Underline) != WdUnderline.wdUnderlineNone;

            // ListTemplate initialized TabPosition is 9.999999E+06. Similar to a sentinel value TabPosition = 0.5 will be set as default to avoid setting the tabposition to a very large value
            if (listLevel.TabPosition == 9.999999E+06f)
            {
                // Set it to 0.5
                numberingLevel.TabPosition = 0.5f;
            }

            Marshal.ReleaseComObject(listLevel.Font);

            // The linked style name is expanded to the full name for this scheme before the
            // lookup. A null result skips the differences pass and the release further down.
            var paragraphStyle = ListTemplateUtil.GetParagraphStyleByName(ListTemplateUtil.EnsureFullParagraphStyleName(listLevel.LinkedStyle, numberingScheme), fromDocument);

            // Sync ParagraphFormat Properties based on Paragraph Style
            SyncParagraphFormatWithStyle(numberingScheme, numberingLevel.ParagraphFormat, paragraphStyle, false, fromDocument);
            // With SyncOnlyDifferences, any font value equal to the paragraph style's is set to
            // null, so the level keeps only overrides. Example: list font Arial and style font
            // Arial sets Name to null, while list bold -1 and style bold 0 keeps IsBold true.
            if (numberingScheme.SyncOnlyDifferences && paragraphStyle != null)
            {
                if (numberingLevel.FontPreferences.Name == paragraphStyle.Font.Name)
                    numberingLevel.FontPreferences.Name = null;
                if (numberingLevel.FontPreferences.IsItalic == (paragraphStyle.Font.Italic == -1))
                    numberingLevel.FontPreferences.IsItalic = null;
                if (numberingLevel.FontPreferences.IsBold == (paragraphStyle.Font.Bold == -1))
                    numberingLevel.FontPreferences.IsBold = null;
                if (numberingLevel.FontPreferences.IsAllCaps == (paragraphStyle.Font.AllCaps == -1))
                    numberingLevel.FontPreferences.IsAllCaps = null;
                if (numberingLevel.FontPreferences.IsSmallCaps == (paragraphStyle.Font.SmallCaps == -1))
                    numberingLevel.FontPreferences.IsSmallCaps = null;

                if (numberingLevel.FontPreferences.Size == paragraphStyle.Font.Size)
                    numberingLevel.FontPreferences.Size = null;
                if (numberingLevel.FontPreferences.NameBi == paragraphStyle.Font.NameBi)
                    numberingLevel.FontPreferences.NameBi = null;
                if (numberingLevel.FontPreferences.SizeBi == paragraphStyle.Font.SizeBi)
                    numberingLevel.FontPreferences.SizeBi = null;
                if (numberingLevel.FontPreferences.IsItalicBi == (paragraphStyle.Font.ItalicBi == -1))
                    numberingLevel.FontPreferences.IsItalicBi = null;
                if (numberingLevel.FontPreferences.IsBoldBi == (paragraphStyle.Font.BoldBi == -1))
                    numberingLevel.FontPreferences.IsBoldBi = null;

                // Underline and color are compared as raw Word values from both fonts, not as the
                // converted underline type or hex string stored above.
                if (listLevel.Font.Underline == paragraphStyle.Font.Underline)
                    numberingLevel.FontPreferences.UnderlineType = null;

                if (listLevel.Font.Color == paragraphStyle.Font.Color)
                    numberingLevel.FontPreferences.HexColor = null;
            }

            // Nullify FontPreferences if restored to default values
            if (listLevel.Font.Italic == 9999999)
                numberingLevel.FontPreferences.IsItalic = null;
            // These checks run after the differences pass, so a value of 9999999 clears the
            // preference whatever the style comparison decided.
            if (listLevel.Font.Bold == 9999999)
                numberingLevel.FontPreferences.IsBold = null;
            if (listLevel.Font.AllCaps == 9999999)
                numberingLevel.FontPreferences.IsAllCaps = null;
            if (listLevel.Font.SmallCaps == 9999999)
                numberingLevel.FontPreferences.IsSmallCaps = null;
            if (listLevel.Font.BoldBi == 9999999)
                numberingLevel.FontPreferences.IsBoldBi = null;
            if (listLevel.Font.ItalicBi == 9999999)
                numberingLevel.FontPreferences.IsItalicBi = null;
            // Color is compared through its string form, so it is cleared only when the value
            // prints as 9999999.
            if (listLevel.Font.Color.ToString() == "9999999")
                numberingLevel.FontPreferences.HexColor = null;

            if (paragraphStyle != null)
            {
                // The style is released only after both the format sync and the differences pass
                // have finished using it.
                Marshal.ReleaseComObject(paragraphStyle);
            }

            // Do not copy if continuation style is not set
            var continuationStyle = ListTemplateUtil.GetParagraphStyleByName(ListTemplateUtil.GetContinuationParagraphStyleName(numberingScheme, numberingLevel.Index, false), fromDocument);
            // The continuation style is looked up first by the name built with false, then by the
            // name built with true.
            if (continuationStyle == null)
            {
                // Fall back to the alternative continuation style name
                continuationStyle = ListTemplateUtil.GetParagraphStyleByName(ListTemplateUtil.GetContinuationParagraphStyleName(numberingScheme, numberingLevel.Index, true), fromDocument);
            }

            // A found style fills ContinuationParagraphFormat. Otherwise that format is left as it
            // was and the flag turns false, which the caller combines into its scheme-wide
            // decision.
            if (continuationStyle != null)
            {
                // Sync ParagraphFormat Properties based on Continuation Paragraph Style
                SyncParagraphFormatWithStyle(numberingScheme, numberingLevel.ContinuationParagraphFormat, continuationStyle, false, fromDocument);
                Marshal.ReleaseComObject(continuationStyle);
            }
            else
            {
                hasContinuationStyle = false;
            }
        }
    }
}
