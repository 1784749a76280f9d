// Stands in for more of Word's Document, Range, Cell, Styles and ContentControls
// (Microsoft.Office.Interop.Word): undoing the last edits, merging cells of a row, and the by-reference
// forms of calls the matter-data code makes.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public partial class Document
    {
        private readonly Stack<(Story story, int start, string text, List<Props> fmt, int length)> undoList =
            new Stack<(Story, int, string, List<Props>, int)>();
        private bool undoing;

        internal void RecordEdit(Story story, int start, string oldText, List<Props> oldFmt, int newLength)
        {
            if (!undoing) undoList.Push((story, start, oldText, oldFmt, newLength));
        }

        /// <summary>Reverts the last Times edits; false when there were fewer to undo.</summary>
        public bool Undo(object Times = null)
        {
            int times = Opt.Get(Times, 1);
            undoing = true;
            try
            {
                for (int i = 0; i < times; i++)
                {
                    if (undoList.Count == 0) return false;
                    var edit = undoList.Pop();
                    edit.story.Replace(edit.start, edit.start + edit.length, edit.text, edit.fmt);
                }
            }
            finally { undoing = false; }
            return true;
        }
    }

    public partial class Range
    {
        public void PasteSpecial(ref object IconIndex, ref object Link, ref object Placement, ref object DisplayAsIcon, object DataType, ref object IconFileName, ref object IconLabel)
            => PasteSpecial(IconIndex, Link, Placement, DisplayAsIcon, DataType, IconFileName, IconLabel);
    }

    public partial class ContentControls
    {
        public ContentControl Add(WdContentControlType Type, ref object Range) => Add(Type, Range);
    }

    public partial class Styles
    {
        public Style Add(string Name, ref object Type) => Add(Name, Type);
    }

    public partial class Cell
    {
        /// <summary>Joins this cell and the ones up to MergeTo in its row into one; their texts become paragraphs.</summary>
        public void Merge(Cell MergeTo)
        {
            var story = span.Story;
            int from = System.Math.Min(span.Start, MergeTo.span.Start), to = System.Math.Max(span.End, MergeTo.span.End) - 1;
            for (int i = from, depth = 0; i < to; i++)
            {
                char c = story.Chars[i];
                if (c == Story.TableStart) depth++;
                else if (c == Story.TableEnd) depth--;
                else if (c == Story.RowEnd && depth == 0) throw new COMException("Cells in different rows cannot be merged here.");
            }
            // Cell ends of tables nested in the cells stay.
            for (int i = to - 1, depth = 0; i >= from; i--)
            {
                char c = story.Chars[i];
                if (c == Story.TableEnd) depth++;
                else if (c == Story.TableStart) depth--;
                else if (c == Story.CellEnd && depth == 0) story.Replace(i, i + 1, "\r");
            }
        }
    }
}
