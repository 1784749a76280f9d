/*
 * Defines a run-in heading rule that splits one Word paragraph at a style separator, so that a
 * heading part and a body part can carry different styles. StyleName holds the style being
 * searched for and StyleToApply holds the style set on the other half. SearchByBodyStyle decides
 * whether the searched style is the body or the heading, and HeadingStyle and BodyStyle map onto
 * the two fields to match. ApplyRunInHeading finds the EndsWith text, inserts a paragraph mark and
 * style separator there, and styles one side. HasRunInHeadingApplied, ContainsEndsWith and
 * RemoveRunInHeading look at the paragraph or its predecessor, depending on the mode.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SoldeTo.Util;
using Style = Microsoft.Office.Interop.Word.Style;

namespace SoldeTo.Windows.RunInHeading
{
    public class StyleSeparatorRunInHeadingDefinition : RunInHeadingDefinition
    {
        /// <summary>
        /// Raises a change notification but, unlike the style setters, does not mark the definition
        /// as changed.
        /// </summary>
        private bool isSelected = false;
        private string styleToApply;
        /// <summary>
        /// When false, StyleName is the heading style and StyleToApply is the body style; when
        /// true, the two roles swap.
        /// </summary>
        private bool searchByBodyStyle = false;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                this.OnPropertyChanged("IsSelected");
            }
        }
        public string StyleToApply
        {
            get { return styleToApply; }
            set
            {
                styleToApply = value;
                base.IsChanged = true;
            }
        }
        public string HeadingStyle
        {
            get
            {
                // Example: with StyleName "H", StyleToApply "B" and the flag false, HeadingStyle
                // is "H" and BodyStyle is "B".
                return searchByBodyStyle ? StyleToApply : StyleName;
            }
            set
            {
                if (searchByBodyStyle)
                    StyleToApply = value;
                else
                    StyleName = value;
                base.IsChanged = true;
            }
        }
        public string BodyStyle
        {
            get
            {
                return searchByBodyStyle ? StyleName : StyleToApply;
            }
            set
            {
                if (searchByBodyStyle)
                    StyleName = value;
                else
                    StyleToApply = value;
                base.IsChanged = true;

            }
        }
        public bool SearchByBodyStyle
        {
            get { return searchByBodyStyle; }
            set
            {
                // Reads both visible styles before flipping the flag and writes them back
                // afterwards, so heading and body stay the same while the fields swap; with
                // StyleName "H" and StyleToApply "B", setting true yields StyleName "B" and
                // StyleToApply "H".
                if (value != searchByBodyStyle)
                {
                    string bodyStyle = BodyStyle;
                    string headingStyle = HeadingStyle;
                    searchByBodyStyle = value;
                    BodyStyle = bodyStyle;
                    HeadingStyle = headingStyle;
                    base.IsChanged = true;
                }
            }
        }
        /// <summary>
        /// The bold one marks whichever half is held in StyleName, i.e. the searched style.
        /// </summary>
        public FontWeight HeadingFontWeight { get { return searchByBodyStyle ? FontWeights.Normal : FontWeights.Bold; } }
        public FontWeight BodyFontWeight { get { return searchByBodyStyle ? FontWeights.Bold : FontWeights.Normal; } }

        protected override bool IsDifferentThanBaseStyle()
        {
            return StyleToApply != StyleName;
        }

        protected override RunInHeadingDefinition GetBaseStyle()
        {
            return this;
        }

        /// <summary>
        /// StyleToApply's setter marks the object changed, so IsChanged = false must stay after it
        /// in the initializer for a new definition to start unchanged.
        /// </summary>
        internal static RunInHeadingDefinition CreateNewObject(string styleName)
        {
            var outlineLevel = GetOutlineLeveOFStyle(styleName);
            return new StyleSeparatorRunInHeadingDefinition
            {
                StyleName = styleName,
                EndsWith = SettingsManager.GetSetting("RunInHeadingEndsWith", "Styles", ". "),
                OutlineLevel = outlineLevel,
                StyleToApply = styleName,
                IsChanged = false
            };
        }

        public override bool HasRunInHeadingApplied(Paragraph paragraph)
        {
            // In body mode the tested paragraph is the body half, so the separator belongs to the
            // paragraph before it.
            return searchByBodyStyle ? (paragraph.Previous()?.IsStyleSeparator ?? false) : paragraph.IsStyleSeparator;
        }

        public override void ApplyRunInHeading(Paragraph paragraph)
        {
            // Paragraphs that already end in a style separator are left untouched.
            if (!paragraph.IsStyleSeparator)
            {
                Find find;
                Range range;
                var endsWith = EndsWith;
                if (UseDefault)
                {
                    endsWith = SettingsManager.GetSetting("RunInHeadingEndsWith", "Styles", ". ");
                }
                // Writes level 1 back into the definition itself, not just for this call.
                if (OutlineLevel == 0)
                {
                    OutlineLevel = (int)WdOutlineLevel.wdOutlineLevel1;
                }

                range = paragraph.Range;
                find = range.Find;
                find.MatchWildcards = true;
                // When Find succeeds, range is narrowed to the matched text, so its Start and End
                // bound the EndsWith match used for the selection.
                find.Execute(ReplaceQuotationMarkForRangeFind(endsWith));
                if (find.Found)
                {
                    ThisAddIn.Instance.Application.ActiveDocument
                        .Range(paragraph.Range.Start, IncludeEndsWith ? range.End : range.Start).Select();
                    Selection selection = ThisAddIn.Instance.Application.Selection;
                    // Checked on the heading selection before the split changes it.
                    var needToRemoveSpace = Run_in_Headings_WPF.NeedToRemoveSpaceWhenAddingSS(selection.Range);
                    selection.InsertParagraphAfter();
                    Paragraph lastParagraph = selection.Paragraphs.Last;
                    // Captured before the separator is inserted; this is the new paragraph holding
                    // the body text.
                    Range paragraphRange = lastParagraph.Next().Range;
                    selection.InsertStyleSeparator();
                    // In body mode StyleToApply is the heading style and goes on the selected
                    // heading part; otherwise it goes on the body part after the split.
                    if (searchByBodyStyle)
                        selection.Paragraphs.set_Style(StyleToApply);
                    if (!searchByBodyStyle)
                        paragraphRange.Paragraphs.set_Style(StyleToApply);
                    Range textRange = paragraphRange.Paragraphs.Last.Range;
                    if (needToRemoveSpace)
                    {
                        // Deletes the first character of the body part, one leading space.
                        paragraphRange.Collapse(WdCollapseDirection.wdCollapseStart);
                        paragraphRange.MoveEnd(WdUnits.wdCharacter, 1);
                        paragraphRange.Text = string.Empty;
                    }
                    range = paragraph.Range;
                    find = range.Find;
                    find.MatchWildcards = true;
                    find.Execute(ReplaceQuotationMarkForRangeFind(endsWith));
                    if (find.Found)
                    {
                        ThisAddIn.Instance.Application.ActiveDocument
                            .Range(paragraph.Range.Start, IncludeEndsWith ? range.End : range.Start).Select();
                    }
                    // The caret ends at the end of the body text, replacing the reselected
                    // heading.
                    textRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                    textRange.Select();
                }
            }
        }

        public override void RemoveRunInHeading(Paragraph paragraph)
        {
            if (searchByBodyStyle)
            {
                // The style is captured before the deletion and set again, so the merged paragraph
                // keeps this paragraph's style.
                Style paragraphStyle = paragraph.get_Style() as Style;
                Range tempRange = paragraph.Range;
                Range paragraphRange = paragraph.Range;
                tempRange.Collapse(WdCollapseDirection.wdCollapseStart);
                // In body mode the character just before this paragraph, which ends the heading
                // half, is removed.
                tempRange.MoveStart(WdUnits.wdCharacter, -1);
                tempRange.Text = "";
                paragraphRange.Paragraphs.set_Style(paragraphStyle);
            }
            else
            {
                Style paragraphStyle = paragraph.get_Style() as Style;
                Range tempRange = paragraph.Range;
                Range paragraphRange = paragraph.Range;
                tempRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                // Otherwise the last character of this paragraph, its own ending mark, is removed,
                // joining it to the next paragraph.
                tempRange.MoveStart(WdUnits.wdCharacter, -1);
                tempRange.Text = "";
                paragraphRange.Paragraphs.set_Style(paragraphStyle);
            }
        }

        public override bool ContainsEndsWith(Paragraph paragraph)
        {
            string endsWith = EndsWith;
            if (UseDefault)
            {
                endsWith = SettingsManager.GetSetting("RunInHeadingEndsWith", "Styles", ". ");
            }
            // Returns false for the half that a split in this mode would not search: a paragraph
            // ending in a separator in body mode, or one after a separator in heading mode.
            if (paragraph.IsStyleSeparator && searchByBodyStyle)
                return false;
            Paragraph previousParagraph = paragraph.Previous();
            if (previousParagraph != null && previousParagraph.IsStyleSeparator && !searchByBodyStyle)
                return false;
            // With IncludeEndsWith the EndsWith text sits in the heading half before the
            // separator, so that half is searched instead.
            if (previousParagraph != null && previousParagraph.IsStyleSeparator && searchByBodyStyle && IncludeEndsWith)
                return previousParagraph.Range.Text.Contains(endsWith) ||
                    previousParagraph.Range.Text.Contains(endsWith.Replace("\"", "“")) ||
                    previousParagraph.Range.Text.Contains(endsWith.Replace("\"", "”")) ||
                    previousParagraph.Range.Text.Contains(endsWith.Replace("'", "‘")) ||
                    previousParagraph.Range.Text.Contains(endsWith.Replace("'", "’"));
            // Also accepts curly quotes, one kind at a time: an EndsWith of ". also matches “. and
            // ”.
            return paragraph.Range.Text.Contains(endsWith) ||
                    paragraph.Range.Text.Contains(endsWith.Replace("\"", "“")) ||
                    paragraph.Range.Text.Contains(endsWith.Replace("\"", "”")) ||
                    paragraph.Range.Text.Contains(endsWith.Replace("'", "‘")) ||
                    paragraph.Range.Text.Contains(endsWith.Replace("'", "’"));
        }

        /// <summary>
        /// Hides the base Copy, so a call through a base-typed reference does not reach it.
        /// SearchByBodyStyle is set while both styles are still null, so its swap moves nothing,
        /// and the stored fields are then copied as they are.
        /// </summary>
        public new StyleSeparatorRunInHeadingDefinition Copy()
        {
            return new StyleSeparatorRunInHeadingDefinition
            {
                SearchByBodyStyle = SearchByBodyStyle,
                EndsWith = EndsWith,
                OutlineLevel = OutlineLevel,
                StyleName = StyleName,
                StyleToApply = StyleToApply,
                UseDefault = UseDefault,
                IsChanged = false,
                IncludeEndsWith = IncludeEndsWith
            };
        }
    }
}
