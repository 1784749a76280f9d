/*
 * Adds or removes a "Please Initial" text box in the headers of the Word document that was active
 * when the instance was created, and records the current state in the document property
 * IN-INITIALBLOCK-ON. ToggleInitialBlock unprotects the document if needed, disables track changes
 * and reads that property. The value "true" leads to RemoveInitialBlock; any other value,
 * including a missing one, leads to AddInitialBlock; protection is then restored. Insertion
 * anchors a text box inside a tagged content control in each existing, unlinked header. Removal
 * finds those controls by the same tag and deletes them together with their contents.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeTo.Common;
using SoldeTo.MultiLanguage;
using SoldeTo.Util;
using SoldeTo.Windows.ParagraphNumbering;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System.Windows.Threading;

namespace SoldeTo.Windows
{
    public class InitialBlockToggler
    {
        /// <summary>
        /// Used twice: as the fallback caption when no InitialsBlockCaption setting exists, and as
        /// the name of the paragraph style the caption uses.
        /// </summary>
        public const string HAS_InitialBlock = "Please Initial";

        public const string TRUE = "true";

        const string FALSE = "false";

        private Microsoft.Office.Interop.Word.Document document;

        public InitialBlockToggler()
        {
            document = ThisAddIn.Instance.Application.ActiveDocument;
        }

        /// <summary>
        /// With saveProperty false the headers change but IN-INITIALBLOCK-ON keeps its old value,
        /// so the next toggle takes the same branch again.
        /// </summary>
        public void ToggleInitialBlock(bool saveProperty = true)
        {
            var pm = new ProtectionManager(document, false);
            pm.UnprotectIfNeeded();

            var initialsBlockOn = DocumentPropertyUtil.ReadProperty("IN-INITIALBLOCK-ON");

            // Track changes stays disabled for the whole add or remove; the using block ends
            // before ReProtectIfNeeded runs.
            using (var trackChangesDisabler = new TrackChangesDisabler(ThisAddIn.Instance.Application.ActiveDocument))
            {
                trackChangesDisabler.DisableTrackChanges();

                if (initialsBlockOn == TRUE)
                {
                    RemoveInitialBlock(saveProperty);
                }
                else
                {
                    AddInitialBlock(saveProperty);
                }
            }
            pm.ReProtectIfNeeded();
        }

        private void AddInitialBlock(bool saveProperty)
        {
            ParagraphNumberingToolbarManager.Instance.RestoreWindowIfNecessary();

            InsertInitialBlock(saveProperty);
        }

        /// <summary>
        /// This internal entry does none of ToggleInitialBlock's unprotecting or track-changes
        /// handling. Screen updating is off for the whole run and is switched back on in the
        /// finally block, also when the compatibility-mode check makes it return early.
        /// </summary>
        internal void InsertInitialBlock(bool saveProperty)
        {
            ThisAddIn.Instance.Application.ScreenUpdating = false;
            if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating")) { Logger.Log("Disabled Screen Updating (InitialBlockToggler.cs > InsertInitialBlock)"); }

            try
            {
                if (!DocumentUtil.ShowCompatibilityModeErrorPreventive())
                    return;

                String InitialsBlockCaption = SettingsManager.GetSetting("InitialsBlockCaption", "Tools", HAS_InitialBlock, MLanguageUtil.ActiveDocumentLanguage);

                // Visits every header of every section: primary, first page and even pages. Only
                // headers that exist and are not linked to the previous section get a block,
                // because a linked header shows the previous section's content. A failure in one
                // header is logged and the loop continues with the next.
                foreach (Object sectionObject in document.Sections)
                    foreach (HeaderFooter HeaderFooter in ((Section)sectionObject).Headers)
                    {
                        if (HeaderFooter.Exists && HeaderFooter.LinkToPrevious == false)
                        {
                            try
                            {
                                // 1. Add a Content Control to HeaderFooter which will serve as an anchor
                                Range headerFooterRange = HeaderFooter.Range;
                                // Collapsing to the end places the new control after any existing
                                // header text instead of wrapping that text.
                                headerFooterRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                                ContentControl contentControl = document.ContentControls.Add(WdContentControlType.wdContentControlRichText, headerFooterRange);
                                // RemoveInitialBlock finds the block again only through this tag.
                                contentControl.Tag = "IN-INITIALBLOCK";

                                // 2. Find the Range of the Content Control
                                Range shapeAnchor = contentControl.Range;
                                // A single space gives the control content to anchor on.
                                // deleteRange keeps the span of that space, because shapeAnchor is
                                // then collapsed to a point at the control's start for the text
                                // box anchor.
                                shapeAnchor.Text = " ";
                                Range deleteRange = shapeAnchor.Duplicate;
                                shapeAnchor.Collapse(WdCollapseDirection.wdCollapseStart);

                                // 3. Add a textbox in the HeaderFooter
                                AddPleaseInitialTextbox(HeaderFooter, shapeAnchor, InitialsBlockCaption);

                                // 4. Delete the Content Control
                                deleteRange.Delete(Type.Missing, Type.Missing);
                            }
                            catch (Exception e)
                            {
                                SoldeTo.Common.Logger.LogException(e);
                            }
                        }
                    }

                // Reached even if some headers failed or none qualified, so the property can read
                // true while a header has no block.
                if (saveProperty)
                {
                    DocumentPropertyUtil.SaveShortProperty("IN-INITIALBLOCK-ON", TRUE, true);
                }
            }
            catch (Exception ex)
            {
                SoldeTo.Common.Logger.LogException(ex);
            }
            finally
            {
                ThisAddIn.Instance.Application.ScreenUpdating = true;
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating")) { Logger.Log("Enabled Screen Updating (InitialBlockToggler.cs > InsertInitialBlock)"); }
            }
        }

        /// <summary>
        /// Fills the text box with the caption in the initials style, then adds a second Normal
        /// paragraph whose space before equals the style's font size (10 pt for a newly created
        /// style). The 64 by 93 size given at creation is replaced in PositionStamp.
        /// </summary>
        private Microsoft.Office.Interop.Word.Shape AddPleaseInitialTextbox(HeaderFooter header, Range anchor, string initialsBlockCaption)
        {
            var shapes = header.Shapes;

            var textOrientation = MsoTextOrientation.msoTextOrientationHorizontal;
            const float left = 0;
            const float top = 0;
            const float width = 64;
            const float height = 93;
            var shape = shapes.AddTextbox(textOrientation, left, top, width, height, anchor);
            shape.TextFrame.TextRange.Text = initialsBlockCaption;
            shape.TextFrame.TextRange.Paragraphs.Style = GetOrCreatePleaseInitialStyle().NameLocal;

            // For some reason, the PleaseInitial style's SpaceBefore is not respected here.
            // To workaround this, insert another paragraph with Normal style
            shape.TextFrame.TextRange.Paragraphs.Add();
            shape.TextFrame.TextRange.Paragraphs[2].Style = WdBuiltinStyle.wdStyleNormal;
            shape.TextFrame.TextRange.Paragraphs[2].Range.ParagraphFormat.SpaceBefore = GetOrCreatePleaseInitialStyle().Font.Size;
            shape.TextFrame.TextRange.Paragraphs[2].Range.ParagraphFormat.SpaceAfter = 0;
            shape.TextFrame.TextRange.Paragraphs[2].Range.ParagraphFormat.LineSpacing = 1;

            PositionStamp(shape);
            return shape;
        }

        /// <summary>
        /// Sets the box to 94 by 64 pt, aligned to the page's right and bottom edges through the
        /// wdShapeRight and wdShapeBottom special values, with no outline and no inner margins. The
        /// method returns before the delayed width adjustment below has run.
        /// </summary>
        private void PositionStamp(Microsoft.Office.Interop.Word.Shape shape)
        {
            int textboxWidth = 94;
            int textboxHeight = 64;

            shape.Width = textboxWidth;
            shape.Height = textboxHeight;

            shape.Left = (float)WdShapePosition.wdShapeRight;
            shape.RelativeHorizontalPosition = WdRelativeHorizontalPosition.wdRelativeHorizontalPositionPage;
            shape.Top = (float)WdShapePosition.wdShapeBottom;
            shape.RelativeVerticalPosition = WdRelativeVerticalPosition.wdRelativeVerticalPositionPage;

            shape.Line.Visible = MsoTriState.msoFalse;

            // Captured on the calling thread because the continuation runs on a thread-pool
            // thread; Invoke sends the widening back to this thread, where the Word objects were
            // obtained.
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

            var textFrame = shape.TextFrame;

            textFrame.MarginLeft = 0;
            textFrame.MarginRight = 0;
            textFrame.MarginTop = 0;
            textFrame.MarginBottom = 0;            

            // After 500 ms the width grows by 1 pt per step while the caption still overflows,
            // with a cap of 2000 pt. For example, if the text first fits at 120 pt, the loop runs
            // 26 times from 94.
            System.Threading.Tasks.Task.Delay(500).ContinueWith(t =>
            {
                dispatcher.Invoke(() =>
                {
                    while (textFrame.Overflowing && shape.Width < 2000)
                    {
                        shape.Width += 1;
                    }
                });
            });
        }

        /// <summary>
        /// Gets the style through SettingsManager and builds it only when that returns null: based
        /// on Normal, 10 pt bold (-1 is Word's true), 9 pt left and 24 pt right indent, and no
        /// space before or after. The borders below are applied on every call, so an existing style
        /// also ends up boxed.
        /// </summary>
        private Microsoft.Office.Interop.Word.Style GetOrCreatePleaseInitialStyle()
        {
            var initialsBlockStyle = SettingsManager.GetOrCreateDefaultStyle(HAS_InitialBlock, WdStyleType.wdStyleTypeParagraphOnly);
            if (initialsBlockStyle == null)
            {
                initialsBlockStyle = ThisAddIn.Instance.Application.ActiveDocument.Styles.Add(HAS_InitialBlock, WdStyleType.wdStyleTypeParagraphOnly);
                object baseStyle = Utils.GetLocalizedStyleNameFromBuiltInStyle(WdBuiltinStyle.wdStyleNormal);
                initialsBlockStyle.set_BaseStyle(ref baseStyle);
                initialsBlockStyle.ParagraphFormat.SpaceBefore = 0;
                initialsBlockStyle.Font.Size = 10;
                initialsBlockStyle.Font.Bold = -1;
                initialsBlockStyle.ParagraphFormat.LeftIndent = 9;
                initialsBlockStyle.ParagraphFormat.RightIndent = 24;
                initialsBlockStyle.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
                initialsBlockStyle.ParagraphFormat.SpaceAfter = 0;
            }

            // Paragraph borders on all four sides, 0.5 pt black, with 4 pt above and 31 pt below
            // the caption inside the box; the horizontal border between paragraphs is turned off.
            initialsBlockStyle.Borders.Enable = -1;
            initialsBlockStyle.Borders.DistanceFromTop = 4;
            initialsBlockStyle.Borders.DistanceFromBottom = 31;

            var lineBorderLeft = initialsBlockStyle.Borders[WdBorderType.wdBorderLeft];
            lineBorderLeft.LineStyle = WdLineStyle.wdLineStyleSingle;
            lineBorderLeft.LineWidth = WdLineWidth.wdLineWidth050pt;
            lineBorderLeft.Color = WdColor.wdColorBlack;

            var lineBorderTop = initialsBlockStyle.Borders[WdBorderType.wdBorderTop];
            lineBorderTop.LineStyle = WdLineStyle.wdLineStyleSingle;
            lineBorderTop.LineWidth = WdLineWidth.wdLineWidth050pt;
            lineBorderTop.Color = WdColor.wdColorBlack;

            var lineBorderRight = initialsBlockStyle.Borders[WdBorderType.wdBorderRight];
            lineBorderRight.LineStyle = WdLineStyle.wdLineStyleSingle;
            lineBorderRight.LineWidth = WdLineWidth.wdLineWidth050pt;
            lineBorderRight.Color = WdColor.wdColorBlack;

            var lineBorderBottom = initialsBlockStyle.Borders[WdBorderType.wdBorderBottom];
            lineBorderBottom.LineStyle = WdLineStyle.wdLineStyleSingle;
            lineBorderBottom.LineWidth = WdLineWidth.wdLineWidth050pt;
            lineBorderBottom.Color = WdColor.wdColorBlack;

            var lineBorderHorizontal = initialsBlockStyle.Borders[WdBorderType.wdBorderHorizontal];
            lineBorderHorizontal.LineStyle = WdLineStyle.wdLineStyleNone;

            return initialsBlockStyle;
        }

        /// <summary>
        /// Collects the content controls from primary, first-page and even-page headers and deletes
        /// those carrying the block's tag; Delete(true) also removes each control's contents. The
        /// property is set to false even when no tagged control was found.
        /// </summary>
        private void RemoveInitialBlock(bool saveProperty)
        {
            using (var trackChangesDisabler = new TrackChangesDisabler(ThisAddIn.Instance.Application.ActiveDocument))
            {
                trackChangesDisabler.DisableTrackChanges();

                var contentControls = GetHeaderContentControls(WdHeaderFooterIndex.wdHeaderFooterPrimary);
                contentControls.AddRange(GetHeaderContentControls(WdHeaderFooterIndex.wdHeaderFooterFirstPage));
                contentControls.AddRange(GetHeaderContentControls(WdHeaderFooterIndex.wdHeaderFooterEvenPages));

                if (contentControls.Count > 0)
                {
                    foreach (ContentControl cc in contentControls)
                    {
                        if (cc.Tag == "IN-INITIALBLOCK")
                        {
                            cc.Delete(true);
                        }
                    }
                }

                if (saveProperty)
                {
                    DocumentPropertyUtil.SaveShortProperty("IN-INITIALBLOCK-ON", FALSE, true);
                }
            }
        }

        /// <summary>
        /// Searches every section's header, continuous sections included, as InsertInitialBlock
        /// fills them. Headers linked to the previous section are skipped: a linked header would
        /// return the same controls twice.
        /// </summary>
        public List<ContentControl> GetHeaderContentControls(WdHeaderFooterIndex headerIndex)
        {
            // Unlike InsertInitialBlock, this does not check Header.Exists; the list is empty when
            // no unlinked header of this kind holds a control.
            List<ContentControl> contentControls = new List<ContentControl>();

            foreach (Microsoft.Office.Interop.Word.Section Section in document.Sections)

                {
                    var Header = Section.Headers[headerIndex];

                    if (Header.LinkToPrevious == false)
                    {
                        foreach (Microsoft.Office.Interop.Word.ContentControl CC in Header.Range.ContentControls)
                            contentControls.Add(CC);
                    }
                }

            return contentControls;
        }
    }
}
