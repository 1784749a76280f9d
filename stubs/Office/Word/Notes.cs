// Stands in for Word's footnotes and endnotes (Microsoft.Office.Interop.Word): each note of a document
// keeps its text in a story of its own.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public class Footnote
    {
        private readonly Story story;
        internal Footnote(Story story) { this.story = story; }
        public Range Range => new Range(story, 0, story.Chars.Length - 1);
    }

    public class Endnote
    {
        private readonly Story story;
        internal Endnote(Story story) { this.story = story; }
        public Range Range => new Range(story, 0, story.Chars.Length - 1);
    }

    public class Footnotes : IEnumerable
    {
        internal readonly List<Footnote> Items = new List<Footnote>();
        public int Count => Items.Count;
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class Endnotes : IEnumerable
    {
        internal readonly List<Endnote> Items = new List<Endnote>();
        public int Count => Items.Count;
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }
}
