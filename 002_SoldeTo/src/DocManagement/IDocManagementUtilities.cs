/*
 * Document-ID contract in which AddDocumentID and AddDocumentIdOnOpen each have a json overload.
 * AddDocumentID returns an int, and NeedsDocIdUpdate has no optional arguments.
 */
using Microsoft.Office.Interop.Word;

namespace SoldeTo.DocManagement
{
    public interface IDocManagementUtilities
    {
        int AddDocumentID(bool skipSave, bool showDocumentIdDialog = false);
        int AddDocumentID(string json, bool skipSave, bool showDocumentIdDialog = false);
        void AddDocumentIdOnOpen();
        void AddDocumentIdOnOpen(string json);
        bool NeedsDocIdUpdate(bool onOpen, string docNumber, string version);
    }
}
