/*
 * Re-bases the active document on a template the user picks. The template is downloaded and opened
 * as a document of its own, and every section of the active document takes its first section's
 * page margins, header and footer distances and header paragraph spacing. A few document
 * properties and variables are carried across as well. The opened template is then closed unsaved,
 * its file is attached just long enough for UpdateStyles to pull its styles in, and the new
 * template type is recorded. Picking nothing in the chooser leaves everything untouched.
 */
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.Common.Models;
using System;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        /// <summary>
        /// The template document is only read; every write goes to the document that is active when
        /// the chooser closes.
        /// </summary>
        public static void AttachTemplate(TemplateType templateType)
        {
            // Null when the chooser is closed without a choice, in which case the method returns
            // without changing anything.
            TemplateListModel templateModel = Utils.PresentTemplateToChooseFrom(templateType);

            //if template was choosen in selection
            if (templateModel != null)
            {
                // Taken from the application after the chooser has closed, so the writes below go
                // to the document active at that moment.
                Document document = ThisAddIn.Instance.Application.ActiveDocument;
                CustomTaskPaneUtil.CloseTaskpanesOfDocument(document);

                // Everything below reads from templateDownloadModel.Document and writes to
                // document; the download runs before screen updating is turned off, so a failure
                // here leaves updating as it was.
                TemplateDownloadModel templateDownloadModel = Utils.DownloadAndGetTemplate(templateModel, false, false, null, false);
                // Turned back on after the catch block, so it is restored both when the copying
                // succeeds and when a failure is logged.
                ThisAddIn.Instance.Application.ScreenUpdating = false;
                try
                {
                    // The message is written only when logging is enabled for the ScreenUpdating
                    // function.
                    if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                    {
                        Logger.Log("Disabled Screen Updating (AttachTemplate.xaml.cs > AttachTemplate)");
                    }
                    //Set new margins, Header/Footer properties
                    foreach (Section section in document.Sections)
                    {
                        // Each section takes the values of the template's first section, whatever
                        // the template's other sections hold. A value of exactly 9999999 leaves
                        // the setting as it is; anything above 1584 is cut to 1584. For example, a
                        // top margin of 72 is copied as 72, and one of 2000 becomes 1584.
                        float marginTop = templateDownloadModel.Document.Sections.First.PageSetup.TopMargin;
                        if (marginTop != 9999999f)
                        {
                            if (marginTop <= 1584f)
                            {
                                section.PageSetup.TopMargin = marginTop;
                            }
                            else
                            {
                                section.PageSetup.TopMargin = 1584f;
                            }
                        }
                        // The bottom, left and right margins below follow the same skip-and-cap
                        // rule as the top margin.
                        float marginBottom = templateDownloadModel.Document.Sections.First.PageSetup.BottomMargin;
                        if (marginBottom != 9999999f)
                        {
                            if (marginBottom <= 1584f)
                            {
                                section.PageSetup.BottomMargin = marginBottom;
                            }
                            else
                            {
                                section.PageSetup.BottomMargin = 1584f;
                            }
                        }
                        float marginLeft = templateDownloadModel.Document.Sections.First.PageSetup.LeftMargin;
                        if (marginLeft != 9999999f)
                        {
                            if (marginLeft <= 1584f)
                            {
                                section.PageSetup.LeftMargin = marginLeft;
                            }
                            else
                            {
                                section.PageSetup.LeftMargin = 1584f;
                            }
                        }
                        float marginRight = templateDownloadModel.Document.Sections.First.PageSetup.RightMargin;
                        if (marginRight != 9999999f)
                        {
                            if (marginRight <= 1584f)
                            {
                                section.PageSetup.RightMargin = marginRight;
                            }
                            else
                            {
                                section.PageSetup.RightMargin = 1584f;
                            }
                        }
                        // The header and footer distances share the same 9999999 skip and 1584 cap
                        // as the margins.
                        float headerDistance = templateDownloadModel.Document.Sections.First.PageSetup.HeaderDistance;
                        if (headerDistance != 9999999f)
                        {
                            if (headerDistance <= 1584f)
                            {
                                section.PageSetup.HeaderDistance = headerDistance;
                            }
                            else
                            {
                                section.PageSetup.HeaderDistance = 1584f;
                            }
                        }

                        float footerDistance = templateDownloadModel.Document.Sections.First.PageSetup.FooterDistance;
                        if (footerDistance != 9999999f)
                        {
                            if (footerDistance <= 1584f)
                            {
                                section.PageSetup.FooterDistance = footerDistance;
                            }
                            else
                            {
                                section.PageSetup.FooterDistance = 1584f;
                            }
                        }

                        //Set headers and footer paragraph property and line spacing 0=>single,1=>one half,2=>double, 3=> at least, 4 => exact and 5 => multiple
                        //// HEADER FIRST PAGE
                        if (section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Exists)
                        {
                            // Only runs when the target section already has a first-page header,
                            // so none is created here. LineSpacing is assigned before
                            // LineSpacingRule, both read from the template's first-page header.
                            section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.ParagraphFormat.LineSpacing = templateDownloadModel.Document.Sections.First.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.ParagraphFormat.LineSpacing;
                            section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.ParagraphFormat.LineSpacingRule = templateDownloadModel.Document.Sections.First.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.ParagraphFormat.LineSpacingRule;
                            section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.ParagraphFormat.SpaceAfter = templateDownloadModel.Document.Sections.First.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.ParagraphFormat.SpaceAfter;
                            section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.ParagraphFormat.SpaceBefore = templateDownloadModel.Document.Sections.First.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.ParagraphFormat.SpaceBefore;

                        }
                        //// HEADER EVEN PAGES
                        if (section.Headers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].Exists)
                        {
                            // The even-page header's four values are read from the template's
                            // first-page header.
                            section.Headers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range.ParagraphFormat.LineSpacing = templateDownloadModel.Document.Sections.First.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.ParagraphFormat.LineSpacing;
                            section.Headers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range.ParagraphFormat.LineSpacingRule = templateDownloadModel.Document.Sections.First.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.ParagraphFormat.LineSpacingRule;
                            section.Headers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range.ParagraphFormat.SpaceAfter = templateDownloadModel.Document.Sections.First.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.ParagraphFormat.SpaceAfter;
                            section.Headers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range.ParagraphFormat.SpaceBefore = templateDownloadModel.Document.Sections.First.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.ParagraphFormat.SpaceBefore;

                        }
                        //// HEADER PRIMARY
                        section.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.ParagraphFormat.LineSpacing = templateDownloadModel.Document.Sections.First.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.ParagraphFormat.LineSpacing;
                        // The primary header is updated in every section without an Exists check,
                        // from the template's primary header.
                        section.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.ParagraphFormat.LineSpacingRule = templateDownloadModel.Document.Sections.First.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.ParagraphFormat.LineSpacingRule;
                        section.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.ParagraphFormat.SpaceAfter = templateDownloadModel.Document.Sections.First.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.ParagraphFormat.SpaceAfter;
                        section.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.ParagraphFormat.SpaceBefore = templateDownloadModel.Document.Sections.First.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.ParagraphFormat.SpaceBefore;

                    }
                    //Copy document properties from new document and use them for existing document
                    string docIdSettingsPropValue = DocumentPropertyUtil.ReadProperty("DOCUMENTID-SETTINGS", templateDownloadModel.Document);
                    // Each property and variable is copied only when the template holds a
                    // non-blank value, so a blank template value never clears what the active
                    // document already has.
                    if (!string.IsNullOrWhiteSpace(docIdSettingsPropValue))
                    {
                        DocumentPropertyUtil.SaveShortProperty("DOCUMENTID-SETTINGS", docIdSettingsPropValue, true, document);
                    }

                    string docIdAutoUpdateProp = DocumentPropertyUtil.ReadProperty("WordLXNoDocIdAutoUpdate", templateDownloadModel.Document);
                    if (!string.IsNullOrWhiteSpace(docIdAutoUpdateProp))
                    {
                        DocumentPropertyUtil.SaveShortProperty("WordLXNoDocIdAutoUpdate", docIdAutoUpdateProp, true, document);
                    }

                    //Set values paper type to document
                    var paperTypeVariable = Utils.GetDocumentVariable(templateDownloadModel.Document, "PaperType");
                    if (!string.IsNullOrWhiteSpace(paperTypeVariable))
                        Utils.SetDocumentVariable(document, "PaperType", paperTypeVariable);

                    var preOverlayPaperType = Utils.GetDocumentVariable(templateDownloadModel.Document, "PreOverlayPaperType");
                    if (!string.IsNullOrWhiteSpace(preOverlayPaperType))
                        Utils.SetDocumentVariable(document, "PreOverlayPaperType", preOverlayPaperType);

                }
                catch (Exception ex)
                {
                    // A failure anywhere in the copying is logged and swallowed; closing the
                    // template and attaching its styles still run below.
                    Logger.LogException(ex);
                }
                ThisAddIn.Instance.Application.ScreenUpdating = true;
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Enabled Screen Updating (AttachTemplate.xaml.cs > AttachTemplate)");
                }

                // Marking the template document as saved, together with wdDoNotSaveChanges, closes
                // it without a save prompt and leaves the downloaded file as it was.
                if (!templateDownloadModel.Document.Saved)
                {
                    templateDownloadModel.Document.Saved = true;
                }

                var d = templateDownloadModel.Document;
                // Close takes its arguments by reference, so each one needs an object variable;
                // Type.Missing leaves the format and routing options at their defaults.
                object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                object originalFormat = Type.Missing;
                object routeDocument = Type.Missing;
                ((_Document)d).Close(ref saveChanges, ref originalFormat, ref routeDocument);

                //Following sequence required. First attach to activeDocument then UpdateStyles() and then reset attached template to "".
                object path = templateDownloadModel.TemplatePath;
                // UpdateStyles copies the styles of the attached template into the document, so
                // the downloaded path must be attached first. Afterwards the attachment is set to
                // an empty value, so the document keeps the copied styles but is no longer
                // attached to that file.
                document.set_AttachedTemplate(ref path);

                document.UpdateStyles();
                object emptyStr = string.Empty;
                document.set_AttachedTemplate(ref emptyStr);

                //Update new template type for TemplatePanel
                DocumentPropertyUtil.SaveShortProperty("LX-TEMPLATE-TYPE", ((int)templateType).ToString(), true, null);
            }
        }
    }
}
