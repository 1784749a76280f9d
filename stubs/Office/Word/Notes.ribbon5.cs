// Stands in for Word's footnotes, endnotes and options (Microsoft.Office.Interop.Word): each note of a document
// keeps its text in a story of its own; Options holds the AutoFormat-as-you-type setting for quotes.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public partial class Document
    {
        private Footnotes footnotes;
        private Endnotes endnotes;
        public Footnotes Footnotes => footnotes ?? (footnotes = new Footnotes());
        public Endnotes Endnotes => endnotes ?? (endnotes = new Endnotes());
    }

    public partial class Application
    {
        private Options options;
        public Options Options => options ?? (options = new Options());
    }

    public class Options
    {
        public bool AutoFormatAsYouTypeReplaceQuotes { get; set; } = true;
    }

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
