/*
 * Builds a paragraph-format model for a numbering scheme from a Word style, and keeps the
 * manager's collections of numbering schemes up to date. The static sync method reads the style's
 * Font, ParagraphFormat and Borders, then its next-paragraph style, releasing each COM wrapper
 * once its values are read. When the scheme syncs only differences, any value equal to the base
 * style's value is stored as null. The instance methods share the manager's lookup dictionaries,
 * the synced scheme type's element list and the active-document scheme list, and change them by
 * matching scheme names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SoldeTo.Windows.ParagraphNumbering.Repositories.Interfaces;
using SoldeTo.Windows.ParagraphNumbering.Repositories;
using Microsoft.Office.Interop.Word;
using SoldeTo.Util;
using SoldeTo.Common;

namespace SoldeTo.Windows.ParagraphNumbering.Util
{
    public partial class ParagraphNumberingSchemeManager
    {
        /// <summary>
        /// Every copy below uses the same test, `baseStyle?.X != style.X`. When baseStyle is null,
        /// the left side is null, so the test is true and the value is copied. When there is a base
        /// style, values equal to the base become null. For example, with a base font size of 11
        /// and a style size of 11, Size is null; with a style size of 12, Size is 12. The scheme
        /// must be non-null unless ignoreBaseStyle is true, because it is read before the null
        /// check further down.
        /// </summary>
        public static void
            SyncParagraphFormatWithStyle(ParagraphNumberingScheme paragraphNumberingScheme, ParagraphFormat paragraphFormat, Style style,
                bool ignoreBaseStyle = false, Document fromDocument = null)
        {
            // A null style leaves paragraphFormat unchanged.
            if (style != null)
            {
                // With no base style, the result is a full copy of the style rather than a list of
                // differences. fromDocument is passed on to the name lookup.
                Style baseStyle = ignoreBaseStyle || !paragraphNumberingScheme.SyncOnlyDifferences
                    ? null
                    : Utils.GetStyleByName(paragraphNumberingScheme.BaseStyleName, fromDocument);

                // Name, visibility and type are always copied, whatever the base style holds.
                paragraphFormat.PredefinedStyleName = style.NameLocal;
                paragraphFormat.HideUntilUsed = style.Visibility;
                paragraphFormat.StyleType = style.Type;
                paragraphFormat.FontPreferences.Name = baseStyle?.Font?.Name != style.Font.Name
                    ? (String)style.Font.Name
                    : null;
                paragraphFormat.FontPreferences.Size =
                    baseStyle?.Font?.Size != style.Font.Size ? style.Font.Size : (float?)null;
                // Word reports these on/off font properties as ints, with -1 meaning on. So -1
                // becomes true and 0 becomes false. The raw ints are compared with the base, so
                // any value other than -1 that differs from the base is stored as false.
                paragraphFormat.FontPreferences.IsAllCaps = baseStyle?.Font?.AllCaps != style.Font.AllCaps
                    ? style.Font.AllCaps == -1
                    : (bool?)null;
                paragraphFormat.FontPreferences.IsSmallCaps = baseStyle?.Font?.SmallCaps != style.Font.SmallCaps
                    ? style.Font.SmallCaps == -1
                    : (bool?)null;
                paragraphFormat.FontPreferences.IsBold =
                    baseStyle?.Font?.Bold != style.Font.Bold ? style.Font.Bold == -1 : (bool?)null;
                paragraphFormat.FontPreferences.IsItalic =
                    baseStyle?.Font?.Italic != style.Font.Italic ? style.Font.Italic == -1 : (bool?)null;
                paragraphFormat.FontPreferences.NameBi = baseStyle?.Font?.NameBi != style.Font.NameBi ? (String)style.Font.NameBi : null;
                paragraphFormat.FontPreferences.SizeBi =
                    baseStyle?.Font?.SizeBi != style.Font.SizeBi ? style.Font.SizeBi : (float?)null;
                paragraphFormat.FontPreferences.IsBoldBi = baseStyle?.Font?.BoldBi != style.Font.BoldBi
                    ? style.Font.BoldBi == -1
                    : (bool?)null;
                paragraphFormat.FontPreferences.IsItalicBi = baseStyle?.Font?.ItalicBi != style.Font.ItalicBi
                    ? style.Font.ItalicBi == -1
                    : (bool?)null;
                // The raw underline value is passed through Utils.GetValidUnderlineValue before it
                // is stored.
                paragraphFormat.FontPreferences.UnderlineType = baseStyle?.Font?.Underline != style.Font.Underline
                    ? Utils.GetValidUnderlineValue(style.Font.Underline)
                    : (WdUnderline?)null;
                // The Word colour value is stored as a hex string produced by FontUtil.
                paragraphFormat.FontPreferences.HexColor = baseStyle?.Font?.Color != style.Font.Color
                    ? FontUtil.ConvertWdColorToHex(style.Font.Color)
                    : null;
                // All font values are read above this release, so any new font property must be
                // read before it.
                Marshal.ReleaseComObject(style.Font);

                // The cast through int? drops the fraction, so 6.5 pt of spacing is stored as 6.
                paragraphFormat.SpacingBefore = baseStyle?.ParagraphFormat?.SpaceBefore != style.ParagraphFormat.SpaceBefore
                    ? (float?) (int?) style.ParagraphFormat.SpaceBefore
                    : null;
                paragraphFormat.SpacingAfter = baseStyle?.ParagraphFormat?.SpaceAfter != style.ParagraphFormat.SpaceAfter
                    ? (float?) (int?) style.ParagraphFormat.SpaceAfter
                    : null;
                // Unlike the spacing values, line spacing keeps its fractional part.
                paragraphFormat.LineSpacingValue =  baseStyle?.ParagraphFormat?.LineSpacing != style.ParagraphFormat.LineSpacing
                    ? style.ParagraphFormat.LineSpacing
                    : (float?)null;
                paragraphFormat.LineSpacingType = baseStyle?.ParagraphFormat?.LineSpacingRule !=
                                                  style.ParagraphFormat.LineSpacingRule
                    ? (WdLineSpacing?) style.ParagraphFormat.LineSpacingRule
                    : null;
                // The left indent is always copied, converted from points to inches by the
                // application: 36 pt becomes 0.5. The hanging-indent case below may then adjust
                // it.
                paragraphFormat.LeftIndent = app.PointsToInches(style.ParagraphFormat.LeftIndent);
                paragraphFormat.RightIndent = baseStyle?.ParagraphFormat?.RightIndent !=
                                              style.ParagraphFormat.RightIndent
                    ? app.PointsToInches(style.ParagraphFormat.RightIndent)
                    : (float?)null;
                // The absolute value is stored here, and the sign of FirstLineIndent picks the
                // indent mode in the branch below.
                paragraphFormat.SpecialIndentValue =
                    app.PointsToInches(Math.Abs(style.ParagraphFormat.FirstLineIndent));
                // Zero selects wrap-to-number, a negative value selects hanging and a positive
                // value selects wrap-to-margin. For a hanging indent, with a left indent of 72 pt
                // and a first-line indent of -36 pt, SpecialIndentValue is 0.5 and LeftIndent ends
                // at 1.0 - 0.5 = 0.5.
                if (paragraphFormat.SpecialIndentValue == 0)
                {
                    paragraphFormat.IsWrapToNumberIndent = true;
                }
                else if (style.ParagraphFormat.FirstLineIndent < 0)
                {
                    paragraphFormat.IsHangIndent = true;
                    paragraphFormat.LeftIndent -= paragraphFormat.SpecialIndentValue;
                }
                else
                {
                    paragraphFormat.IsWrapToMarginIndent = true;
                }

                // This is a plain bool on the style itself, so it needs no -1 conversion.
                paragraphFormat.NoSpaceBetweenParagraphsOfSameStyle =
                    baseStyle?.NoSpaceBetweenParagraphsOfSameStyle != style.NoSpaceBetweenParagraphsOfSameStyle
                        ? style.NoSpaceBetweenParagraphsOfSameStyle
                        : (bool?)null;
                // The outline level is always copied.
                paragraphFormat.OutlineLevel = style.ParagraphFormat.OutlineLevel;
                // Widow control from the style is stored in the WindowControl property, with -1
                // meaning true.
                paragraphFormat.WindowControl = baseStyle?.ParagraphFormat?.WidowControl !=
                                                style.ParagraphFormat.WidowControl
                    ? style.ParagraphFormat.WidowControl == -1
                    : (bool?)null;
                paragraphFormat.KeepWithNext = baseStyle?.ParagraphFormat?.KeepWithNext !=
                                               style.ParagraphFormat.KeepWithNext
                    ? style.ParagraphFormat.KeepWithNext == -1
                    : (bool?)null;
                paragraphFormat.KeepLinesTogether = baseStyle?.ParagraphFormat?.KeepTogether !=
                                                    style.ParagraphFormat.KeepTogether
                    ? style.ParagraphFormat.KeepTogether == -1
                    : (bool?)null;
                paragraphFormat.PageBreakBefore = baseStyle?.ParagraphFormat?.PageBreakBefore !=
                                                  style.ParagraphFormat.PageBreakBefore
                    ? style.ParagraphFormat.PageBreakBefore == -1
                    : (bool?)null;

                // When the alignment differs from the base, only the flag for the style's
                // alignment is set. Alignments other than left, center, right and justify set no
                // flag. When it matches, all four flags are cleared to null.
                if (baseStyle?.ParagraphFormat?.Alignment !=
                    style.ParagraphFormat.Alignment)
                {
                    switch (style.ParagraphFormat.Alignment)
                    {
                        case WdParagraphAlignment.wdAlignParagraphLeft:
                            paragraphFormat.IsLeftAligned = true;
                            break;
                        case WdParagraphAlignment.wdAlignParagraphCenter:
                            paragraphFormat.IsCenterAligned = true;
                            break;
                        case WdParagraphAlignment.wdAlignParagraphRight:
                            paragraphFormat.IsRightAligned = true;
                            break;
                        case WdParagraphAlignment.wdAlignParagraphJustify:
                            paragraphFormat.IsJustifiedAligned = true;
                            break;
                    }
                }
                else
                {
                    paragraphFormat.IsLeftAligned = null;
                    paragraphFormat.IsCenterAligned = null;
                    paragraphFormat.IsRightAligned = null;
                    paragraphFormat.IsJustifiedAligned = null;
                }

                // Paragraph-format values are all read above this release.
                Marshal.ReleaseComObject(style.ParagraphFormat);

                // Any nonzero Enable value counts as borders on.
                paragraphFormat.BordersAreEnabled = style.Borders.Enable != 0;
                // Borders that are off in both the style and the base style count as "same as
                // base", so the value becomes null. With no base style, false is kept.
                if (paragraphFormat.BordersAreEnabled == false && baseStyle != null &&
                    baseStyle.Borders?.Enable == 0)
                {
                    paragraphFormat.BordersAreEnabled = null;
                }

                // When borders are on, every border value is copied without comparing it to the
                // base. When they are false or null, all border fields are cleared.
                if (paragraphFormat.BordersAreEnabled == true)
                {
                    paragraphFormat.BorderHasShadow = style.Borders.Shadow;
                    paragraphFormat.BorderDistanceFromLeft = style.Borders.DistanceFromLeft;
                    paragraphFormat.BorderDistanceFromTop = style.Borders.DistanceFromTop;
                    paragraphFormat.BorderDistanceFromRight = style.Borders.DistanceFromRight;
                    paragraphFormat.BorderDistanceFromBottom = style.Borders.DistanceFromBottom;

                    // Each side's Border object is fetched once, read, and released after all four
                    // sides are read.
                    var leftBorder = style.Borders[WdBorderType.wdBorderLeft];
                    paragraphFormat.LeftBorderLineStyle = leftBorder.LineStyle;
                    paragraphFormat.LeftBorderLineWidth = leftBorder.LineWidth;
                    paragraphFormat.LeftBorderColor = leftBorder.Color;

                    var topBorder = style.Borders[WdBorderType.wdBorderTop];
                    paragraphFormat.TopBorderLineStyle = topBorder.LineStyle;
                    paragraphFormat.TopBorderLineWidth = topBorder.LineWidth;
                    paragraphFormat.TopBorderColor = topBorder.Color;

                    var rightBorder = style.Borders[WdBorderType.wdBorderRight];
                    paragraphFormat.RightBorderLineStyle = rightBorder.LineStyle;
                    paragraphFormat.RightBorderLineWidth = rightBorder.LineWidth;
                    paragraphFormat.RightBorderColor = rightBorder.Color;

                    var bottomBorder = style.Borders[WdBorderType.wdBorderBottom];
                    paragraphFormat.BottomBorderLineStyle = bottomBorder.LineStyle;
                    paragraphFormat.BottomBorderLineWidth = bottomBorder.LineWidth;
                    paragraphFormat.BottomBorderColor = bottomBorder.Color;

                    Marshal.ReleaseComObject(leftBorder);
                    Marshal.ReleaseComObject(topBorder);
                    Marshal.ReleaseComObject(rightBorder);
                    Marshal.ReleaseComObject(bottomBorder);
                }
                else
                {
                    paragraphFormat.BorderHasShadow = null;
                    paragraphFormat.BorderDistanceFromLeft = null;
                    paragraphFormat.BorderDistanceFromTop = null;
                    paragraphFormat.BorderDistanceFromRight = null;
                    paragraphFormat.BorderDistanceFromBottom = null;

                    paragraphFormat.LeftBorderLineStyle = null;
                    paragraphFormat.LeftBorderLineWidth = null;
                    paragraphFormat.LeftBorderColor = null;

                    paragraphFormat.TopBorderLineStyle = null;
                    paragraphFormat.TopBorderLineWidth = null;
                    paragraphFormat.TopBorderColor = null;

                    paragraphFormat.RightBorderLineStyle = null;
                    paragraphFormat.RightBorderLineWidth = null;
                    paragraphFormat.RightBorderColor = null;

                    paragraphFormat.BottomBorderLineStyle = null;
                    paragraphFormat.BottomBorderLineWidth = null;
                    paragraphFormat.BottomBorderColor = null;
                }

                // Nothing reads style.Borders after this release.
                Marshal.ReleaseComObject(style.Borders);

                // For a continuation paragraph format, mirroring of the numbering paragraph format
                // is switched off once the style's own values have been copied in.
                var continuationParagraphFormat = paragraphFormat as SoldeTo.Windows.ParagraphNumbering.Model.ContinuationParagraphFormat;
                if (continuationParagraphFormat != null)
                {
                    continuationParagraphFormat.MirrorNumberingParagraphFormat = false;
                }

                // NextParagraphStyle comes back as an object and is cast to Style. Its local name
                // is the default value for the style to follow.
                Style nextStyle = (Style)style.NextParagraphStyle;
                string styleToFollow = nextStyle.NameLocal;

                // With a scheme, a next style that is a continuation style or a numbering-level
                // style is mapped to this scheme's matching style name. Any other name, or a null
                // scheme, keeps the raw local name.
                if (paragraphNumberingScheme != null)
                {
                    if (ListTemplateUtil.CheckIfStyleIsContinuationStyle(styleToFollow))
                    {
                        styleToFollow =
                            ListTemplateUtil.GetParagraphNumberingSchemeContinuationContinuationStyleName(
                                paragraphNumberingScheme, nextStyle);
                    }
                    else if (ListTemplateUtil.CheckIfStyleIsParagraphNumberingLevelStyle(styleToFollow))
                    {
                        styleToFollow =
                            ListTemplateUtil.GetParagraphNumberingSchemeStyleToFollow(paragraphNumberingScheme,
                                nextStyle);
                    }
                }

                paragraphFormat.StyleToFollow = styleToFollow;
                // The next style is released only after both its name and the scheme mapping have
                // used it.
                Marshal.ReleaseComObject(nextStyle);
            }
        }

        /// <summary>
        /// Looks up the firm schemes, then the built-in schemes, then the synced schemes, and
        /// returns the first match. A name present in several dictionaries therefore resolves to
        /// the firm scheme. The method returns null when no dictionary holds the name.
        /// </summary>
        private ParagraphNumberingScheme GetReadOnlyParagraphNumberingSchemeByListTemplateName(string listTemplateName)
        {
            if (ListTemplateNamesToFirmParagraphNumberingSchemes.ContainsKey(listTemplateName))
            {
                return ListTemplateNamesToFirmParagraphNumberingSchemes[listTemplateName];
            }
            else if (ListTemplateNamesToBuiltInParagraphNumberingSchemes.ContainsKey(listTemplateName))
            {
                return ListTemplateNamesToBuiltInParagraphNumberingSchemes[listTemplateName];
            }
            else if (ListTemplateNamesToSyncedParagraphNumberingSchemes.ContainsKey(listTemplateName))
            {
                return ListTemplateNamesToSyncedParagraphNumberingSchemes[listTemplateName];
            }

            return null;
        }

        /// <summary>
        /// Returns the scheme's DisplayName unchanged.
        /// </summary>
        private string GetCustomParagraphNumberingSchemeDisplayName(ParagraphNumberingScheme builtInParagraphNumberingScheme)
        {
            return builtInParagraphNumberingScheme.DisplayName;
        }

        /// <summary>
        /// Returns whatever list the repository's RetrieveAll produces, with no filtering.
        /// </summary>
        private List<ParagraphNumberingScheme> FetchSyncedParagraphNumberingSchemes()
        {
            return paragraphNumberingSchemeRepository.RetrieveAll();
        }
        
        /// <summary>
        /// The method does nothing when the synced type or its list is null. Elements are matched
        /// by Name, and only the first match is removed. Category entries cast to null through
        /// `as`, so their name reads as null and matches only a scheme whose Name is null.
        /// </summary>
        public void RemoveSyncedParagraphNumberingScheme(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            if (SyncedParagraphNumberingSchemeType != null && SyncedParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories != null)
            {
                var foundElement = SyncedParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Where(x => (x as ParagraphNumberingScheme)?.Name == paragraphNumberingScheme.Name).FirstOrDefault();
                if (foundElement != null)
                {
                    SyncedParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Remove(foundElement);
                }
            }
        }

        /// <summary>
        /// Any existing scheme with the same Name is removed first, then the given scheme is
        /// appended. A refreshed scheme therefore moves to the end of the list, and at most one
        /// earlier entry with that name is replaced. The scheme is added even when the list starts
        /// empty.
        /// </summary>
        public void RefreshActiveDocumentParagraphNumberingSchemes(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            if (ActiveDocumentParagraphNumberingSchemes != null && ActiveDocumentParagraphNumberingSchemes.Count > 0)
            {
                var foundElement = ActiveDocumentParagraphNumberingSchemes
                    .Where(x => (x as ParagraphNumberingScheme).Name == paragraphNumberingScheme.Name).FirstOrDefault();
                if (foundElement != null)
                {
                    ActiveDocumentParagraphNumberingSchemes.Remove(foundElement);
                }
            }

            ActiveDocumentParagraphNumberingSchemes.Add(paragraphNumberingScheme);
        }
        
        /// <summary>
        /// Each template is handed to ListTemplateUtil.EnsureListTemplateHasName in list order. An
        /// empty list does nothing.
        /// </summary>
        public void RenameEmptyNameListTemplate(List<ListTemplate> documentListTemplates)
        {
            foreach (ListTemplate listTemplate in documentListTemplates)
            {
                ListTemplateUtil.EnsureListTemplateHasName(listTemplate);
            }
        }
    }
}
