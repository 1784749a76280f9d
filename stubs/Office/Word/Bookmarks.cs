// Stands in for Word's Bookmarks and Bookmark (Microsoft.Office.Interop.Word): named live ranges of a document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public class Bookmarks : IEnumerable
    {
        private readonly Document document;
        private readonly Range within;
        internal Bookmarks(Document document, Range within = null) { this.document = document; this.within = within; }

        private List<Bookmark> Items => document.BookmarkList.Where(b => b.Alive && (within == null || b.Range.InRange(within)))
            .OrderBy(b => b.Start).ToList();

        public int Count => Items.Count;
        /// <summary>
        /// Numbers count bookmarks by their position here. Word numbers a document's bookmarks
        /// alphabetically by name, and only a range's bookmarks by position.
        /// </summary>
        public Bookmark this[object Index] => Index is string name
            ? Items.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw new COMException("The requested member of the collection does not exist.")
            : Items[Convert.ToInt32(Index) - 1];
        public bool Exists(string Name) => document.BookmarkList.Any(b => b.Alive && string.Equals(b.Name, Name, StringComparison.OrdinalIgnoreCase));

        /// <summary>Adds the bookmark, or moves it when the name is taken.</summary>
        public Bookmark Add(string Name, ref object Range) => Add(Name, Range);
        /// <summary>
        /// The name is not checked here, while Word rejects a bookmark name that has spaces or does
        /// not begin with a letter.
        /// </summary>
        public Bookmark Add(string Name, object Range = null)
        {
            var r = Range as Range ?? within ?? document.Content;
            document.BookmarkList.RemoveAll(b => string.Equals(b.Name, Name, StringComparison.OrdinalIgnoreCase));
            var bm = new Bookmark(document, Name, r);
            document.BookmarkList.Add(bm);
            return bm;
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class Bookmark
    {
        private readonly Document document;
        private readonly Span span;
        private readonly bool empty;
        internal Bookmark(Document document, string name, Range r) { this.document = document; Name = name; span = new Span(r.Story, r.Start, r.End); empty = r.Start == r.End; }

        /// <summary>A bookmark whose text is deleted goes with it.</summary>
        internal bool Alive => empty || span.End > span.Start;
        internal int Start => span.Start;
        public string Name { get; }
        public Range Range => Alive ? new Range(span.Story, span.Start, span.End) : throw new COMException("The object has been deleted.");
        public int End => span.End;
        public void Delete() => document.BookmarkList.Remove(this);
    }
}
