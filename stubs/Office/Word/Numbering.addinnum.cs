// Stands in for the parts of Word's object model (Microsoft.Office.Interop.Word) that the numbering
// tools' border settings and scratch paragraph use: a paragraph's and a section's borders and
// shading, the story ranges by type, and the borders-and-shading dialog (run without showing it,
// it keeps the settings as they stand).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdWordDialogTab { wdDialogFormatBordersAndShadingTabBorders = 700, wdDialogFormatBordersAndShadingTabPageBorder = 701, wdDialogFormatBordersAndShadingTabShading = 702 }

    public partial class Paragraph
    {
        /// <summary>Held on the paragraph mark, as its other paragraph settings.</summary>
        public Borders Borders => new Borders(range.Story.Fmt[Mark]);
        public Shading Shading => new Shading(range.Story.Fmt[Mark]);
    }

    public partial class Section
    {
        private readonly Props borderProps = new Props();
        /// <summary>The page borders of the section.</summary>
        public Borders Borders => new Borders(borderProps);
    }

    public partial class Selection
    {
        public Sections Sections => Range.Sections;
    }

    public partial class Shading
    {
        private readonly Props props;
        internal Shading(Props props) { this.props = props; }
        public WdColor BackgroundPatternColor { get => props.TryGetValue("Shading.Background", out var v) ? (WdColor)v : WdColor.wdColorAutomatic; set => props["Shading.Background"] = value; }
    }

    /// <summary>The stories of a document, by type; the main story and the first section's headers and footers.</summary>
    public class StoryRanges : IEnumerable
    {
        private readonly List<Range> items;
        private StoryRanges(List<Range> items) { this.items = items; }
        public static implicit operator StoryRanges(List<Range> items) => new StoryRanges(items);
        public int Count => items.Count;
        public Range this[WdStoryType Index] => items.FirstOrDefault(r => r.StoryType == Index) ?? throw new System.Runtime.InteropServices.COMException("The requested member of the collection does not exist.");
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class Dialog
    {
        public WdWordDialogTab DefaultTab { get; set; }

        /// <summary>Nobody answers a dialog here: it closes as with OK (-1), the settings as they stand.</summary>
        public int Show(ref object TimeOut) => Execute();
    }
}
