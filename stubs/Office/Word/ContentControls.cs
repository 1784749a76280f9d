// Stands in for Word's ContentControls and ContentControl (Microsoft.Office.Interop.Word): a control is a
// pair of marks in the story around its content; its title, tag and type ride on the opening mark.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public enum WdCalendarType { wdCalendarWestern = 0, wdCalendarArabic = 1, wdCalendarHebrew = 2 }

    public class ContentControls : IEnumerable
    {
        private readonly Range range;
        internal ContentControls(Range range) { this.range = range; }

        private List<ContentControl> Items => range.Story.Pairs(Story.CcStart, Story.CcEnd)
            .Where(p => p[0] >= range.Start && p[1] < range.End).Select(p => new ContentControl(range.Story, p[0], p[1])).ToList();

        public int Count => Items.Count;
        public ContentControl this[object Index] => Items[Convert.ToInt32(Index) - 1];

        /// <summary>Wraps the range (or the range the collection came from) in a new control.</summary>
        public ContentControl Add(WdContentControlType Type = WdContentControlType.wdContentControlRichText, object Range = null)
        {
            var at = Range as Range ?? range;
            int s = at.Start, e = at.End;
            // Around whole paragraphs, or at the story's end, the control closes before the last paragraph mark.
            if (e > s && at.Story.Chars[e - 1] == '\r' || e > 0 && e == at.Story.Chars.Length) e--;
            s = Math.Min(s, e);
            at.Story.Replace(e, e, Story.CcEnd.ToString());
            at.Story.Replace(s, s, Story.CcStart.ToString());
            var cc = new ContentControl(at.Story, s, e + 1);
            at.Story.Set(s, s + 1, "cc.Type", Type);
            return cc;
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();

        public ContentControl Add(WdContentControlType Type, ref object Range) => Add(Type, Range);
    }

    public class ContentControl
    {
        private readonly Span span;
        internal ContentControl(Story story, int open, int close) { span = new Span(story, open, close + 1, true); }

        private Story Story => span.Story;
        internal bool Removed() => span.End - span.Start < 2 || Story.Chars[span.Start] != Story.CcStart || Story.Chars[span.End - 1] != Story.CcEnd;
        private void Check() { if (Removed()) throw new COMException("The object has been deleted.", unchecked((int)0x800A16A2)); }
        private object Get(string key) { Check(); return Story.Get(span.Start, "cc." + key, null); }
        private void Set(string key, object value) { Check(); Story.Fmt[span.Start]["cc." + key] = value; }

        public string Title { get => Get("Title") as string; set => Set("Title", value); }
        public string Tag { get => Get("Tag") as string; set => Set("Tag", value); }
        public WdContentControlType Type { get => (WdContentControlType)(Get("Type") ?? WdContentControlType.wdContentControlRichText); set => Set("Type", value); }

        /// <summary>A control without text shows its placeholder.</summary>
        public bool ShowingPlaceholderText { get { Check(); return span.End - span.Start == 2; } }

        public Range Range { get { Check(); return new Range(Story, span.Start + 1, span.End - 1); } }

        /// <summary>Removes the control; its text stays unless DeleteContents is true.</summary>
        public void Delete(bool DeleteContents = false)
        {
            Check();
            if (DeleteContents) { Story.Replace(span.Start, span.End, ""); return; }
            int s = span.Start, e = span.End;
            Story.Replace(e - 1, e, "");
            Story.Replace(s, s + 1, "");
        }

        public string DateDisplayFormat { get => Get("DateDisplayFormat") as string ?? "yyyy-MM-dd"; set => Set("DateDisplayFormat", value); }
        public WdLanguageID DateDisplayLocale { get => (WdLanguageID)(Get("DateDisplayLocale") ?? WdLanguageID.wdEnglishUS); set => Set("DateDisplayLocale", value); }

        public WdCalendarType DateCalendarType { get => (WdCalendarType)(Get("DateCalendarType") ?? WdCalendarType.wdCalendarWestern); set => Set("DateCalendarType", value); }

        /// <summary>Two wrappers of the same control are equal, as Word hands back the same object for it.</summary>
        public override bool Equals(object obj) => obj is ContentControl other && other.span.Story == span.Story && other.span.Start == span.Start;
        public override int GetHashCode() => span.Start;

        public string PlaceholderText { get => Get("Placeholder") as string; private set => Set("Placeholder", value); }

        /// <summary>The text the control shows while it is empty.</summary>
        public void SetPlaceholderText(object BuildingBlock = null, object Range = null, object Text = null)
        {
            PlaceholderText = Opt.Given(Text) ? Text.ToString() : (Range as Range)?.Text;
        }
    }
}
