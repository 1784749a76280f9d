/*
 * Builds a FlowDocument preview of a numbering scheme, with one Paragraph per level. Each
 * paragraph has a number or bullet run styled from the level's font settings, and a sample
 * style-name run styled from the level's paragraph font, with indent and alignment taken from the
 * paragraph format. Clicking a paragraph calls back with its level. The selected paragraph is
 * shown with a light blue background, and the other helpers find, mark and reset paragraphs in the
 * same collection.
 */
using SoldeTo.Util;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Paragraph = System.Windows.Documents.Paragraph;

namespace SoldeTo.Windows.ParagraphNumbering
{
    static class ParagraphUtil
    {
        #region Public API

        /// <summary>
        /// The collection is cleared and rebuilt on every call. Levels whose Index is larger than
        /// the level count are skipped, because Index is 1-based. For example, with nine levels
        /// numbered 1 to 9, a level with Index 10 would be left out. A null scheme or null level
        /// list leaves the collection empty.
        /// </summary>
        public static void PopulateParagraphNumberingLevels(BlockCollection paragraphCollection, ParagraphNumberingScheme selectedNumberingScheme, Action<Paragraph, ParagraphNumberingLevel> paragraphClickHandler, int selectedParagraphIndex = 0)
        {
            paragraphCollection.Clear();
            if (selectedNumberingScheme?.ParagraphNumberingLevels != null)
            {
                foreach (var paragraphNumberingLevel in selectedNumberingScheme.ParagraphNumberingLevels)
                {
                    if (paragraphNumberingLevel.Index <= selectedNumberingScheme.ParagraphNumberingLevels.Count)
                    {
                        var paragraph = CreateParagraphForNumberingLevel(selectedNumberingScheme, paragraphNumberingLevel.Index, paragraphClickHandler);
                        paragraphCollection.Add(paragraph);
                    }
                }
            }

            MarkParagraphAsSelected(paragraphCollection, selectedParagraphIndex);
        }

        private static Paragraph CreateParagraphForNumberingLevel(ParagraphNumberingScheme numberingScheme, int paragraphNumberingLevelIndex, Action<Paragraph, ParagraphNumberingLevel> paragraphClickHandler)
        {
            // Looks the level up by position Index − 1, so the level used here can differ from the
            // one being iterated if the list is not in Index order.
            var numberingLevel = numberingScheme.ParagraphNumberingLevels[paragraphNumberingLevelIndex - 1];

            string leftText = (numberingLevel.BulletCharacterIsEnabled ? numberingLevel.BulletCharacter : numberingLevel.FirstNumberFormatRepresentation) + " ";
            // The sample text is the style prefix plus the level number, or the scheme name plus
            // "_L" and the level number when the prefix is blank. For example, prefix "H" at level
            // 2 gives "H2 ------------", and a scheme named "Legal" with no prefix gives "Legal_L2
            // ------------".
            string rightText = string.IsNullOrWhiteSpace(numberingScheme.RootStylePrefix) ? $"{numberingScheme.Name}_L{paragraphNumberingLevelIndex} ------------" : $"{numberingScheme.RootStylePrefix}{paragraphNumberingLevelIndex} ------------";

            //create paragraph
            Inline leftRun = new Run(numberingLevel.FontPreferences.IsAllCaps == true ? leftText.ToUpper() : leftText);
            if (numberingLevel.FontPreferences.Name != null)
            {
                leftRun.FontFamily = new FontFamily(numberingLevel.FontPreferences.Name);
            }

            Inline rightRun = new Run(numberingLevel.ParagraphFormat.FontPreferences.IsAllCaps == true ? rightText.ToUpper() : rightText);
            if (numberingLevel.ParagraphFormat.FontPreferences.Name != null)
            {
                rightRun.FontFamily = new FontFamily(numberingLevel.ParagraphFormat.FontPreferences.Name);
            }

            // Bold, then Italic, then Underline wrap the run in that order. The font family is set
            // on the inner run before wrapping, and Foreground is set on the outermost inline.
            if (numberingLevel.FontPreferences.IsBold == true)
            {
                leftRun = new Bold(leftRun);
            }

            if (numberingLevel.ParagraphFormat.FontPreferences.IsBold == true)
            {
                rightRun = new Bold(rightRun);
            }

            if (numberingLevel.FontPreferences.IsItalic == true)
            {
                leftRun = new Italic(leftRun);
            }
            if (numberingLevel.ParagraphFormat.FontPreferences.IsItalic == true)
            {
                rightRun = new Italic(rightRun);
            }

            // The left run is underlined only when UnderlineType is not null, not the cast 9999999
            // value, and not None.
            if (numberingLevel.FontPreferences.UnderlineType != null && numberingLevel.FontPreferences.UnderlineType != (WdUnderline)9999999 && numberingLevel.FontPreferences.UnderlineType != WdUnderline.wdUnderlineNone)
            {
                leftRun = new Underline(leftRun);
            }
            if (numberingLevel.ParagraphFormat.FontPreferences.UnderlineType != WdUnderline.wdUnderlineNone)
            {
                rightRun = new Underline(rightRun);
            }

            if (numberingLevel.ParagraphFormat.FontPreferences.IsSmallCaps == true)
            {
                rightRun.Typography.Capitals = FontCapitals.AllSmallCaps;
            }

            leftRun.Foreground = WpfUtil.GetColorFromHex(numberingLevel.FontPreferences.HexColor);
            rightRun.Foreground = WpfUtil.GetColorFromHex(numberingLevel.ParagraphFormat.FontPreferences.HexColor);

            var paragraph = new Paragraph(leftRun)
            {
                LineHeight = 1.5
            };

            paragraph.Inlines.Add(rightRun);

            // The indent is LeftIndent × 48. When the special indent is not a hanging indent and
            // is positive, it is added first. For example, (0.25 + 0.5) × 48 = 36.
            paragraph.TextIndent = numberingLevel.ParagraphFormat.LeftIndent * 48;
            if (numberingLevel.ParagraphFormat.IsHangIndent == false && numberingLevel.ParagraphFormat.SpecialIndentValue > 0)
            {
                paragraph.TextIndent = (numberingLevel.ParagraphFormat.SpecialIndentValue + numberingLevel.ParagraphFormat.LeftIndent) * 48;
            }

            // A null or true IsLeftAligned gives Left. Only an explicit false lets centre, right
            // and justify be tested in that order. If none of them is true, the alignment is left
            // at its default.
            if (numberingLevel.ParagraphFormat.IsLeftAligned != false)
            {
                paragraph.TextAlignment = TextAlignment.Left;
            }
            else if (numberingLevel.ParagraphFormat.IsCenterAligned == true)
            {
                paragraph.TextAlignment = TextAlignment.Center;
            }
            else if (numberingLevel.ParagraphFormat.IsRightAligned == true)
            {
                paragraph.TextAlignment = TextAlignment.Right;
            }
            else if (numberingLevel.ParagraphFormat.IsJustifiedAligned == true)
            {
                paragraph.TextAlignment = TextAlignment.Justify;
            }

            // The level is captured per paragraph, so a click reports the level this paragraph was
            // built from.
            paragraph.PreviewMouseDown += (sender, e) =>
            {
                paragraphClickHandler.Invoke((Paragraph)sender, numberingLevel);
            };

            return paragraph;
        }

        /// <summary>
        /// An index at or past the end sets firstRun, which paints every paragraph light blue
        /// without resetting the others. For example, index 5 with three paragraphs paints all
        /// three. A negative index matches nothing and changes nothing.
        /// </summary>
        public static void MarkParagraphAsSelected(BlockCollection paragraphCollection, int paragraphIndex)
        {
            int index = 0;
            bool firstRun = paragraphIndex >= paragraphCollection.Count;
            foreach (Paragraph paragraph in paragraphCollection)
            {
                if (index == paragraphIndex)
                {
                    MarkParagraphAsSelected(paragraphCollection, paragraph);
                    return;
                }

                if (firstRun)
                {
                    paragraph.Background = Brushes.LightBlue;
                }
                index++;
            }
        }

        /// <summary>
        /// Resets every paragraph to white, then highlights this one and scrolls it into view.
        /// </summary>
        public static void MarkParagraphAsSelected(BlockCollection paragraphCollection, Paragraph paragraph)
        {
            ResetParagraphBackgroundColor(paragraphCollection);
            paragraph.Background = Brushes.LightBlue;
            paragraph.BringIntoView();
        }

        /// <summary>
        /// Compares by reference and returns -1 when the paragraph is not found. The cast throws if
        /// a block is not a Paragraph.
        /// </summary>
        public static int GetParagraphIndex(BlockCollection paragraphCollection, Paragraph paragraph)
        {
            int index = 0;
            foreach (Block block in paragraphCollection)
            {
                if ((Paragraph)block == paragraph)
                {
                    //that is our paragraph :)
                    return index;
                }
                index++;
            }

            return -1;
        }

        /// <summary>
        /// Paints every block white, which requires every block to be a Paragraph.
        /// </summary>
        private static void ResetParagraphBackgroundColor(BlockCollection paragraphCollection)
        {
            foreach (Block block in paragraphCollection)
            {
                ((Paragraph)block).Background = Brushes.White;
            }
        }

        public static void ClearParagraphs(BlockCollection paragraphCollection)
        {
            paragraphCollection.Clear();
        }

        #endregion
    }
}
