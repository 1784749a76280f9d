using System.Collections.Generic;
using System.Linq;
using SoldeTo.Util;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows
{
    public partial class DocIdStamp
    {
        /// <summary>
        /// Removes the enterprise doc ID of earlier versions: the text under its bookmarks (DocsID...
        /// and docsstamplast) in the body and the footers, and its auto-update property.
        /// </summary>
        private void RemoveWordLXEnterpriseDocId()
        {
            var ranges = new List<Word.Range> { nativeDocument.Content };
            foreach (Word.Section section in nativeDocument.Sections)
            {
                foreach (Word.HeaderFooter footer in section.Footers)
                {
                    if (footer.Exists)
                    {
                        ranges.Add(footer.Range);
                    }
                }
            }
            foreach (Word.Range range in ranges)
            {
                List<Word.Bookmark> stamps = range.Bookmarks.Cast<Word.Bookmark>()
                    .Where(b => b.Name.StartsWith(ENTERPRISE_DOCID_BOOKMARK) || b.Name == ENTERPRISE_DOCID_BOOKMARK_LAST).ToList();
                foreach (Word.Bookmark stamp in stamps)
                {
                    stamp.Range.Delete();
                }
            }
            DocumentPropertyUtil.RemovePropertyByExactName(ENTERPRISE_DOCID_AUTOUPDATE, nativeDocument);
        }
    }
}
