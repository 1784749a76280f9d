using Microsoft.Office.Interop.Word;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        /// <summary>
        /// Renumbers the addenda numbered after a paragraph (number control titled "... numbering")
        /// with the current number of that paragraph, found by the "Source" bookmark put at it when
        /// the addendum was inserted; a number in curly quotes keeps its quotes.
        /// </summary>
        public static void UpdateNumeberedAddenda()
        {
            Document document = ActiveDocument;
            foreach (ContentControl title in GetAddendaTitleControls(document))
            {
                ContentControl number = GetAddendaNumberControl(title);
                string name = GetAddendaBookmarkFromBookmarks(title.Range.Sections[1].Range.Bookmarks);
                if (number == null || !number.Title.EndsWith(" numbering") || name == null || !document.Bookmarks.Exists("Source" + name)) continue;
                string listString = document.Bookmarks["Source" + name].Range.Paragraphs[1].Range.ListFormat.ListString;
                if (string.IsNullOrEmpty(listString)) continue;
                string text = number.Range.Text;
                string renumbered = text.StartsWith("\u201C") ? "\u201C" + listString + "\u201D" : listString;
                if (renumbered != text) number.Range.Text = renumbered;
            }
        }
    }
}
