// Stands in for Word's InlineShapes, InlineShape, ShapeRange, Shapes and Shape (Microsoft.Office.Interop.Word):
// an inline picture (or horizontal line) is one character of the story that keeps the picture's file
// name; floating shapes are held by the document: the text boxes of headers and footers, each with its
// size, place and line, and a text frame with its margins and overflow.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public enum WdShapePosition { wdShapeBottom = -999997, wdShapeCenter = -999995, wdShapeInside = -999994, wdShapeLeft = -999998, wdShapeOutside = -999993, wdShapeRight = -999996, wdShapeTop = -999999 }
    public enum WdRelativeHorizontalPosition { wdRelativeHorizontalPositionMargin = 0, wdRelativeHorizontalPositionPage = 1, wdRelativeHorizontalPositionColumn = 2, wdRelativeHorizontalPositionCharacter = 3 }
    public enum WdRelativeVerticalPosition { wdRelativeVerticalPositionMargin = 0, wdRelativeVerticalPositionPage = 1, wdRelativeVerticalPositionParagraph = 2, wdRelativeVerticalPositionLine = 3 }

    public class InlineShapes : IEnumerable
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

        /// <summary>A horizontal line, held like a picture, at the start of the range.</summary>
        public InlineShape AddHorizontalLineStandard(object Range = null)
        {
            var at = Range as Range ?? range;
            int s = at.Start;
            at.Story.Replace(s, s, Story.Picture.ToString());
            at.Story.Fmt[s]["pic.File"] = "HorizontalLine";
            return new InlineShape(at.Story, s);
        }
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

    public class Shape
    {
        internal Shape(Document document) { TextFrame = new TextFrame(new Story(document, WdStoryType.wdTextFrameStory)); }
        public TextFrame TextFrame { get; }

        /// <summary>Removes the shape and the text of its frame.</summary>
        public void Delete() => TextFrame.TextRange.Delete();

        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public WdRelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        public WdRelativeVerticalPosition RelativeVerticalPosition { get; set; }
        public LineFormat Line { get; } = new LineFormat();
    }

    public class TextFrame
    {
        private readonly Story story;
        internal TextFrame(Story story) { this.story = story; }
        public Range TextRange => new Range(story, 0, story.Length);
        public int HasText => story.TextOf(0, story.Length).Trim('\r').Length > 0 ? -1 : 0;

        public float MarginLeft { get; set; } = 7.2f;
        public float MarginRight { get; set; } = 7.2f;
        public float MarginTop { get; set; } = 3.6f;
        public float MarginBottom { get; set; } = 3.6f;
        internal Shape Owner;

        /// <summary>True while a line of the text, at half its font size a character, is wider than the frame.</summary>
        public bool Overflowing => Owner != null && TextRange.Paragraphs.Cast<Paragraph>()
            .Any(p => p.Range.Text.TrimEnd('\r').Length * p.Range.Font.Size / 2 > Owner.Width - MarginLeft - MarginRight);
    }

    /// <summary>The floating shapes of a header or footer: text boxes, each with its own text.</summary>
    public class Shapes : IEnumerable
    {
        private readonly Document document;
        private readonly List<Shape> items = new List<Shape>();
        internal Shapes(Document document) { this.document = document; }
        public int Count => items.Count;
        public Shape this[int Index] => items[Index - 1];

        public Shape AddTextbox(int Orientation, float Left, float Top, float Width, float Height, object Anchor = null)
        {
            var shape = new Shape(document);
            items.Add(shape);
            return shape;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();

        public Shape AddTextbox(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height, object Anchor = null)
        {
            Shape shape = AddTextbox((int)Orientation, Left, Top, Width, Height, Anchor);
            shape.Left = Left; shape.Top = Top; shape.Width = Width; shape.Height = Height;
            shape.TextFrame.Owner = shape;
            return shape;
        }
    }

    public class LineFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
    }
}
