// Stands in for the add-in runtime's factory (Microsoft.Office.Tools.Word.ApplicationFactory): it wraps a
// Word document in the runtime's host-item object.
namespace Microsoft.Office.Tools.Word
{
    public class ApplicationFactory
    {
        public Document GetVstoObject(Microsoft.Office.Interop.Word.Document document) => new Document(document);
    }

    public class Document
    {
        internal Document(Microsoft.Office.Interop.Word.Document innerObject) { InnerObject = innerObject; }
        public Microsoft.Office.Interop.Word.Document InnerObject { get; }
    }
}
