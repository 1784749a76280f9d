// Stands in for Word's Selection (Microsoft.Office.Interop.Word): the range last selected in the active
// document, or its start when nothing was selected there.
namespace Microsoft.Office.Interop.Word
{
    public partial class Application
    {
        public Selection Selection => ActiveDocument == null ? null : new Selection(this);
    }

    public partial class Selection
    {
        private readonly Application application;
        internal Selection(Application application) { this.application = application; }

        public Range Range
        {
            get
            {
                var selected = application.SelectedRange;
                return selected != null && selected.Document == application.ActiveDocument ? selected.Duplicate : application.ActiveDocument.Range(0, 0);
            }
        }
        public int Start { get => Range.Start; set { var range = Range; range.Start = value; range.Select(); } }
        public int End { get => Range.End; set { var range = Range; range.End = value; range.Select(); } }
        public string Text => Range.Text;
        public Paragraphs Paragraphs => Range.Paragraphs;
        public Font Font => Range.Font;
        public void Collapse(object Direction = null)
        {
            var range = Range;
            range.Collapse(Direction);
            range.Select();
        }
    }

    public partial class Style
    {
        public int Priority { get; set; } = 99;
        /// <summary>True hides the style from the gallery and styles pane.</summary>
        public bool Visibility { get; set; }
    }
}
