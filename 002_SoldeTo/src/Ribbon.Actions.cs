/*
 * Routes the add-in's ribbon clicks to the features they start. OnAction ignores every click until
 * the add-in instance exists and has finished starting up. It then picks a case by the control's
 * id. Most cases first call Login.AssureLogin for that feature's operation type, and do nothing
 * unless the result has a value. Ids matched by no case go to RunCommand and then to
 * RunCreateCommand, and each of those ignores ids it does not know. The multi-print settings are
 * cached on ThisAddIn.Instance and shared by both multi-print cases.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.TaskPaneControls.WordDa;
using SoldeTo.Managers;
using SoldeTo.Util;
using SoldeTo.Windows;
using ParagraphNumberingToolbarManager = SoldeTo.Windows.ParagraphNumbering.ParagraphNumberingToolbarManager;

namespace SoldeTo
{
    /// <summary>
    /// The ribbon XML's onAction callbacks, handing each control to its handler.
    /// </summary>
    public partial class Ribbon
    {
        /// <summary>Title of the add-in's task panes.</summary>
        private const string VELVIREN = "Velviren";

        /// <summary>Whether the firm has the court forms (asked of the web API once per ribbon).</summary>
        private bool? hasInformEnabled;

        /// <summary>
        /// Builds a new check object on every call, hands it the control and this ribbon, and
        /// returns whatever that check answers.
        /// </summary>
        public bool HasInformEnabled(IRibbonControl control)
        {
            return new InformEnabledCheck { control = control, ribbon = this }.IsInformEnabled();
        }

        /// <summary>
        /// False when Word has no documents open, true from one open document upward.
        /// </summary>
        private bool HasDocumentOpen()
        {
            return ThisAddIn.Instance.Application.Documents.Count > 0;
        }

        /// <summary>Block indent added or removed on both sides: half an inch.</summary>
        private const float BLOCK_INDENT = 36f;

        /// <summary>
        /// This and the next two callbacks pass the control straight on to their click handlers,
        /// with no id switch of their own.
        /// </summary>
        public void OnParagraphButtonClick(IRibbonControl control)
        {
            BtnNormal_Click(control);
        }

        public void OnIndentButtonClick(IRibbonControl control)
        {
            AddIndentButton_Click(control);
        }

        public void OnCharacterButtonClick(IRibbonControl control)
        {
            AddCharacterButton_Click(control);
        }

        /// <summary>
        /// onAction of the static buttons (style tools, line spacing, paste as text, numbering
        /// toolbar, initial block, letterhead, data fill, and the commands of RibbonCommands); the dynamic
        /// menus' buttons have their own.
        /// </summary>
        public void OnAction(IRibbonControl control)
        {
            // A click that arrives before startup completes, or before the instance exists, is
            // dropped silently rather than reaching any feature.
            if (ThisAddIn.Instance == null || !ThisAddIn.Instance.startupCompleted)
            {
                return;
            }
            // Ids are matched exactly and case-sensitively. An id that no case here names falls
            // through to the default branch.
            switch (control.Id)
            {
                // The five style tools share one handler, which receives the control so it can
                // tell them apart. This switch runs no licence check for them.
                case "BtnToggleBlockIndent":
                case "BtnKeepTogether":
                case "BtnToggleAlignment":
                case "BtnMakeSelectionParagraph":
                case "BtnQuotationMarks":
                    Btn_Click(control);
                    break;
                case "BtnToggleToolbar":
                    // Every licence-gated case follows this pattern: the feature runs only when
                    // AssureLogin returns a value, and otherwise the click does nothing. The three
                    // paragraph-numbering cases share the Paragraph_numbering operation type.
                    if (Login.AssureLogin(OperationType.Paragraph_numbering).HasValue)
                    {
                        ToggleNumberingToolbar();
                    }
                    break;
                case "BtnParagraphNumbering":
                case "BtnAdvancedParagraphNumberingOptions":
                    if (Login.AssureLogin(OperationType.Paragraph_numbering).HasValue)
                    {
                        // Only the advanced-options id passes true, so that button opens the
                        // advanced options directly. doNotApply is always false from the ribbon,
                        // so the scheme is applied to the selection.
                        ShowParagraphNumberingMainWindow(control.Id == "BtnAdvancedParagraphNumberingOptions", false);
                    }
                    break;
                case "BtnAdjustParagraphNumbering":
                    if (Login.AssureLogin(OperationType.Paragraph_numbering).HasValue)
                    {
                        ShowParagraphNumberingOptionsWindow();
                    }
                    break;
                case "BtnInitialBlock":
                    if (Login.AssureLogin(OperationType.Initial_Block).HasValue)
                    {
                        ToggleInitialBlock();
                    }
                    break;
                case "BtnLetterhead":
                    if (Login.AssureLogin(OperationType.Letterhead).HasValue)
                    {
                        new SoldeTo.Letterhead.LetterheadToggler().ToggleLetterhead();
                    }
                    break;
                case "BtnSingleSpacing":
                // All three spacing ids reach SetLineSpacing, which tells them apart by the
                // control's id.
                case "Btn1dot5Spacing":
                case "BtnDoubleSpacing":
                    if (Login.AssureLogin(OperationType.Line_spacing).HasValue)
                    {
                        SetLineSpacing(control);
                    }
                    break;
                case "PasteUnformattedText":
                    if (Login.AssureLogin(OperationType.Paste_Unformatted_Text).HasValue)
                    {
                        PasteUnformattedText();
                    }
                    break;
                case "RunInHeadings":
                    if (Login.AssureLogin(OperationType.Run_In_Headings).HasValue)
                    {
                        ShowRunInHeadingsWindow();
                    }
                    break;
                case "TableOfContent":
                    if (Login.AssureLogin(OperationType.Table_Of_Contents).HasValue)
                    {
                        ShowTableOfContentsWindow();
                    }
                    break;
                case "DataSource":
                    if (Login.AssureLogin(OperationType.Data_Source).HasValue)
                    {
                        ShowDataSourceWindow();
                    }
                    break;
                case "BtnInsertTable":
                    if (Login.AssureLogin(OperationType.Insert_Table).HasValue)
                    {
                        ShowTableInsertionWindow();
                    }
                    break;
                case "BtnInsertSequentialNumbering":
                    if (Login.AssureLogin(OperationType.Sequential_Numbering).HasValue)
                    {
                        ShowSequentialNumberingDialog();
                    }
                    break;
                case "BtnDocId":
                    if (Login.AssureLogin(OperationType.Document_Id).HasValue)
                    {
                        ShowDocIdWindow();
                    }
                    break;
                case "BtnDraftDateStamp":
                    if (Login.AssureLogin(OperationType.Draft_Date_Stamp).HasValue)
                    {
                        ShowDraftDateStampWindow();
                    }
                    break;
                case "BtnFinalizeDocument":
                    if (Login.AssureLogin(OperationType.Finalize_Document).HasValue)
                    {
                        ShowFinalizeDocumentWindow();
                    }
                    break;
                case "BtnDataFill":
                // The group's button and the Home tab's copy of it do the same thing.
                case "HomeBtnDataFill":
                    if (Login.AssureLogin(OperationType.DataFill).HasValue)
                    {
                        ShowDataFillPane();
                    }
                    break;
                case "InsertEntity":
                    if (Login.AssureLogin(OperationType.Insert_Entities).HasValue)
                    {
                        InsertEntities();
                    }
                    break;
                case "BtnInsertContacts":
                // Two ids share the contacts picker and the Contacts licence check.
                case "BtnAddRecipient":
                    if (Login.AssureLogin(OperationType.Contacts).HasValue)
                    {
                        InsertContacts();
                    }
                    break;
                case "MultiPrintSettings":
                    // Both multi-print cases check the same operation type, and both read the
                    // cached settings through MultiPrintSettingsOfUser.
                    if (Login.AssureLogin(OperationType.MultiPrint_PrinterSetup_Open).HasValue)
                    {
                        ShowMultiPrintSettings(MultiPrintSettingsOfUser);
                    }
                    break;
                case "MultiPrintCentralizeSettings":
                    if (Login.AssureLogin(OperationType.MultiPrint_PrinterSetup_Open).HasValue)
                    {
                        // The paper-bin dialog takes the concrete MultiPrintSettings class, so the
                        // cached interface value is cast to it.
                        ShowPushPaperBinSettings((MultiPrintSettings)MultiPrintSettingsOfUser);
                    }
                    break;
                // The About window is the only case in this switch with no licence check.
                case "BtnAbout":
                    ShowAboutWindow();
                    break;
                case "Addenda__btn":
                    if (Login.AssureLogin(OperationType.Addenda_Insert).HasValue)
                    {
                        ShowAddendaInsert();
                    }
                    break;
                case "AddendaMove":
                    if (Login.AssureLogin(OperationType.Addenda_Move).HasValue)
                    {
                        ShowAddendaMove();
                    }
                    break;
                case "AddendaDelete":
                    if (Login.AssureLogin(OperationType.Addenda_Delete).HasValue)
                    {
                        ShowAddendaDelete();
                    }
                    break;
                case "AddendaXRef":
                    if (Login.AssureLogin(OperationType.Addenda_XRef).HasValue)
                    {
                        ShowAddendaXRef();
                    }
                    break;
                case "AddendaOptions":
                    if (Login.AssureLogin(OperationType.Addenda_Options).HasValue)
                    {
                        ShowAddendaOptions();
                    }
                    break;
                default:
                    // Both lookups run in turn. Their id sets do not overlap, so at most one of
                    // them acts, and an id neither knows leaves the click without effect.
                    RunCommand(control.Id);
                    RunCreateCommand(control.Id);
                    break;
            }
        }

        /// <summary>
        /// The buttons whose commands RibbonCommands holds; each command checks the licence
        /// itself.
        /// </summary>
        private static void RunCommand(string controlId)
        {
            // A new RibbonCommands is made on each call. An id with no case here returns without
            // doing anything.
            var commands = new RibbonCommands();
            switch (controlId)
            {
                case "PrintCurrentPage":
                    commands.PrintCurrentPage();
                    break;
                case "InsertPrompt":
                case "HomeInsertPrompt":
                    commands.InsertPromptSymbols();
                    break;
                case "DocumentFont":
                    commands.ApplyDocumentFont();
                    break;
                case "AddendaParaXRef":
                    commands.RunAddendumCommand();
                    break;
                case "AddendaRefreshFields":
                    commands.UpdateAddenda();
                    break;
                case "AddendaBookmarks":
                    commands.ToggleBookmarks();
                    break;
                case "InsertClosingAgenda":
                    commands.ShowClosingAgenda();
                    break;
                case "RemoveTrailingSectionBreak":
                    commands.DeleteEmptyLastSection();
                    break;
                case "UpdateDate":
                    commands.UpdateDates();
                    break;
                case "BtnHelpGuide":
                    commands.ShowOnlineHelpGuide();
                    break;
                case "BtnDownloads":
                    commands.ShowHelpDownloads();
                    break;
                case "BtnVideos":
                    commands.ShowHelpVideos();
                    break;
                case "BtnExtractNumberingSchemes":
                    commands.ExportNumberingSchemes();
                    break;
            }
        }

        /// <summary>The line spacing of the button on the selection: what it runs once the licence check has passed.</summary>
        internal static void SetLineSpacing(IRibbonControl control)
        {
            // Nested choice: BtnSingleSpacing gives single, Btn1dot5Spacing gives 1.5, and any
            // other id gives double. For example, BtnDoubleSpacing fails both tests and gets
            // wdLineSpaceDouble. The rule is set on every paragraph of the selection's range.
            Globals.ThisAddIn.Application.Selection.Range.ParagraphFormat.LineSpacingRule = control.Id == "BtnSingleSpacing" ? WdLineSpacing.wdLineSpaceSingle
                : control.Id == "Btn1dot5Spacing" ? WdLineSpacing.wdLineSpace1pt5 : WdLineSpacing.wdLineSpaceDouble;
        }

        /// <summary>The clipboard as plain text at the selection: what the button runs once the licence check has passed.</summary>
        internal static void PasteUnformattedText()
        {
            // Pasting as wdPasteText inserts only the clipboard's text, without its formatting.
            Globals.ThisAddIn.Application.Selection.Range.PasteSpecial(DataType: WdPasteDataType.wdPasteText);
        }

        // The commands below each have their own method, so that a host that cannot load the
        // windows (WPF) still runs the callback and the others up to the command.
        private static void ToggleNumberingToolbar()
        {
            ParagraphNumberingToolbarManager.Instance.ToggleVisibility();
        }

        /// <summary>
        /// Opens the numbering window on the active document; skipToAdvancedOptionsWindow goes
        /// straight to the advanced options of the scheme in the selection, doNotApply adds the
        /// scheme without restyling the selection.
        /// </summary>
        public void ShowParagraphNumberingMainWindow(bool skipToAdvancedOptionsWindow, bool doNotApply)
        {
            // ShowDialog is modal, so the callback does not return until the window closes.
            new SoldeTo.Windows.ParagraphNumbering.ParagraphNumberingMainWindow(skipToAdvancedOptionsWindow, doNotApply).ShowDialog();
        }

        private static void ShowParagraphNumberingOptionsWindow()
        {
            new SoldeTo.Windows.ParagraphNumbering.ParagraphNumberingMainOptionsWindow().ShowDialog();
        }

        private static void ToggleInitialBlock()
        {
            new InitialBlockToggler().ToggleInitialBlock();
        }

        private static void ShowKeepTogether()
        {
            new SoldeTo.ToolsForStyles.KeepTogether().Show();
        }

        private static void ShowQuotationMarks()
        {
            // The numbering toolbar window is hidden while the modal dialog is open and brought
            // back once the dialog returns.
            ParagraphNumberingToolbarManager.Instance.EnsureWindowIsHidden();
            new SoldeTo.ToolsForStyles.QuotationMarks().ShowDialog();
            ParagraphNumberingToolbarManager.Instance.RestoreWindowIfNecessary();
        }

        private static void InsertEntities()
        {
            new InsertEntityManager().InsertEntities();
        }

        /// <summary>
        /// The contact picker for a letter's recipients; on OK its contacts go into the recipient
        /// block as the matter's parties do.
        /// </summary>
        private static void InsertContacts()
        {
            // The picker is set up for letter recipients and offers the job-title and company-name
            // options.
            var picker = new ImportContacts_WPF(RecipientType.Letter, true, withJobTitle: true, withCompanyName: true);
            picker.ShowDialog();
            // A cancelled picker leaves the document unchanged. On OK, the picker's visibility
            // choices for job title and company name are passed on with the contacts.
            if (picker.ResultOk)
            {
                new InsertEntityManager().InsertRecipients(picker.SelectedContacts, picker.JobTitleVisibility, picker.CompanyNameVisibility);
            }
        }

        /// <summary>The multi-print settings of the session, read from the web API at first use.</summary>
        private static IMultiPrintSettings MultiPrintSettingsOfUser
        {
            get
            {
                // Lazy cache: the first read fetches the settings and stores them on the add-in
                // instance, and later reads reuse that object. If the fetch yields null, the next
                // read fetches again.
                return ThisAddIn.Instance.MPSettings ?? (ThisAddIn.Instance.MPSettings = Utils.GetMultiPrintSettings());
            }
        }

        private static void ShowMultiPrintSettings(IMultiPrintSettings settings)
        {
            new MultiPrintSettings_WPF(settings, ThisAddIn.Instance.Application.ActiveDocument).ShowDialog();
        }

        private static void ShowPushPaperBinSettings(MultiPrintSettings settings)
        {
            new PushPaperBinSettingsDialog(settings).ShowDialog();
        }

        private static void ShowAboutWindow()
        {
            AboutWindow.ShowAboutWindow();
        }

        private static void ShowAddendaInsert()
        {
            new SoldeTo.Addenda.AddendaInsert().ShowDialog();
        }

        private static void ShowAddendaMove()
        {
            new SoldeTo.Addenda.AddendaMove().ShowDialog();
        }

        private static void ShowAddendaDelete()
        {
            new SoldeTo.Addenda.AddendaDelete().ShowDialog();
        }

        private static void ShowAddendaXRef()
        {
            new SoldeTo.Addenda.AddendaXRef().ShowDialog();
        }

        private static void ShowAddendaOptions()
        {
            new SoldeTo.Addenda.AddendaOptions().ShowDialog();
        }

        private static void ShowDataFillPane()
        {
            // The data-fill control goes into a task pane titled with VELVIREN, and that pane is
            // made visible.
            CustomTaskPaneUtil.CreateCustomTaskPane(VELVIREN, new DataFillUserControl()).Visible = true;
        }

        /// <summary>
        /// Run-in headings of the active document: define, apply or remove them, or make the
        /// table of contents they lead to.
        /// </summary>
        private static void ShowRunInHeadingsWindow()
        {
            new Run_in_Headings_WPF().ShowDialog();
        }

        private static void ShowTableOfContentsWindow()
        {
            new TableOfContents().ShowDialog();
        }

        /// <summary>
        /// The matters of the firm's data source, to load one (or unload it) for the data fill and
        /// the parties; only when a data source is set.
        /// </summary>
        private static void ShowDataSourceWindow()
        {
            var window = new DataSourceWindow();
            // When CanOpen is false, the window is never shown and the click ends silently.
            if (window.CanOpen)
            {
                window.ShowDialog();
            }
        }

        /// <summary>
        /// Indents the paragraphs of the range on both sides, or takes the block indent away when
        /// the first one already has it.
        /// </summary>
        private void ToggleBlockIndent(Range range)
        {
            // A single format object covers every paragraph in the range, so both settings below
            // apply to all of them.
            ParagraphFormat format = range.ParagraphFormat;
            // Only the first paragraph decides, and it must match 36 points exactly on both sides.
            // For example, left 36 and right 36 give 0, which removes the indent from all
            // paragraphs. Left 36 with right 0 gives 36, so both sides of all paragraphs get 36.
            float indent = range.Paragraphs.First.Format.LeftIndent == BLOCK_INDENT && range.Paragraphs.First.Format.RightIndent == BLOCK_INDENT ? 0f : BLOCK_INDENT;
            format.LeftIndent = indent;
            format.RightIndent = indent;
        }

        /// <summary>
        /// Splits the selected text off into a paragraph of its own.
        /// </summary>
        private void MakeSelectionParagraph(Range range)
        {
            // The end is handled first. Inserting a paragraph mark there does not shift the
            // selection's start position, which is used afterwards.
            Range end = range.Duplicate;
            end.Collapse(WdCollapseDirection.wdCollapseEnd);
            // A paragraph's range ends after its mark, so End - 1 is where the mark sits. Example:
            // a paragraph covering 0-20 has its mark at 19, and a selection of 5-10 ends at 10 <
            // 19, so a mark is inserted at 10. A selection ending at 19 gets no new, empty
            // paragraph.
            if (end.End < end.Paragraphs.First.Range.End - 1)
            {
                end.InsertParagraphAfter();
            }
            Range start = range.Duplicate;
            start.Collapse(WdCollapseDirection.wdCollapseStart);
            // Example: for that same selection, the start 5 > 0 gets a mark before it. A selection
            // starting at the paragraph's own start needs no split and gets none.
            if (start.Start > start.Paragraphs.First.Range.Start)
            {
                start.InsertParagraphBefore();
            }
        }
    }
}
