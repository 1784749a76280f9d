/*
 * Helpers for Word interop documents and WPF visual trees. They gather content controls from every
 * story range and shape, work out label grid sizes from table cell positions, insert
 * WordprocessingML into a content control without leaving an extra paragraph, convert flat OPC XML
 * to HTML, search visual trees, and run a built-in command through a temporary command bar. Both
 * label-position methods rely on GetAllContentControls for tag filtering, and then on Word's
 * end-of-range row and column information for each control they select.
 */
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Interop.Word;
using OpenXmlPowerTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Web;
using System.Windows;
using System.Windows.Media;

namespace SoldeTo.Common.General
{
    public static class DocumentUtils
    {
        /// <summary>
        /// Walks each top-level story range and follows its NextStoryRange chain, collecting
        /// controls in the range and in the text frames of shapes in it. The tag filter is applied
        /// only after collection.
        /// </summary>
        public static IEnumerable<ContentControl> GetAllContentControls(this Document oDoc, string onlyWithTagName = null, string secondTagName = null)
        {
            List<ContentControl> controls = new List<ContentControl>();
            foreach (var rangeObj in oDoc.StoryRanges)
            {
                var nextRange = (Range)rangeObj;
                do
                {
                    try
                    {
                        foreach (ContentControl item in nextRange.ContentControls)
                        {
                            controls.Add(item);
                        }
                        // Content controls inside shapes are not in the range's own
                        // ContentControls collection, so each shape's text frame is searched
                        // separately.
                        foreach (var shapeObj in nextRange.ShapeRange)
                        {
                            foreach (ContentControl item in ((Shape)shapeObj).TextFrame.TextRange.ContentControls)
                            {
                                controls.Add(item);
                            }
                        }
                    }
                    catch (COMException) { }
                    // When a COMException occurs, any controls not yet added from that range are
                    // lost, but the loop still moves on to the next linked range.
                    nextRange = nextRange.NextStoryRange;
                } while (nextRange != null);
            }
            // With both tags given, a control matching either one is kept. With only the first tag
            // given, only that tag is kept. Otherwise every control is returned.
            if (!String.IsNullOrEmpty(onlyWithTagName) && !String.IsNullOrEmpty(secondTagName))
            {
                //Intended for use with WordDA document or LX-TEMPLATE
                controls = controls.Where(x => x.Tag == onlyWithTagName || x.Tag == secondTagName).ToList();
            }
            else if (!String.IsNullOrEmpty(onlyWithTagName))
            {
                //Intended for use with WordDA document or LX-TEMPLATE
                controls = controls.Where(x => x.Tag == onlyWithTagName).ToList();
            }
            return controls;
        }

        /// <summary>
        /// Returns Key = number of distinct table rows and Value = number of distinct table
        /// columns, taken from where the "Recipient" controls tagged LX-TEMPLATE end. Example: six
        /// recipients laid out in 3 rows by 2 columns give (3, 2).
        /// </summary>
        public static KeyValuePair<int, int> GetLabelTemplatePositions(Document oDoc)
        {
            List<ContentControl> ccs = GetAllContentControls(oDoc, "LX-TEMPLATE")?.ToList();
            List<int> xs = new List<int>();
            List<int> ys = new List<int>();
            if (ccs != null)
            {
                foreach (var cc in ccs.Where(x => x.Title == "Recipient"))
                {
                    int EndOfRangeColumn = cc.Range.get_Information(WdInformation.wdEndOfRangeColumnNumber);
                    int EndOfRangeRow = cc.Range.get_Information(WdInformation.wdEndOfRangeRowNumber);
                    xs.Add(EndOfRangeColumn);
                    ys.Add(EndOfRangeRow);
                }
            }
            // Distinct counts treat repeated positions as one, so two recipients in the same cell
            // count as a single row and column.
            return new KeyValuePair<int, int>(ys.Distinct().Count(), xs.Distinct().Count());
        }

        /// <summary>
        /// Like GetLabelTemplatePositions, but searches LX-TEMPLATE, WordDA and WordDA-HWE controls
        /// and measures positions using whichever title GetLabelsUsedFieldIfRecipientDoesnotExist
        /// picks.
        /// </summary>
        public static KeyValuePair<int, int> GetLabelTemplatePositionsWithoutRecipient(Document oDoc)
        {
            List<ContentControl> ccs = GetAllContentControls(oDoc, "LX-TEMPLATE", "WordDA")?.ToList();
            ccs.AddRange(GetAllContentControls(oDoc, "WordDA-HWE"));

            List<int> xs = new List<int>();
            List<int> ys = new List<int>();
            if (ccs != null)
            {
                var usedField = GetLabelsUsedFieldIfRecipientDoesnotExist(ccs);

                // If no title passes that check, both lists stay empty and the result is (0, 0).
                if (usedField != null)
                {
                    foreach (var cc in ccs.Where(x => x.Title == usedField))
                    {
                        int EndOfRangeColumn = cc.Range.get_Information(WdInformation.wdEndOfRangeColumnNumber);
                        int EndOfRangeRow = cc.Range.get_Information(WdInformation.wdEndOfRangeRowNumber);
                        xs.Add(EndOfRangeColumn);
                        ys.Add(EndOfRangeRow);
                    }
                }
            }
            return new KeyValuePair<int, int>(ys.Distinct().Count(), xs.Distinct().Count());
        }

        /// <summary>
        /// Returns a title only if every title appears the same number of times and more than once.
        /// Example: A×4 and B×4 gives min = max = 4, so the first enumerated key is returned. A×4
        /// with B×3, or any title appearing once, gives null. Null titles would fail the dictionary
        /// key.
        /// </summary>
        public static string GetLabelsUsedFieldIfRecipientDoesnotExist(List<ContentControl> controls)
        {
            var counts = controls.GroupBy(x => x.Title).ToDictionary(x => x.Key, y => y.Count());
            if (counts.Count == 0)
            {
                return null;
            }
            var min = counts.Min(x => x.Value);
            var max = counts.Max(x => x.Value);
            if (min > 1 && min == max)
            {
                return counts.FirstOrDefault().Key;
            }
            return null;
        }

        /// <summary>
        /// Replaces the control's content with the XML. It records the paragraph after the control,
        /// adds a temporary two-character paragraph before it, inserts the XML, trims text that
        /// follows the control, removes an added trailing paragraph mark if the following paragraph
        /// moved, and finally deletes the temporary paragraph.
        /// </summary>
        public static void InsertXMLWithoutExtraParagraph(ContentControl cc, string xml)
        {
            if (cc == null)
            {
                return;
            }
            Range placeholder = null;
            try
            {
                var lastParagraph = cc.Range.Paragraphs.Last;
                Paragraph nextParagraph;
                object missing;
                object indexxs;
                nextParagraph = lastParagraph.Next();
                var startRange = cc.Range.Paragraphs.First.Range;
                missing = WdCollapseDirection.wdCollapseStart;
                startRange.Collapse(ref missing);
                // A space and a paragraph mark are put at the start of the control's first
                // paragraph. The last steps remove these two characters, and the catch block
                // removes them if a later step fails.
                startRange.Text = " \r";
                placeholder = startRange;
                missing = Type.Missing;
                cc.Range.InsertXML(xml, ref missing);
                // Starting at the control's end, the range is extended up to the next carriage
                // return or line feed, moved forward by one character, and cleared. This deletes
                // text between that point and the paragraph mark.
                var trailingText = cc.Range;
                missing = WdCollapseDirection.wdCollapseEnd;
                trailingText.Collapse(ref missing);
                missing = "\r\n";
                object misss = Missing.Value;
                trailingText.MoveEndUntil(ref missing, ref misss);
                misss = WdUnits.wdCharacter;
                trailingText.MoveStart(ref misss, 1);
                trailingText.Text = "";
                var newLastParagraph = cc.Range.Paragraphs.Last;
                missing = Type.Missing;
                var newNextParagraph = newLastParagraph.Next(ref missing);
                // If the paragraph after the control now starts somewhere else, InsertXML added a
                // paragraph, so the final character of the control's last paragraph (its mark) is
                // deleted. Two null starts count as equal.
                if (nextParagraph?.Range?.Start != newNextParagraph?.Range?.Start)
                {
                    var lastCharacter = cc.Range.Paragraphs.Last.Range;
                    missing = WdCollapseDirection.wdCollapseEnd;
                    lastCharacter.Collapse(ref missing);
                    missing = WdUnits.wdCharacter;
                    indexxs = -1;
                    lastCharacter.MoveStart(ref missing, ref indexxs);
                    try
                    {
                        indexxs = Missing.Value;
                        missing = Missing.Value;
                        lastCharacter.Delete(ref indexxs, ref missing);
                    }
                    catch { }
                }
                // The paragraph before the control is now the temporary one. Its last two
                // characters, first the mark and then the space, are deleted one at a time from a
                // collapsed range.
                var firstParagraph = cc.Range.Paragraphs.First;
                missing = Type.Missing;
                var placeholderEnd = firstParagraph.Previous(ref missing).Range;
                missing = WdCollapseDirection.wdCollapseEnd;
                placeholderEnd.Collapse(ref missing);
                missing = WdUnits.wdCharacter;
                placeholderEnd.MoveStart(ref missing, -1);
                indexxs = Missing.Value;
                missing = Missing.Value;
                placeholderEnd.Delete(ref indexxs, ref missing);
                missing = WdUnits.wdCharacter;
                placeholderEnd.MoveStart(ref missing, -1);
                indexxs = Missing.Value;
                missing = Missing.Value;
                placeholderEnd.Delete(ref indexxs, ref missing);
            }
            catch (Exception ex)
            {
                // Deletes the temporary text only if the range still covers something, then
                // rethrows the original exception.
                if (placeholder != null && placeholder.Start != placeholder.End)
                {
                    object unitArg = Missing.Value;
                    object countArg = Missing.Value;
                    placeholder.Delete(ref unitArg, ref countArg);
                }
                throw;
            }
        }

        /// <summary>
        /// Same XML insertion and trailing-paragraph cleanup as InsertXMLWithoutExtraParagraph, but
        /// with no temporary paragraph, no trimming of trailing text and no recovery on failure.
        /// </summary>
        public static void InsertXMLWithoutExtraParagraphOriginal(ContentControl cc, string xml)
        {
            if (cc == null)
            {
                return;
            }
            var lastParagraph = cc.Range.Paragraphs.Last;
            Paragraph nextParagraph;
            object missing;
            nextParagraph = lastParagraph.Next();
            missing = Type.Missing;
            cc.Range.InsertXML(xml, ref missing);
            var newLastParagraph = cc.Range.Paragraphs.Last;
            missing = Type.Missing;
            var newNextParagraph = newLastParagraph.Next(ref missing);
            if (nextParagraph?.Range?.Start != newNextParagraph?.Range?.Start)
            {
                var lastCharacter = cc.Range.Paragraphs.Last.Range;
                missing = WdCollapseDirection.wdCollapseEnd;
                lastCharacter.Collapse(ref missing);
                missing = WdUnits.wdCharacter;
                object indexxs = -1;
                lastCharacter.MoveStart(ref missing, ref indexxs);
                try
                {
                    indexxs = Missing.Value;
                    missing = Missing.Value;
                    lastCharacter.Delete(ref indexxs, ref missing);
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns an empty string for null or empty input. Otherwise it parses the text as a flat
        /// OPC package, converts it to HTML and removes every CRLF. Any failure while parsing or
        /// converting gives "&lt;html&gt;&lt;/html&gt;".
        /// </summary>
        public static string ConvertWordXmlDocumentToHtml(string xml)
        {
            var closureString = string.Empty;
            if (!string.IsNullOrEmpty(xml))
            {
                var closureStringx = HttpUtility.HtmlDecode(SecurityElement.Escape(xml));
                if (!string.IsNullOrEmpty(closureStringx))
                {
                    try
                    {
                        closureString = WmlToHtmlConverter.ConvertToHtml(WordprocessingDocument.FromFlatOpcString(closureStringx), new WmlToHtmlConverterSettings()).ToString().Replace("\r\n", "");
                    }
                    catch (Exception ex)
                    {
                        closureString = "<html></html>";
                    }
                }
            }
            return closureString;
        }

        /// <summary>
        /// Depth-first search that checks each child before that child's descendants and returns
        /// the first match, or null if none is found. The object passed in is never tested itself.
        /// </summary>
        public static childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            // Search immediate children
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);

                    if (childOfChild != null)
                        return childOfChild;
                }
            }

            return null;
        }
        /// <summary>
        /// Lazy pre-order enumeration that yields each matching child and then its matches further
        /// down. A null root gives an empty sequence.
        /// </summary>
        public static IEnumerable<T> Descendants<T>(DependencyObject dependencyItem) where T : DependencyObject
        {
            if (dependencyItem != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyItem); i++)
                {
                    var child = VisualTreeHelper.GetChild(dependencyItem, i);
                    if (child is T) yield return (T)child;
                    foreach (T childOfChild in Descendants<T>(child)) yield return childOfChild;
                }
            }
        }

        /// <summary>
        /// Runs built-in control 3 through a temporary command bar, then deletes the bar, also
        /// when Execute throws; any error is ignored.
        /// </summary>
        public static void DoSave(Document document)
        {
            if (document != null)
            {
                try
                {
                    // The bar always gets the same name, and the finally block deletes it so the
                    // next call can add it again.
                    var cmbbr = document.CommandBars.Add("InfoFileSaveTemp", Type.Missing, Type.Missing, Type.Missing);
                    try
                    {
                        var btn = cmbbr.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, 3, Type.Missing, Type.Missing, Type.Missing);
                        btn.Execute();
                    }
                    finally { cmbbr.Delete(); }
                }
                catch (Exception ex) { }
            }
        }

    }
}
