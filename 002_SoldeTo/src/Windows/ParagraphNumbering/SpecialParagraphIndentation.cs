/*
 * Special indentation kinds: none, an indented first line, or a hanging outdent.
 */
namespace SoldeTo.Windows.ParagraphNumbering
{
    public enum SpecialParagraphIndentation
    {
        NONE,
        FIRST_LINE, //Indent
        HANGING //Outdent
    }
}
