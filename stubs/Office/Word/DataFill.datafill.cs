// Stands in for more of Word's Window, View, ContentControl and Find (Microsoft.Office.Interop.Word):
// the window's hidden-text view setting and focus, a date control's display format and locale, and
// the by-value form of Find's style setter, and a range's text as WordprocessingML (get_XML), that the
// data-fill pane calls.
namespace Microsoft.Office.Interop.Word
{
    public partial class Window
    {
        private View view;
        public View View => view ?? (view = new View());
        /// <summary>No window takes the keyboard here; the call does nothing.</summary>
        public void SetFocus() { }
    }

    public partial class View
    {
        public bool ShowHiddenText { get; set; }
    }

    public partial class ContentControl
    {
        public string DateDisplayFormat { get => Get("DateDisplayFormat") as string ?? "yyyy-MM-dd"; set => Set("DateDisplayFormat", value); }
        public WdLanguageID DateDisplayLocale { get => (WdLanguageID)(Get("DateDisplayLocale") ?? WdLanguageID.wdEnglishUS); set => Set("DateDisplayLocale", value); }
    }

    public partial class Find
    {
        public void set_Style(object style) => set_Style(ref style);
    }

    public partial class Range
    {
        /// <summary>The range's paragraphs as WordprocessingML, one run of text each.</summary>
        public string get_XML(bool DataOnly = false)
        {
            var w = System.Xml.Linq.XNamespace.Get("http://schemas.microsoft.com/office/word/2003/wordml");
            var body = new System.Xml.Linq.XElement(w + "body");
            foreach (var text in (Text ?? string.Empty).Split('\r'))
                body.Add(new System.Xml.Linq.XElement(w + "p", new System.Xml.Linq.XElement(w + "r", new System.Xml.Linq.XElement(w + "t",
                    System.Text.RegularExpressions.Regex.Replace(text, "[\\x00-\\x08\\x0B\\x0C\\x0E-\\x1F]", "")))));
            return new System.Xml.Linq.XElement(w + "wordDocument", body).ToString();
        }
    }
}
