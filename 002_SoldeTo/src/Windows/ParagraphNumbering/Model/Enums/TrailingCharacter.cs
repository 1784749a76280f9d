/*
 * Trailing character choices: none, tab, space or a new line.
 */
namespace SoldeTo.Windows.ParagraphNumbering.Model.Enums
{
    public enum TrailingCharacter
    {
        NONE,
        TAB, 
        SPACE, 
        NEW_LINE
    }
}
