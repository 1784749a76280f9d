using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Word;
using SoldeTo.Addenda.Model;

namespace SoldeTo.Util
{
    /// <summary>
    /// Addenda helpers: an addendum is a section whose title paragraph sits in a content control
    /// titled "Addenda title"; inside it a control titled with the addendum type holds the number,
    /// and an "Addenda…" bookmark marks the addendum as the target of its cross-references
    /// (hyperlinks to "#bookmark").
    /// </summary>
    public static partial class Utils
    {
        private const string ADDENDA_TITLE = "Addenda title";
        private const string ADDENDA_XREF_STYLE_NAME = "Addenda Cross Reference";

        private static List<ContentControl> GetAddendaTitleControls(Document document) =>
            document.Content.ContentControls.Cast<ContentControl>().Where(cc => cc.Title == ADDENDA_TITLE).ToList();

        /// <summary>The control inside the title holding the number; its title is the addendum type.</summary>
        private static ContentControl GetAddendaNumberControl(ContentControl title) =>
            title.Range.ContentControls.Cast<ContentControl>().FirstOrDefault(cc => cc.Title != ADDENDA_TITLE);

        /// <summary>
        /// Numbers the addenda of the active document 1, 2, 3… per type, in document order. Types
        /// numbered after a paragraph (control title ending in " numbering") keep their number.
        /// </summary>
        public static void UpdateAddendaIndexes()
        {
            var index = new AutoIndex();
            foreach (ContentControl title in GetAddendaTitleControls(ActiveDocument))
            {
                ContentControl number = GetAddendaNumberControl(title);
                if (number == null || number.Title.EndsWith(" numbering")) continue;
                string text = number.Range.Text;
                string renumbered = Regex.Replace(text, @"\d+", index[number.Title].ToString(), RegexOptions.None);
                if (renumbered != text) number.Range.Text = renumbered;
                index[number.Title] = index[number.Title] + 1;
            }
        }

        public static void UpdateAddendaCrossReferences()
        {
            UpdateAddendaCrossReferencesForDocument(ActiveDocument);
        }

        /// <summary>
        /// Rewrites the text of every hyperlink to an addendum bookmark: the type and number, or the
        /// full title when the link's screen tip is its sub-address plus "t".
        /// </summary>
        public static void UpdateAddendaCrossReferencesForDocument(Document document)
        {
            List<ContentControl> titles = GetAddendaTitleControls(document);
            foreach (Hyperlink link in document.Hyperlinks)
            {
                if (string.IsNullOrEmpty(link.SubAddress) || !link.SubAddress.StartsWith("Addenda") || !document.Bookmarks.Exists(link.SubAddress)) continue;
                int target = document.Bookmarks[link.SubAddress].Range.Start;
                ContentControl title = titles.FirstOrDefault(cc =>
                {
                    Range section = cc.Range.Sections[1].Range;
                    return target >= section.Start && target < section.End;
                });
                if (title == null) continue;
                string text;
                if (link.ScreenTip == link.SubAddress + "t")
                {
                    text = title.Range.Paragraphs[1].Range.Text.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("\f", "");
                }
                else
                {
                    ContentControl number = GetAddendaNumberControl(title);
                    if (number == null) continue;
                    string type = number.Title.EndsWith(" numbering") ? number.Title.Substring(0, number.Title.Length - " numbering".Length) : number.Title;
                    text = type + " " + number.Range.Text.Trim();
                }
                string current = link.TextToDisplay;
                string prefix = current.StartsWith(" ") ? " " : "";
                if (current != prefix + text) link.TextToDisplay = prefix + text;
            }
        }

        /// <summary>
        /// A bookmark name made of the prefix and the lowest number no bookmark of the active
        /// document has yet, e.g. "LX_SPCHND_plain3".
        /// </summary>
        public static string AddControlNumber(string prefix)
        {
            Bookmarks bookmarks = ActiveDocument.Bookmarks;
            int number = 1;
            while (bookmarks.Exists(prefix + number))
                number++;
            return prefix + number;
        }

        /// <summary>The name of the first "Addenda…" bookmark, or null.</summary>
        public static string GetAddendaBookmarkFromBookmarks(Bookmarks bookmarks)
        {
            foreach (Bookmark bookmark in bookmarks)
            {
                if (bookmark.Name.StartsWith("Addenda")) return bookmark.Name;
            }
            return null;
        }

        public static void SetSectionHeaderFooterProperties(HeadersFooters headersFooters, bool linkToPrevious, bool differentFirstPage, bool oddAndEvenPages)
        {
            foreach (HeaderFooter headerFooter in headersFooters)
            {
                headerFooter.LinkToPrevious = linkToPrevious;
            }
            headersFooters[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Exists = differentFirstPage;
            headersFooters[WdHeaderFooterIndex.wdHeaderFooterEvenPages].Exists = oddAndEvenPages;
        }

        /// <summary>Underlines the active document's links to addenda.</summary>
        public static void SetAddendaHyperlinkUnderline()
        {
            foreach (Hyperlink link in ActiveDocument.Hyperlinks)
            {
                if (link.SubAddress != null && link.SubAddress.StartsWith("Addenda"))
                {
                    link.Range.Font.Underline = WdUnderline.wdUnderlineSingle;
                }
            }
        }

        public static Style GetOrCreateAddendaCrossReferenceCharacterStyle()
        {
            return GetStyleByName(ADDENDA_XREF_STYLE_NAME)
                ?? ActiveDocument.Styles.Add(ADDENDA_XREF_STYLE_NAME, WdStyleType.wdStyleTypeCharacter);
        }
    }
}
