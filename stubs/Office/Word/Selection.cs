// Stands in for Word's Selection (Microsoft.Office.Interop.Word): the range last selected in the active
// document, or its start when nothing was selected there; typing over it, copying and pasting character
// formatting, and style separators.
using System;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Selection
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

        public Sections Sections => Range.Sections;

        public void InsertAfter(string Text) { var range = Range; range.InsertAfter(Text); range.Select(); }
        public void set_Style(ref object Style) { var range = Range; range.set_Style(ref Style); }
        public void Collapse(ref object Direction) => Collapse(Direction);

        /// <summary>Replaces the selected text with Text and leaves the insertion point after it.</summary>
        public void TypeText(string Text)
        {
            var range = Range;
            range.Text = Text;
            range.Collapse(WdCollapseDirection.wdCollapseEnd);
            range.Select();
        }

        public Tables Tables => Range.Tables;

        public void InsertParagraphAfter() { var r = Range; r.InsertParagraphAfter(); r.Select(); }

        /// <summary>Hides the mark of the selection's first paragraph, so it runs on into the next one.</summary>
        public void InsertStyleSeparator() => Range.Paragraphs.First.IsStyleSeparator = true;

        public void CopyFormat()
        {
            var r = Range;
            application.CopiedFormat = r.Story.Fmt[Math.Min(r.Start, r.Story.Length - 1)].Where(p => p.Key != "Style").ToDictionary(p => p.Key, p => p.Value);
        }

        public void PasteFormat()
        {
            var r = Range;
            if (application.CopiedFormat == null) return;
            for (int i = r.Start; i < r.End; i++)
                foreach (var p in application.CopiedFormat) r.Story.Fmt[i][p.Key] = p.Value;
        }
    }
}
