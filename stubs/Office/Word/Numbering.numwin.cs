// Stands in for the parts of Word's object model (Microsoft.Office.Interop.Word) that the paragraph
// numbering window calls: the view's show-all (formatting marks) setting, the by-value form of a
// document's Close, and the organizer's copy of a style from one open document to another.
namespace Microsoft.Office.Interop.Word
{
    public enum WdOrganizerObject { wdOrganizerObjectStyles = 0, wdOrganizerObjectAutoText = 1, wdOrganizerObjectCommandBars = 2, wdOrganizerObjectProjectItems = 3 }

    public partial class View
    {
        public bool ShowAll { get; set; }
    }

    public partial class Document
    {
        public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
            => ((_Document)this).Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
    }

    public partial class Application
    {
        /// <summary>
        /// Copies the named style of the open document Source into the open document Destination
        /// (both by full name), over a style of that name there; only styles are copied here.
        /// </summary>
        public void OrganizerCopy(string Source, string Destination, string Name, WdOrganizerObject Object)
        {
            if (Object != WdOrganizerObject.wdOrganizerObjectStyles) return;
            var from = Documents[Source].Styles.Find(Name);
            if (from == null) return;
            var styles = Documents[Destination].Styles;
            var to = styles.Find(Name) ?? styles.Add(Name, from.Type);
            to.CopyFrom(from);
        }
    }

    public partial class Style
    {
        internal void CopyFrom(Style other)
        {
            foreach (var p in other.FontProps) FontProps[p.Key] = p.Value;
            foreach (var p in other.paraProps) paraProps[p.Key] = p.Value;
            foreach (var p in other.borderProps) borderProps[p.Key] = p.Value;
            NoSpaceBetweenParagraphsOfSameStyle = other.NoSpaceBetweenParagraphsOfSameStyle;
            if (other.baseStyle != null && styles.Find(other.baseStyle.ToString()) is Style b) baseStyle = b;
        }
    }
}
