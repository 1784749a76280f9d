using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using SoldeTo.Windows.ParagraphNumbering;

namespace SoldeTo.ComVisibleObject
{
    /// <summary>
    /// Exposed to COM with no generated class interface, so callers bind only through
    /// IComVisibleObject and members must be declared there to be reachable.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ComVisibleObject : IComVisibleObject
    {
        /// <summary>
        /// HRESULT a COM server returns when it is busy and asks the caller to retry; unchecked
        /// lets the high-bit value fit in a signed int.
        /// </summary>
        private static readonly int RPC_E_SERVERCALL_RETRYLATER = unchecked((int)0x8001010A);

        /// <summary>
        /// Adds documnt ID field to the document.
        /// </summary>
        public void AddDocumentID(bool skipSave, bool showDocumentIdDialog = false)
        {
            // Retries until the call returns anything other than the busy HRESULT; there is no
            // retry limit, so a server that stays busy keeps this call blocked.
            while (Globals.ThisAddIn.DocManagementUtilities.AddDocumentID(skipSave, showDocumentIdDialog) == RPC_E_SERVERCALL_RETRYLATER)
            {
                // Half-second pause between attempts so the busy server is not polled in a tight
                // loop.
                System.Threading.Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Adds documnt ID field to the document.
        /// </summary>
        public void AddDocumentIdOnOpen()
        {
            Globals.ThisAddIn.DocManagementUtilities.AddDocumentIdOnOpen();
        }

        /// <summary>
        /// Adds documnt ID field to the document.
        /// </summary>
        public void AddDocumentID_JSON(string json, bool skipSave, bool showDocumentIdDialog = false)
        {
            // Same unbounded retry as AddDocumentID, but passes the caller's JSON through.
            while (Globals.ThisAddIn.DocManagementUtilities.AddDocumentID(json, skipSave, showDocumentIdDialog) == RPC_E_SERVERCALL_RETRYLATER)
            {
                System.Threading.Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Adds documnt ID field to the document.
        /// </summary>
        public void AddDocumentIdOnOpen_JSON(string json)
        {
            Globals.ThisAddIn.DocManagementUtilities.AddDocumentIdOnOpen(json);
        }

        public void OpenNumberingDialog()
        {
            Globals.ThisAddIn.Ribbon.ShowParagraphNumberingMainWindow(false, false);
        }
        public void ChangeListLevelInSelection(int levelNumber, bool isContinuationParagraphStyle)
        {
            // get current list template used in selection
            string currentListUsed = ListTemplateUtil.IsListTemplateUsedInSelection() ? ListTemplateUtil.GetNameOfListTemplateUsedInSelection() : Globals.ThisAddIn.currentSelectedListTemplateName;

            ListTemplateUtil.ChangeListLevelInSelection(levelNumber, isContinuationParagraphStyle, currentListUsed);
        }
        public void OpenNumberingDialogWithoutApply()
        {
            Globals.ThisAddIn.Ribbon.ShowParagraphNumberingMainWindow(false, true);
        }
        /// <summary>
        /// Only records the path; no file is read here.
        /// </summary>
        public void LoadDMSDataFile(string filePath)
        {
            TaskPaneControls.WordDa.AnswersLoadSave.LoadSaveManager.LoadFilePath = filePath;
        }

        /// <summary>
        /// A function to check if the current word document needs an update to its document IDs
        /// </summary>
        /// <returns>
        /// True if an update is required
        /// False if one is not
        /// </returns>
        public bool NeedsDocIdUpdate(bool onOpen = false, string docNumber = null, string version = null)
        {
            // Optional docNumber and version default to null and are passed through unchanged.
            return Globals.ThisAddIn.DocManagementUtilities.NeedsDocIdUpdate(onOpen, docNumber, version);
        }
    }
}
