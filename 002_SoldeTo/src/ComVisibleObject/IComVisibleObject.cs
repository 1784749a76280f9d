/*
 * Interface marked COM-visible so callers outside .NET can reach document-ID, numbering-dialog,
 * list-level and DMS data-file operations. The _JSON variants add a json string, and
 * showDocumentIdDialog defaults to false.
 */
using System.Runtime.InteropServices;

namespace SoldeTo.ComVisibleObject
{
    [ComVisible(true)]
    public interface IComVisibleObject
    {
        void AddDocumentID(bool skipSave, bool showDocumentIdDialog = false);

        void AddDocumentID_JSON(string json, bool skipSave, bool showDocumentIdDialog = false);

        void AddDocumentIdOnOpen();

        void AddDocumentIdOnOpen_JSON(string json);

        void OpenNumberingDialog();

        void ChangeListLevelInSelection(int levelNumber, bool isContinuationParagraphStyle);

        void OpenNumberingDialogWithoutApply();

        void LoadDMSDataFile(string filePath);

        bool NeedsDocIdUpdate(bool onOpen = false, string docNumber = null, string version = null);
    }
}
