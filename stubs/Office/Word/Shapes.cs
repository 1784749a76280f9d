// Stands in for Word's InlineShapes, InlineShape, ShapeRange and Shape (Microsoft.Office.Interop.Word): an
// inline picture is one character of the story that keeps the picture's file name; floating shapes are
// held by the document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public partial class InlineShapes : IEnumerable
    {
        private readonly Range range;
        internal InlineShapes(Range range) { this.range = range; }
        private List<InlineShape> Items => Enumerable.Range(range.Start, range.End - range.Start)
            .Where(i => range.Story.Chars[i] == Story.Picture).Select(i => new InlineShape(range.Story, i)).ToList();
        public int Count => Items.Count;
        public InlineShape this[int Index] => Items[Index - 1];

        public InlineShape AddPicture(string FileName, object LinkToFile = null, object SaveWithDocument = null, object Range = null)
        {
            if (!File.Exists(FileName)) throw new System.Runtime.InteropServices.COMException("The file could not be found: " + FileName);
            var at = Range as Range ?? range;
            int s = at.Start;
            at.Story.Replace(s, at.End, Story.Picture.ToString());
            at.Story.Fmt[s]["pic.File"] = FileName;
            return new InlineShape(at.Story, s);
        }
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class InlineShape
    {
        private readonly Span span;
        internal InlineShape(Story story, int pos) { span = new Span(story, pos, pos + 1, true); }
        public Range Range => new Range(span.Story, span.Start, span.End);
        public string SourceFullName => span.Story.Get(span.Start, "pic.File", null) as string;
        public void Delete() => span.Story.Replace(span.Start, span.End, "");
    }

    public class ShapeRange : IEnumerable
    {
        private readonly List<Shape> items = new List<Shape>();
        public int Count => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class Shape
    {
        internal Shape(Document document) { TextFrame = new TextFrame(new Story(document, WdStoryType.wdTextFrameStory)); }
        public TextFrame TextFrame { get; }
    }

    public partial class TextFrame
    {
        private readonly Story story;
        internal TextFrame(Story story) { this.story = story; }
        public Range TextRange => new Range(story, 0, story.Length);
        public int HasText => story.TextOf(0, story.Length).Trim('\r').Length > 0 ? -1 : 0;
    }
}
