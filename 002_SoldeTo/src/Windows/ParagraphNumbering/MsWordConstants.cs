/*
 * Holds the shared strings and the pattern used when reading and writing Word list numbering and
 * bullets.
 */
using System.Text.RegularExpressions;
namespace SoldeTo.Windows.ParagraphNumbering
{
    static class MsWordConstants
    {
        public const string MSWORD_NUMBERING_LEVEL_PREFIX = "%";
        public const string TIMES_NEW_ROMAN_FONT = "Times New Roman";
        public const string DEFAULT_FONT = TIMES_NEW_ROMAN_FONT;
        public const string SYMBOL_FONT = "Symbol";
        public const string DEFAULT_BULLET_FONT = SYMBOL_FONT;
        public static readonly string CIRCLE_BULLET_CHAR = '\u00B7'.ToString();
        public static readonly string SQUARE_BULLET_CHAR = '\u00A7'.ToString();
        public static readonly string ARROW_BULLET_CHAR = '\u00D8'.ToString();
        public static readonly string RHOMBUS_BULLET_CHAR = '\u0076'.ToString();

        /// <summary>
        /// Matches the prefix followed by a single digit, so in "%1.%2" it finds "%1" and "%2",
        /// while in "%10" it matches only "%1".
        /// </summary>
        public static readonly Regex MSWORD_NUMBERING_REGEX = new Regex($"{MSWORD_NUMBERING_LEVEL_PREFIX}\\d", RegexOptions.Compiled); //%1
        public const string TABLE_TEXT_STYLE_NAME = "TableText";

        /// <summary>
        /// This is the vertical-tab control character.
        /// </summary>
        public const string NEW_LINE_TRAILING_CHARACTER = "\xB"; //11
    }
}
