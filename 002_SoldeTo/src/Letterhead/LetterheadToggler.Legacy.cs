using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Letterhead
{
    public partial class LetterheadToggler
    {
        /// <summary>
        /// Earlier versions put the letterhead in the headers under bookmarks whose names start
        /// with this.
        /// </summary>
        private const string LEGACY_LETTERHEAD_BOOKMARK_PREFIX = "LXLetterhead";

        /// <summary>
        /// Deletes a letterhead left by an earlier version (its header bookmarks and their text);
        /// true when there was one.
        /// </summary>
        private bool RemoveLegacyLetterhead()
        {
            bool found = false;
            foreach (Section section in document.Sections)
            {
                foreach (HeaderFooter header in section.Headers)
                {
                    List<Bookmark> legacy = header.Range.Bookmarks.Cast<Bookmark>().Where(b => b.Name.StartsWith(LEGACY_LETTERHEAD_BOOKMARK_PREFIX)).ToList();
                    foreach (Bookmark bookmark in legacy)
                    {
                        bookmark.Range.Delete();
                        found = true;
                    }
                }
            }
            return found;
        }
    }
}
