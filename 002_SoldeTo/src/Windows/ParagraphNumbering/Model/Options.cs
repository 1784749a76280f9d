/*
 * Pairs a display name with the value it selects, so option lists can hold typed Word settings.
 * ToString returns only the name, which is the text a list control shows for an item. The three
 * subclasses fix the value type to line spacing, special indentation and underline.
 */
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows.ParagraphNumbering.Model
{
    /// <summary>
    /// An entry of an option list: the translated name shown and the value it stands for.
    /// </summary>
    public class Option<T>
    {
        public Option(string name, T value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public T Value { get; }

        public override string ToString() => Name;
    }

    public class LineSpacingOption : Option<WdLineSpacing>
    {
        public LineSpacingOption(string name, WdLineSpacing value) : base(name, value) { }
    }

    public class SpecialParagraphIndentationOption : Option<SpecialParagraphIndentation>
    {
        public SpecialParagraphIndentationOption(string name, SpecialParagraphIndentation value) : base(name, value) { }
    }

    public class UnderliningOption : Option<WdUnderline>
    {
        public UnderliningOption(string name, WdUnderline value) : base(name, value) { }
    }
}
