/*
 * Operations the add-in calls to stamp the document identifier.
 */
namespace SoldeTo.IManage
{
    public interface IIManageUtilities
    {
        int AddDocumentID(bool skipSave, bool showDocumentIdDialog = false);
        void AddDocumentIdOnOpen();
    }
}
