// Stands in for Word's fields (Microsoft.Office.Interop.Word): a field is kept at its place in the text
// with its type and code; its result shows nothing (TC entries, the kind the add-in writes, show none).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdFieldType { wdFieldEmpty = -1, wdFieldRef = 3, wdFieldTOCEntry = 9, wdFieldTOC = 13, wdFieldNumPages = 26, wdFieldDate = 31, wdFieldCreateDate = 21, wdFieldPage = 33, wdFieldSequence = 12, wdFieldDocProperty = 85, wdFieldIf = 7, wdFieldSaveDate = 22, wdFieldDocVariable = 64 }

    public partial class Document
    {
        internal readonly List<Field> FieldList = new List<Field>();
    }

    public partial class Range
    {
        /// <summary>The fields placed within the range.</summary>
        public Fields Fields => new Fields(this);
    }

    public partial class Font
    {
        /// <summary>Removes the range's own character formatting, leaving its style's.</summary>
        public void Reset()
        {
            if (own != null) { own.Clear(); return; }
            for (int i = range.Start; i < System.Math.Min(range.End, range.Story.Fmt.Count); i++)
                foreach (var key in range.Story.Fmt[i].Keys.Where(k => k.StartsWith("F.")).ToList()) range.Story.Fmt[i].Remove(key);
        }
    }

    public class Fields : IEnumerable
    {
        private readonly Range range;
        internal Fields(Range range) { this.range = range; }

        private List<Field> Items => range.Document.FieldList
            .Where(f => f.Span.Story == range.Story && f.Span.Start >= range.Start && f.Span.Start <= range.End && (f.Span.Start < range.End || range.Start == range.End))
            .OrderBy(f => f.Span.Start).ToList();

        public int Count => Items.Count;
        public Field this[int Index] => Items[Index - 1];

        /// <summary>Puts a field of the type, with its code text, at the start of the range.</summary>
        public Field Add(Range Range, object Type = null, object Text = null, object PreserveFormatting = null)
        {
            var field = new Field(Range.Document, new Span(Range.Story, Range.Start, Range.Start), Opt.Get(Type, WdFieldType.wdFieldEmpty), Opt.Given(Text) ? Text.ToString() : "");
            Range.Document.FieldList.Add(field);
            field.Update();
            return field;
        }

        public int Update() => 0;
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public partial class Field
    {
        private readonly Document document;
        internal readonly Span Span;
        private readonly Story code;

        internal Field(Document document, Span span, WdFieldType type, string codeText)
        {
            this.document = document; Span = span; Type = type;
            code = new Story(document, WdStoryType.wdMainTextStory, false);
            code.Chars.Append(codeText);
            foreach (var _ in codeText) code.Fmt.Add(new Props());
        }

        public WdFieldType Type { get; }
        public Range Code => new Range(code, 0, code.Length);
        public Range Result => new Range(Span.Story, Span.Start, Span.End);
        public void Delete() => document.FieldList.Remove(this);
        public bool Update() => UpdateResult();
        public void Unlink() => Delete();
    }
}
