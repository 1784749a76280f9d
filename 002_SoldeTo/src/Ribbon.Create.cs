/*
 * Handles the remaining ribbon ids that the main switch and RunCommand leave to it. Each template
 * button runs NewDocumentFromTemplate, which checks the licence, lets the user choose one of the
 * firm's templates and downloads it. It then tags the new document with the template type, fills
 * in the clause-library references, and opens the type's pane. The other ids pass their own
 * licence check and then open a window or pane, or refresh the existing pane.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.Common.Models;
using SoldeTo.TaskPaneControls.WordDa;
using SoldeTo.Util;
using SoldeTo.VSTOAuthor;
using SoldeTo.Windows;
using SoldeTo.Windows.WordDa.Library;

namespace SoldeTo
{
    /// <summary>
    /// onAction of the Create, document assembly and users groups: new documents from the firm's
    /// templates, their panes, the clause library, template design and the users window.
    /// </summary>
    public partial class Ribbon
    {
        private static void RunCreateCommand(string controlId)
        {
            switch (controlId)
            {
                // Three ids all create a blank document. The template cases call
                // NewDocumentFromTemplate without an outer check because that method checks the
                // licence itself.
                case "blankDocument":
                case "LXNewDocsBS":
                case "LXBlankDocsBS":
                    NewDocumentFromTemplate(OperationType.Blank_Document, TemplateType.BlankDocument);
                    break;
                case "menuButtonLetterDocument":
                    NewDocumentFromTemplate(OperationType.Letter, TemplateType.Letter);
                    break;
                case "menuButtonMemoDocument":
                    NewDocumentFromTemplate(OperationType.Memo, TemplateType.Memo);
                    break;
                case "menuButtonFaxDocument":
                    NewDocumentFromTemplate(OperationType.Fax, TemplateType.Fax);
                    break;
                case "menuButtonEnvelopeDocument":
                    NewDocumentFromTemplate(OperationType.Envelope, TemplateType.Envelope);
                    break;
                case "menuButtonLabelsDocument":
                    NewDocumentFromTemplate(OperationType.Labels, TemplateType.Labels);
                    break;
                case "UpdateData":
                    if (Login.AssureLogin(OperationType.Update_Data).HasValue)
                    {
                        // Refreshes the task pane that is already there; no new pane is created
                        // here.
                        CustomTaskPaneUtil.RefreshExistingTaskPane();
                    }
                    break;
                case "BtnCreateDocumentFromSelection":
                    if (Login.AssureLogin(OperationType.Create_Document_from_Selection).HasValue)
                    {
                        ShowCreateDocumentFromSelectionDialog();
                    }
                    break;
                case "BtnAttachTemplate":
                    if (Login.AssureLogin(OperationType.AttachTemplate).HasValue)
                    {
                        ShowAttachTemplateDialog();
                    }
                    break;
                case "TemplateDesigner":
                    if (Login.AssureLogin(OperationType.Template_Creator).HasValue)
                    {
                        ShowTemplateDesignerPane();
                    }
                    break;
                case "BtnLibrary":
                    if (Login.AssureLogin(OperationType.Clauses).HasValue)
                    {
                        // The same library window serves both buttons. The first flag shows fixed
                        // clauses, and the second shows clause groups for the builder.
                        ShowClauseLibraryWindow(true, false);
                    }
                    break;
                case "BtnClauseBuilder":
                    if (Login.AssureLogin(OperationType.Clause_Builder).HasValue)
                    {
                        ShowClauseLibraryWindow(false, true);
                    }
                    break;
                case "AuthorsManagement__btn":
                // The group's button and the Home copy open the same users window.
                case "HomeAuthorsManagement__btn":
                    if (Login.AssureLogin(OperationType.Manage_Users).HasValue)
                    {
                        ShowManageUsersWindow();
                    }
                    break;
            }
        }

        /// <summary>
        /// A new document from the firm's template of the type (the user picks one when there are
        /// several), marked with its type, then the type's pane to fill it in.
        /// </summary>
        private static void NewDocumentFromTemplate(OperationType operationType, TemplateType templateType)
        {
            // A failed licence check ends the command before any template is offered.
            if (!Login.AssureLogin(operationType).HasValue)
            {
                return;
            }
            NewDocumentFromTemplate(templateType);
        }

        /// <summary>What the command runs once the licence check has passed.</summary>
        internal static void NewDocumentFromTemplate(TemplateType templateType)
        {
            // A null choice ends the command with no document created and no pane shown.
            TemplateListModel template = Utils.PresentTemplateToChooseFrom(templateType);
            if (template == null)
            {
                return;
            }
            Document document = Utils.DownloadAndGetTemplate(template, false, false, null, false).Document;
            // The type is saved as its enum integer in text form under LX-TEMPLATE-TYPE. This
            // happens before the clauses are filled and the pane is opened.
            DocumentPropertyUtil.SaveShortProperty("LX-TEMPLATE-TYPE", ((int)templateType).ToString(), true, document);
            FillFixedClauses(document);
            ShowTemplatePane(templateType);
        }

        /// <summary>
        /// The template's references to the clause library take their clauses: a fixed clause
        /// from its library, a clause group the clause the user picks; then the libraries'
        /// data-fill questions join the document's for its pane.
        /// </summary>
        private static void FillFixedClauses(Document document)
        {
            // Controls with a null title fail the == true test and are skipped. The matches are
            // copied to a list first, so the loop walks this fixed set.
            var references = document.ContentControls.Cast<ContentControl>().Where(x => x.Title?.StartsWith("FCLibrary~") == true).ToList();
            // A template with no library references skips the helpers, including their question
            // insertion.
            if (references.Count == 0)
            {
                return;
            }
            var fixedClauseHelper = new FixedClauseHelper();
            var fixedClauseGroupHelper = new FixedClauseGroupHelper();
            foreach (ContentControl contentControl in references)
            {
                // Any FCLibrary~ control whose title also contains FCClause~ is filled as a single
                // clause. Every other reference is treated as a clause group.
                if (contentControl.Title.Contains("FCClause~"))
                {
                    fixedClauseHelper.FillFixedClauseContentControl(contentControl);
                }
                else
                {
                    fixedClauseGroupHelper.FillFixedClauseContentControl(contentControl);
                }
            }
            // Each helper is created once for the whole loop, and each inserts its questions once,
            // after every reference has been filled.
            fixedClauseHelper.InsertQuestions();
            fixedClauseGroupHelper.InsertQuestions();
        }

        // Each window has its own method, so that a host that cannot load the windows (WPF) still
        // runs the callback up to the window.
        private static void ShowTemplatePane(TemplateType templateType)
        {
            // Template types with no pane type get no pane. The document has still been created
            // and tagged.
            Type paneType = CustomTaskPaneUtil.GetTaskPaneTypeAfterTemplateType(templateType);
            if (paneType == null)
            {
                return;
            }
            // The pane type must have a parameterless constructor and be a WPF UserControl, or
            // this cast fails.
            var pane = (System.Windows.Controls.UserControl)Activator.CreateInstance(paneType);
            CustomTaskPaneUtil.CreateCustomTaskPane(VELVIREN, pane).Visible = true;
            // A pane that does not implement IRefreshData is passed on as null.
            CustomTaskPaneUtil.AutoPopulateIfNeeded(pane as IRefreshData);
        }

        private static void ShowCreateDocumentFromSelectionDialog()
        {
            new CreateDocumentFromSelectionDialog().ShowDialog();
        }

        private static void ShowAttachTemplateDialog()
        {
            new AttachTemplateDialog().ShowDialog();
        }

        private static void ShowTemplateDesignerPane()
        {
            CustomTaskPaneUtil.CreateCustomTaskPane(VELVIREN, new TemplateDesigner()).Visible = true;
        }

        private static void ShowClauseLibraryWindow(bool fixedClauses, bool fixedClausesGroups)
        {
            var window = new VelvirenWordDaLibraryWindow(fixedClauses, fixedClausesGroups);
            // When Open is false, the window is not shown and the click ends there.
            if (window.Open)
            {
                window.ShowDialog();
            }
        }

        private static void ShowManageUsersWindow()
        {
            new ManageUsers().ShowDialog();
        }
    }
}
