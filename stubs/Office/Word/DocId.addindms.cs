// Stands in for the members of Word's object model (Microsoft.Office.Interop.Word) that the doc-ID and
// draft-date-stamp windows call: Document.DocID, Application.ScreenRefresh, the shapes of a header or
// footer and Shape.Delete.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public partial class Document
    {
        private static int lastDocId;
        private int docId;

        /// <summary>A number that tells the open documents apart, given on first read.</summary>
        public int DocID => docId != 0 ? docId : (docId = System.Threading.Interlocked.Increment(ref lastDocId));
    }

    public partial class Application
    {
        /// <summary>Redraws the screen; nothing is drawn here.</summary>
        public void ScreenRefresh() { }
    }

    public partial class Shape
    {
        /// <summary>Removes the shape and the text of its frame.</summary>
        public void Delete() => TextFrame.TextRange.Delete();
    }
}
