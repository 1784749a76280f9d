// Stands in for Word's floating shapes in headers (Microsoft.Office.Interop.Word: Shapes.AddTextbox, the
// shape's size, place and line, the text frame's margins and overflow): a text box is anchored at a
// place of the header's story; one anchored inside a content control goes when the control goes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Core
{
    public enum MsoTextOrientation { msoTextOrientationHorizontal = 1, msoTextOrientationUpward = 2, msoTextOrientationDownward = 3 }
}

namespace Microsoft.Office.Interop.Word
{
    public enum WdShapePosition { wdShapeBottom = -999997, wdShapeCenter = -999995, wdShapeInside = -999994, wdShapeLeft = -999998, wdShapeOutside = -999993, wdShapeRight = -999996, wdShapeTop = -999999 }
    public enum WdRelativeHorizontalPosition { wdRelativeHorizontalPositionMargin = 0, wdRelativeHorizontalPositionPage = 1, wdRelativeHorizontalPositionColumn = 2, wdRelativeHorizontalPositionCharacter = 3 }
    public enum WdRelativeVerticalPosition { wdRelativeVerticalPositionMargin = 0, wdRelativeVerticalPositionPage = 1, wdRelativeVerticalPositionParagraph = 2, wdRelativeVerticalPositionLine = 3 }

    public partial class HeaderFooter
    {
        private static readonly ConditionalWeakTable<Story, List<Shape>> anchored = new ConditionalWeakTable<Story, List<Shape>>();
        /// <summary>The shapes anchored in this header's story.</summary>
        public Shapes Shapes => new Shapes(Story, anchored.GetOrCreateValue(Story));
    }

    public class Shapes : IEnumerable
    {
        private readonly Story story;
        private readonly List<Shape> items;
        internal Shapes(Story story, List<Shape> items) { this.story = story; this.items = items; items.RemoveAll(s => s.AnchorRemoved()); }

        public int Count => items.Count;
        public Shape this[object Index] => items[Convert.ToInt32(Index) - 1];

        public Shape AddTextbox(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height, object Anchor = null)
        {
            var at = Anchor as Range ?? new Range(story, 0, 0);
            var shape = new Shape(story.Doc) { Left = Left, Top = Top, Width = Width, Height = Height };
            var control = at.Story.Pairs(Story.CcStart, Story.CcEnd).Where(p => p[0] < at.Start && at.Start <= p[1]).OrderByDescending(p => p[0]).FirstOrDefault();
            shape.TextFrame.Owner = shape;
            if (control != null) shape.Control = new ContentControl(at.Story, control[0], control[1]);
            items.Add(shape);
            return shape;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class Shape
    {
        internal ContentControl Control;
        internal bool AnchorRemoved() => Control != null && Control.Removed();

        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public WdRelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        public WdRelativeVerticalPosition RelativeVerticalPosition { get; set; }
        public LineFormat Line { get; } = new LineFormat();
    }

    public class LineFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
    }

    public partial class TextFrame
    {
        public float MarginLeft { get; set; } = 7.2f;
        public float MarginRight { get; set; } = 7.2f;
        public float MarginTop { get; set; } = 3.6f;
        public float MarginBottom { get; set; } = 3.6f;
        internal Shape Owner;

        /// <summary>True while a line of the text, at half its font size a character, is wider than the frame.</summary>
        public bool Overflowing => Owner != null && TextRange.Paragraphs.Cast<Paragraph>()
            .Any(p => p.Range.Text.TrimEnd('\r').Length * p.Range.Font.Size / 2 > Owner.Width - MarginLeft - MarginRight);
    }
}
