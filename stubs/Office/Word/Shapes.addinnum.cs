// Stands in for more of Word's floating shapes (Microsoft.Office.Interop.Word: Shapes.AddTextbox by text
// orientation, the shape's size, place and line, the text frame's margins and overflow) that the
// initial block's header text box uses.
using System.Linq;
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

    public partial class Shapes
    {
        public Shape AddTextbox(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height, object Anchor = null)
        {
            Shape shape = AddTextbox((int)Orientation, Left, Top, Width, Height, Anchor);
            shape.Left = Left; shape.Top = Top; shape.Width = Width; shape.Height = Height;
            shape.TextFrame.Owner = shape;
            return shape;
        }
    }

    public partial class Shape
    {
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
