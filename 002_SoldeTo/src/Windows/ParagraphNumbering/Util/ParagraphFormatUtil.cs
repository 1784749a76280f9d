/*
 * Lets the user edit a ParagraphFormat's borders through Word's built-in Borders and Shading
 * dialog. OpenBorderSettingsDialog works on a TemporaryParagraph made from the current selection.
 * When the format's borders are on, ApplyBorderSettingsToParagraph first copies them onto that
 * paragraph. It then shows the dialog and, unless it was cancelled, reads the paragraph's four
 * sides, shadow and distances back into the format. Word reports Enable as -1 for on, and both
 * methods rely on that. Any exception is logged and swallowed.
 */
namespace SoldeTo.Windows.ParagraphNumbering.Util
{
    using SoldeTo.Common;
    using SoldeTo.Util;
    using System;
    using System.Windows;

    using Word = Microsoft.Office.Interop.Word;

    internal static class ParagraphFormatUtil
    {
        /// <summary>
        /// Return codes of Dialog.Show: -2 close, -1 OK, 0 cancel.
        /// </summary>
        private const int DialogResultClose = -2;
        private const int DialogResultOk = -1;
        private const int DialogResultCancel = 0;

        public static void OpenBorderSettingsDialog(ParagraphFormat paragraphFormat, Window parentWindow = null)
        {
            // DefaultTab opens the dialog on its Borders tab rather than Shading.
            Word.Dialog dialogOutlineList = Globals.ThisAddIn.Application.Dialogs[Word.WdWordDialog.wdDialogFormatBordersAndShading];
            dialogOutlineList.DefaultTab = Word.WdWordDialogTab.wdDialogFormatBordersAndShadingTabBorders;
            // The using block disposes the temporary paragraph even when an exception is caught
            // and logged below.
            using (TemporaryParagraph tempPragraph = new TemporaryParagraph(DocumentUtil.GetSelection()))
            {
                try
                {
                    // The read-back after the dialog uses this same Borders object, so the values
                    // stored come from the paragraph as the dialog left it, not from the dialog
                    // itself.
                    Word.Borders	originalBorder = tempPragraph.Paragraph.Borders;
                    Word.Shading	originalShading = tempPragraph.Paragraph.Shading;
                    Word.Section    originalSection = DocumentUtil.GetSelection().Sections.First;
                    // Records whether the section already had page borders, so that page borders
                    // the dialog switches on can be undone below.
                    bool parapraphSectionOutlineHasSettings = originalSection.Borders.Enable == -1;

                    // Pre-loads the stored settings so the dialog opens showing them. Otherwise
                    // the paragraph keeps its current borders.
                    if (paragraphFormat.BordersAreEnabled == true)
                    {
                        ApplyBorderSettingsToParagraph(paragraphFormat, tempPragraph.Paragraph);
                    }

                    // Type.Missing leaves the optional timeout out, so Show waits until the user
                    // closes the dialog.
                    object timeout = Type.Missing;
                    int result = dialogOutlineList.Show(ref timeout);

                    if (parentWindow != null)
                    {
                        // After Word's dialog closes with one of the three known codes, the WPF
                        // window is activated and focused again. Any other code leaves focus
                        // alone.
                        if (result == DialogResultClose
                            || result == DialogResultOk
                            || result == DialogResultCancel)
                        {
                            parentWindow.Activate();
                            parentWindow.Focus();
                        }
                    }

                    // Close and OK both count as accepting. Only Cancel leaves paragraphFormat
                    // unchanged.
                    if (result != DialogResultCancel)
                    {
                        // Any value other than -1 stores false and skips the per-side copy, so the
                        // earlier side settings stay in paragraphFormat.
                        bool bordersEnabled = originalBorder.Enable == -1;

                        paragraphFormat.BordersAreEnabled = bordersEnabled;

                        if (bordersEnabled == true)
                        {
                            Word.Border leftBorder = originalBorder[Word.WdBorderType.wdBorderLeft];
                            // A side with no line stores only the none style and keeps its old
                            // width and color. ApplyBorderSettingsToParagraph does not use those
                            // when the style is none.
                            if (leftBorder.LineStyle != Word.WdLineStyle.wdLineStyleNone)
                            {
                                paragraphFormat.LeftBorderLineStyle = leftBorder.LineStyle;
                                paragraphFormat.LeftBorderLineWidth = leftBorder.LineWidth;
                                paragraphFormat.LeftBorderColor = leftBorder.Color;
                            }
                            else
                            {
                                paragraphFormat.LeftBorderLineStyle = Word.WdLineStyle.wdLineStyleNone;
                            }

                            Word.Border topBorder = originalBorder[Word.WdBorderType.wdBorderTop];
                            if (topBorder.LineStyle != Word.WdLineStyle.wdLineStyleNone)
                            {
                                paragraphFormat.TopBorderLineStyle = topBorder.LineStyle;
                                paragraphFormat.TopBorderLineWidth = topBorder.LineWidth;
                                paragraphFormat.TopBorderColor = topBorder.Color;
                            }
                            else
                            {
                                paragraphFormat.TopBorderLineStyle = Word.WdLineStyle.wdLineStyleNone;
                            }

                            Word.Border rightBorder = originalBorder[Word.WdBorderType.wdBorderRight];
                            if (rightBorder.LineStyle != Word.WdLineStyle.wdLineStyleNone)
                            {
                                paragraphFormat.RightBorderLineStyle = rightBorder.LineStyle;
                                paragraphFormat.RightBorderLineWidth = rightBorder.LineWidth;
                                paragraphFormat.RightBorderColor = rightBorder.Color;
                            }
                            else
                            {
                                paragraphFormat.RightBorderLineStyle = Word.WdLineStyle.wdLineStyleNone;
                            }

                            Word.Border bottomBorder = originalBorder[Word.WdBorderType.wdBorderBottom];
                            if (bottomBorder.LineStyle != Word.WdLineStyle.wdLineStyleNone)
                            {
                                paragraphFormat.BottomBorderLineStyle = bottomBorder.LineStyle;
                                paragraphFormat.BottomBorderLineWidth = bottomBorder.LineWidth;
                                paragraphFormat.BottomBorderColor = bottomBorder.Color;
                            }
                            else
                            {
                                paragraphFormat.BottomBorderLineStyle = Word.WdLineStyle.wdLineStyleNone;
                            }

                            // Shadow and distances belong to the whole border set, not to one
                            // side.
                            paragraphFormat.BorderHasShadow = originalBorder.Shadow;
                            paragraphFormat.BorderDistanceFromLeft = originalBorder.DistanceFromLeft;
                            paragraphFormat.BorderDistanceFromTop = originalBorder.DistanceFromTop;
                            paragraphFormat.BorderDistanceFromRight = originalBorder.DistanceFromRight;
                            paragraphFormat.BorderDistanceFromBottom = originalBorder.DistanceFromBottom;
                        }

                        // If the section had no borders before but has them now, the dialog's
                        // change is rolled back. Enable becomes 0 and every section border's style
                        // is cleared, so only the paragraph keeps its borders.
                        if (!parapraphSectionOutlineHasSettings && originalSection.Borders.Enable == -1)
                        {
                            originalSection.Borders.Enable = 0;
                            foreach (Word.Border border in originalSection.Borders)
                            {
                                border.LineStyle = Word.WdLineStyle.wdLineStyleNone;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Writes stored border settings onto a Word paragraph one side at a time. Null values fall
        /// back to the none style, a 0.25 pt width, black, a distance of 0 and no shadow. Example:
        /// a left style of single with null width and color gives a 0.25 pt black single line on
        /// the left.
        /// </summary>
        private static void ApplyBorderSettingsToParagraph(ParagraphFormat paragraphFormat, Word.Paragraph paragraph)
        {
            Word.Borders newBorder = paragraph.Borders;
            Word.Shading newShading = paragraph.Shading;

            Word.Border newLeftBorder = newBorder[Word.WdBorderType.wdBorderLeft];
            newLeftBorder.LineStyle = paragraphFormat.LeftBorderLineStyle ?? Word.WdLineStyle.wdLineStyleNone;

            // Width and color are set only when the style is not none. A null style also enters
            // this branch, because a lifted comparison of null with a value is unequal, so
            // defaults are written to a side whose style was just set to none.
            if (paragraphFormat.LeftBorderLineStyle != Word.WdLineStyle.wdLineStyleNone)
            {
                newLeftBorder.LineWidth = paragraphFormat.LeftBorderLineWidth ?? Word.WdLineWidth.wdLineWidth025pt;
                newLeftBorder.Color = paragraphFormat.LeftBorderColor ?? Word.WdColor.wdColorBlack;
            }

            Word.Border newTopBorder = newBorder[Word.WdBorderType.wdBorderTop];
            newTopBorder.LineStyle = paragraphFormat.TopBorderLineStyle ?? Word.WdLineStyle.wdLineStyleNone;
            if (paragraphFormat.TopBorderLineStyle != Word.WdLineStyle.wdLineStyleNone)
            {
                newTopBorder.LineWidth = paragraphFormat.TopBorderLineWidth ?? Word.WdLineWidth.wdLineWidth025pt;
                newTopBorder.Color = paragraphFormat.TopBorderColor ?? Word.WdColor.wdColorBlack;
            }

            Word.Border newRightBorder = newBorder[Word.WdBorderType.wdBorderRight];
            newRightBorder.LineStyle = paragraphFormat.RightBorderLineStyle ?? Word.WdLineStyle.wdLineStyleNone;
            if (paragraphFormat.RightBorderLineStyle != Word.WdLineStyle.wdLineStyleNone)
            {
                newRightBorder.LineWidth = paragraphFormat.RightBorderLineWidth ?? Word.WdLineWidth.wdLineWidth025pt;
                newRightBorder.Color = paragraphFormat.RightBorderColor ?? Word.WdColor.wdColorBlack;
            }

            Word.Border newBottomBorder = newBorder[Word.WdBorderType.wdBorderBottom];
            newBottomBorder.LineStyle = paragraphFormat.BottomBorderLineStyle ?? Word.WdLineStyle.wdLineStyleNone;
            if (paragraphFormat.BottomBorderLineStyle != Word.WdLineStyle.wdLineStyleNone)
            {
                newBottomBorder.LineWidth = paragraphFormat.BottomBorderLineWidth ?? Word.WdLineWidth.wdLineWidth025pt;
                newBottomBorder.Color = paragraphFormat.BottomBorderColor ?? Word.WdColor.wdColorBlack;
            }

            // Each distance defaults to 0 when unset. These four apply to the border set as a
            // whole.
            newBorder.DistanceFromLeft = paragraphFormat.BorderDistanceFromLeft ?? 0;
            newBorder.DistanceFromTop = paragraphFormat.BorderDistanceFromTop ?? 0;
            newBorder.DistanceFromRight = paragraphFormat.BorderDistanceFromRight ?? 0;
            newBorder.DistanceFromBottom = paragraphFormat.BorderDistanceFromBottom ?? 0;
			newBorder.Shadow = paragraphFormat.BorderHasShadow ?? false;
        }
    }
}
