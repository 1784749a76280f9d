/*
 * Static, settable settings shared process-wide: one separator string and two horizontal
 * closing-block layout counts, with no defaults assigned here.
 */
using SoldeTo.Common.Language;

namespace SoldeTo.Common.General
{
    public static class CommonSettings
    {
        public static string RecipientCityProvSeparator { get; set; }
        public static int HorizontalClosingBlocksColumnCount { get; set; }
        public static int MinClosingBlockCountForHorizontal { get; set; }
    }
}
