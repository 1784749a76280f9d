// Stands in for the members of Word's object model (Microsoft.Office.Interop.Word) that the doc-ID and
// draft-date-stamp windows and the template designers call: Document.DocID and Document.Fields,
// Application.ScreenRefresh, the shapes of a header or footer, Shape.Delete and
// ContentControl.SetPlaceholderText.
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

        /// <summary>The fields of the main story.</summary>
        public Fields Fields => new Fields(Content);
    }

    public partial class Application
    {
        /// <summary>Redraws the screen; nothing is drawn here.</summary>
        public void ScreenRefresh() { }
    }

    public partial class HeaderFooter
    {
        /// <summary>The floating shapes anchored in the header or footer; the stand-in keeps none there.</summary>
        public Shapes Shapes => new Shapes();
    }

    public class Shapes : IEnumerable
    {
        private readonly List<Shape> items = new List<Shape>();
        public int Count => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class Shape
    {
        /// <summary>Removes the shape and the text of its frame.</summary>
        public void Delete() => TextFrame.TextRange.Delete();
    }

    public partial class ContentControl
    {
        /// <summary>The text the control shows while it is empty.</summary>
        public string PlaceholderText => Get("PlaceholderText") as string;

        /// <summary>Sets the placeholder from the text given (building blocks and ranges are not kept).</summary>
        public void SetPlaceholderText(object BuildingBlock = null, object Range = null, object Text = null) => Set("PlaceholderText", Text as string ?? (Range as Range)?.Text);
    }
}
