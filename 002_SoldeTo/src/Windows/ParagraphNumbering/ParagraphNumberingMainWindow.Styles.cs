using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using SoldeTo.Windows.ParagraphNumbering.Util;
using Style = Microsoft.Office.Interop.Word.Style;
using ParagraphFormat = SoldeTo.Windows.ParagraphNumbering.ParagraphFormat;

namespace SoldeTo.Windows.ParagraphNumbering
{
    /// <summary>
    /// The style work of the numbering window: a level's format written into its Word style, the
    /// base style put on the selection while a style is added, a style copied between documents
    /// and a template replaced throughout the document.
    /// </summary>
    public partial class ParagraphNumberingMainWindow
    {
        /// <summary>
        /// Writes the level's paragraph format (the continuation format when isContinuation) into
        /// the style, on top of the base style; values left null keep what the style has. This is
        /// the reverse of ParagraphNumberingSchemeManager.SyncParagraphFormatWithStyle, so the left
        /// indent of a hanging level is measured from the hanging edge.
        /// </summary>
        private void UpdateParagraphStyle(ParagraphNumberingLevel numberingLevel, Style paraStyle, string baseStyleName, bool isContinuation = false)
        {
            ParagraphFormat format = isContinuation ? numberingLevel.ContinuationParagraphFormat : numberingLevel.ParagraphFormat;
            object baseStyle = ListTemplateUtil.GetParagraphStyleByName(baseStyleName);
            if (baseStyle != null && ((Style)baseStyle).NameLocal != paraStyle.NameLocal)
            {
                paraStyle.set_BaseStyle(ref baseStyle);
            }
            paraStyle.Visibility = format.HideUntilUsed;

            var fontPreferences = format.FontPreferences;
            var font = paraStyle.Font;
            if (fontPreferences.Name != null) font.Name = fontPreferences.Name;
            if (fontPreferences.Size != null) font.Size = fontPreferences.Size.Value;
            if (fontPreferences.IsBold != null) font.Bold = fontPreferences.IsBold.Value ? -1 : 0;
            if (fontPreferences.IsItalic != null) font.Italic = fontPreferences.IsItalic.Value ? -1 : 0;
            if (fontPreferences.IsAllCaps != null) font.AllCaps = fontPreferences.IsAllCaps.Value ? -1 : 0;
            if (fontPreferences.IsSmallCaps != null) font.SmallCaps = fontPreferences.IsSmallCaps.Value ? -1 : 0;
            if (fontPreferences.NameBi != null) font.NameBi = fontPreferences.NameBi;
            if (fontPreferences.SizeBi != null) font.SizeBi = fontPreferences.SizeBi.Value;
            if (fontPreferences.IsBoldBi != null) font.BoldBi = fontPreferences.IsBoldBi.Value ? -1 : 0;
            if (fontPreferences.IsItalicBi != null) font.ItalicBi = fontPreferences.IsItalicBi.Value ? -1 : 0;
            if (fontPreferences.UnderlineType != null) font.Underline = fontPreferences.UnderlineType.Value;
            if (fontPreferences.HexColor != null) font.Color = FontUtil.ConvertHexToWdColor(fontPreferences.HexColor);

            var paragraphFormat = paraStyle.ParagraphFormat;
            if (format.SpacingBefore != null) paragraphFormat.SpaceBefore = format.SpacingBefore.Value;
            if (format.SpacingAfter != null) paragraphFormat.SpaceAfter = format.SpacingAfter.Value;
            if (format.LineSpacingType != null) paragraphFormat.LineSpacingRule = format.LineSpacingType.Value;
            if (format.LineSpacingValue != null) paragraphFormat.LineSpacing = format.LineSpacingValue.Value;
            float specialIndent = app.InchesToPoints(format.SpecialIndentValue);
            switch (format.SpecialIndentType)
            {
                case SpecialParagraphIndentation.HANGING:
                    paragraphFormat.LeftIndent = app.InchesToPoints(format.LeftIndent) + specialIndent;
                    paragraphFormat.FirstLineIndent = -specialIndent;
                    break;
                case SpecialParagraphIndentation.FIRST_LINE:
                    paragraphFormat.LeftIndent = app.InchesToPoints(format.LeftIndent);
                    paragraphFormat.FirstLineIndent = specialIndent;
                    break;
                default:
                    paragraphFormat.LeftIndent = app.InchesToPoints(format.LeftIndent);
                    paragraphFormat.FirstLineIndent = 0;
                    break;
            }
            if (format.RightIndent != null) paragraphFormat.RightIndent = app.InchesToPoints(format.RightIndent.Value);
            paragraphFormat.OutlineLevel = format.OutlineLevel;
            if (format.IsLeftAligned == true) paragraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
            if (format.IsCenterAligned == true) paragraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
            if (format.IsRightAligned == true) paragraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
            if (format.IsJustifiedAligned == true) paragraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustify;
            if (format.WindowControl != null) paragraphFormat.WidowControl = format.WindowControl.Value ? -1 : 0;
            if (format.KeepWithNext != null) paragraphFormat.KeepWithNext = format.KeepWithNext.Value ? -1 : 0;
            if (format.KeepLinesTogether != null) paragraphFormat.KeepTogether = format.KeepLinesTogether.Value ? -1 : 0;
            if (format.PageBreakBefore != null) paragraphFormat.PageBreakBefore = format.PageBreakBefore.Value ? -1 : 0;
            if (format.NoSpaceBetweenParagraphsOfSameStyle != null) paraStyle.NoSpaceBetweenParagraphsOfSameStyle = format.NoSpaceBetweenParagraphsOfSameStyle.Value;

            if (format.BordersAreEnabled != null) paraStyle.Borders.Enable = format.BordersAreEnabled.Value ? 1 : 0;
            if (format.BordersAreEnabled == true)
            {
                var borders = paraStyle.Borders;
                if (format.BorderHasShadow != null) borders.Shadow = format.BorderHasShadow.Value;
                if (format.BorderDistanceFromLeft != null) borders.DistanceFromLeft = format.BorderDistanceFromLeft.Value;
                if (format.BorderDistanceFromTop != null) borders.DistanceFromTop = format.BorderDistanceFromTop.Value;
                if (format.BorderDistanceFromRight != null) borders.DistanceFromRight = format.BorderDistanceFromRight.Value;
                if (format.BorderDistanceFromBottom != null) borders.DistanceFromBottom = format.BorderDistanceFromBottom.Value;
                SetBorder(borders[WdBorderType.wdBorderLeft], format.LeftBorderLineStyle, format.LeftBorderLineWidth, format.LeftBorderColor);
                SetBorder(borders[WdBorderType.wdBorderTop], format.TopBorderLineStyle, format.TopBorderLineWidth, format.TopBorderColor);
                SetBorder(borders[WdBorderType.wdBorderRight], format.RightBorderLineStyle, format.RightBorderLineWidth, format.RightBorderColor);
                SetBorder(borders[WdBorderType.wdBorderBottom], format.BottomBorderLineStyle, format.BottomBorderLineWidth, format.BottomBorderColor);
            }
        }

        private static void SetBorder(Border border, WdLineStyle? lineStyle, WdLineWidth? lineWidth, WdColor? color)
        {
            if (lineStyle != null) border.LineStyle = lineStyle.Value;
            if (lineWidth != null) border.LineWidth = lineWidth.Value;
            if (color != null) border.Color = color.Value;
        }

        /// <summary>
        /// Gives the selection's first paragraph the base style, so that Styles.Add builds on it,
        /// and returns the style it had; null when the base style is missing or already there.
        /// </summary>
        private Style SetBaseStyleOnSelection(string baseStyleName)
        {
            var baseStyle = ListTemplateUtil.GetParagraphStyleByName(baseStyleName);
            var paragraph = ThisAddIn.Instance.Application.Selection.Paragraphs[1];
            var originalStyle = paragraph.get_Style() as Style;
            if (baseStyle == null || originalStyle?.NameLocal == baseStyle.NameLocal)
            {
                return null;
            }
            paragraph.set_Style(baseStyle);
            return originalStyle;
        }

        /// <summary>Copies the style from one open document into another through Word's organizer.</summary>
        private void CopyStyle(Document fromDocument, Document toDocument, Style style)
        {
            app.OrganizerCopy(fromDocument.FullName, toDocument.FullName, style.NameLocal, WdOrganizerObject.wdOrganizerObjectStyles);
        }

        /// <summary>
        /// Puts the scheme's template in place of the given one throughout the document: the
        /// scheme's template and styles are written, every paragraph in a level style (or
        /// continuation style) of the given template takes the scheme's style of the same level,
        /// and the given template's styles are then deleted. The scheme's own template is only
        /// rewritten.
        /// </summary>
        private void ReplaceListTemplateInDocument(ParagraphNumberingScheme scheme, ListTemplate listTemplate)
        {
            var newListTemplate = CreateOrUpdateListTemplate(scheme);
            if (listTemplate == null || listTemplate.Name == newListTemplate.Name)
            {
                return;
            }

            var replacementStyleNames = new Dictionary<string, string>();
            foreach (ListLevel listLevel in listTemplate.ListLevels)
            {
                if (string.IsNullOrEmpty(listLevel.LinkedStyle) || listLevel.Index > newListTemplate.ListLevels.Count)
                    continue;
                string newLinkedStyle = newListTemplate.ListLevels[listLevel.Index].LinkedStyle;
                replacementStyleNames[listLevel.LinkedStyle] = newLinkedStyle;
                replacementStyleNames[ListTemplateUtil.GetContinuationStyleNameFromLinkedStyleName(listLevel.LinkedStyle, listLevel.Index)] =
                    ListTemplateUtil.GetContinuationStyleNameFromLinkedStyleName(newLinkedStyle, listLevel.Index);
            }

            foreach (Microsoft.Office.Interop.Word.Paragraph paragraph in nativeDocument.Paragraphs)
            {
                var style = paragraph.get_Style() as Style;
                if (style != null && replacementStyleNames.TryGetValue(style.NameLocal, out string newStyleName)
                    && ListTemplateUtil.GetParagraphStyleByName(newStyleName) is Style newStyle)
                {
                    paragraph.set_Style(newStyle);
                }
            }

            ListTemplateUtil.DeleteListTemplateAndLinkedStyles(listTemplate);
        }
    }
}
