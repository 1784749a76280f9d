// Stands in for OpenXmlPowerTools' WmlToHtmlConverter (library not served): the one call the code makes,
// ConvertToHtml, turning the body of a Word document into HTML with DocumentFormat.OpenXml.
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace OpenXmlPowerTools
{
    public class WmlToHtmlConverterSettings
    {
        public string PageTitle { get; set; } = "";
    }

    public static class WmlToHtmlConverter
    {
        /// <summary>Paragraphs become p, tables table/tr/td, and bold, italic and underlined runs b, i and u.</summary>
        public static XElement ConvertToHtml(WordprocessingDocument wordDoc, WmlToHtmlConverterSettings htmlConverterSettings)
        {
            var body = wordDoc.MainDocumentPart?.Document?.Body;
            return new XElement("html",
                new XElement("head", new XElement("meta", new XAttribute("charset", "UTF-8")), new XElement("title", htmlConverterSettings?.PageTitle ?? "")),
                new XElement("body", body == null ? null : body.ChildElements.Select(Block)));
        }

        private static object Block(OpenXmlElement e)
        {
            // Only runs that sit directly in a paragraph are kept, and other body elements become
            // null and are dropped. The library's converter also renders hyperlinks, lists and
            // images, and adds CSS styling.
            if (e is Paragraph p) return new XElement("p", p.Elements<Run>().Select(Inline));
            if (e is Table t) return new XElement("table", t.Elements<TableRow>().Select(r =>
                new XElement("tr", r.Elements<TableCell>().Select(c => new XElement("td", c.ChildElements.Select(Block))))));
            return null;
        }

        private static object Inline(Run r)
        {
            object content = string.Concat(r.ChildElements.Select(c => c is Text t ? t.Text : c is TabChar ? "\t" : ""));
            if (r.Elements<Break>().Any()) content = new object[] { content, new XElement("br") };
            var props = r.RunProperties;
            if (props?.Underline != null) content = new XElement("u", content);
            if (props?.Italic != null && (props.Italic.Val == null || props.Italic.Val.Value)) content = new XElement("i", content);
            if (props?.Bold != null && (props.Bold.Val == null || props.Bold.Val.Value)) content = new XElement("b", content);
            return content;
        }
    }
}
