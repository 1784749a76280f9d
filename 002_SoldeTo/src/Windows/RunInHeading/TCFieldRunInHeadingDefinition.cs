/*
 * Defines a run-in heading that formats the leading part of a paragraph up to a terminator string
 * and marks it for the table of contents with a TC field. Each font property sets IsChanged when
 * assigned, and IsDifferentThanBaseStyle compares these properties with the base style's values.
 * ApplyRunInHeading finds the terminator (EndsWith, or the RunInHeadingEndsWith setting when
 * UseDefault is on), formats the text before it and inserts a TC entry at the paragraph start.
 * RemoveRunInHeading deletes those TC fields and resets the font up to the terminator.
 */
using SoldeTo.Windows.RunInHeading;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;
using SoldeTo;
using SoldeTo.Util;

namespace SoldeTo.Windows.RunInHeading
{
    public class TCFieldRunInHeadingDefinition : RunInHeadingDefinition
    {
        #region Properties for Font field

        private string font;
        public string Font
        {
            get { return font; }
            set { font = value; IsChanged = true; }
        }

        private int size;
        public int Size
        {
            get { return size; }
            set { size = value; IsChanged = true; }
        }

        private bool bold;
        public bool Bold
        {
            get { return bold; }
            set { bold = value; IsChanged = true; }
        }

        private bool italic;
        public bool Italic
        {
            get { return italic; }
            set { italic = value; IsChanged = true; }
        }

        private bool underline;
        public bool Underline
        {
            get { return underline; }
            set { underline = value; IsChanged = true; }
        }

        private bool allCaps;
        public bool AllCaps
        {
            get { return allCaps; }
            set { allCaps = value; IsChanged = true; }
        }

        private bool smallCaps;
        public bool SmallCaps
        {
            get { return smallCaps; }
            set { smallCaps = value; IsChanged = true; }
        }

        #endregion
        /// <summary>
        /// Returns true as soon as any font property differs from the base style's; Font is
        /// compared as a string by value.
        /// </summary>
        protected override bool IsDifferentThanBaseStyle()
        {
            TCFieldRunInHeadingDefinition baseStyleDefinition = BaseStyle as TCFieldRunInHeadingDefinition;
            return
      ((AllCaps != baseStyleDefinition.AllCaps)
      || (Bold != baseStyleDefinition.Bold)
      || (Font != baseStyleDefinition.Font)
      || (Italic != baseStyleDefinition.Italic)
      || (Size != baseStyleDefinition.Size)
      || (SmallCaps != baseStyleDefinition.SmallCaps)
      || (Underline != baseStyleDefinition.Underline)
      || (SmallCaps != baseStyleDefinition.SmallCaps)
      );
        }
        public override bool HasRunInHeadingApplied(Paragraph paragraph)
        {
            // Any TC field anywhere in the paragraph counts as an applied heading, not only one at
            // its start.
            return paragraph.Range.Fields.Cast<Field>().Where(x => x.Type == WdFieldType.wdFieldTOCEntry).Any();
        }

        public override void ApplyRunInHeading(Paragraph paragraph)
        {
            string text = paragraph.Range.Text;
            string endsWith = EndsWith;
            if (UseDefault) endsWith = SettingsManager.GetSetting("RunInHeadingEndsWith", "Styles", ". ");
            // An outline level of 0 is stored back as 1, so the \l switch built below gets a level
            // of 1 or more.
            if (OutlineLevel == 0) OutlineLevel = 1;
            // Takes the index of the terminator and of variants with straight quotes swapped for
            // curly ones, drops misses (-1) and keeps the earliest hit. For example, "Scope. The
            // text" with ". " gives position 5.
            var tmpEG = new List<int> { text.IndexOf(endsWith), text.IndexOf(endsWith.Replace("\"", "“")), text.IndexOf(endsWith.Replace("\"", "”")), text.IndexOf(endsWith.Replace("'", "‘")), text.IndexOf(endsWith.Replace("'", "’")) }.Where(x => x >= 0);
            int position = (tmpEG.Any()) ? tmpEG.Min() : -1;
            Range rng = paragraph.Range;
            Microsoft.Office.Interop.Word.Find find = rng.Find;
            find.MatchWildcards = true;
            // With a match, Find redefines rng to the matched terminator, so rng.Start and rng.End
            // bound it.
            find.Execute(FindText: ReplaceQuotationMarkForRangeFind(endsWith));
            if (find.Found)
            {
                Document doc = ThisAddIn.Instance.Application.ActiveDocument;
                // Ends the heading after the terminator when IncludeEndsWith is set, otherwise
                // just before it.
                Range rng2 = doc.Range(paragraph.Range.Start, IncludeEndsWith ? rng.End : rng.Start);
                rng2.Font.Name = Font;
                rng2.Font.Size = Size;
                // Word's tri-state font flags take -1 for true and 0 for false.
                rng2.Font.Bold = Bold ? -1 : 0;
                rng2.Font.Italic = Italic ? -1 : 0;
                rng2.Font.Underline = Underline ? WdUnderline.wdUnderlineSingle : WdUnderline.wdUnderlineNone;
                rng2.Font.AllCaps = AllCaps ? -1 : 0;
                rng2.Font.SmallCaps = SmallCaps ? -1 : 0;
            }
            if (position >= 0)
            {
                // Position 5 with ". " and IncludeEndsWith keeps "Scope. " (7 characters); without
                // it, "Scope".
                text = text.Substring(0, IncludeEndsWith ? position + endsWith.Length : position);
                Range temp = paragraph.Range;
                // Collapsing to the start makes the field insert before the text instead of
                // replacing it.
                temp.Collapse(WdCollapseDirection.wdCollapseStart);
                text = Utils.ReplaceQuotesForTCField(text, true);
                // Captures the bracketed text before any list number is prefixed below.
                string omitPageNumbers = @" \o ""[" + text + @"]"" ";
                bool removeFirstChar = false;
                // The added space is stripped again only when a list number is prefixed.
                if (text.StartsWith(@"\“") ||
                  text.StartsWith(@"\”"))
                {
                    text = " " + text;
                    removeFirstChar = true;
                }
                if (!(string.IsNullOrWhiteSpace(temp.ListFormat?.ListString)))
                {
                    // For a numbered paragraph, the entry becomes the list string, the level's
                    // trailing character as text, then the heading, e.g. "1." then that character
                    // then "Scope. ".
                    string trailingCharacter = Utils.ConvertTrailingCharacterToText(temp.ListFormat.ListTemplate.ListLevels[temp.ListFormat.ListLevelNumber]);
                    text = temp.ListFormat?.ListString + trailingCharacter + (removeFirstChar ? text.Substring(1) : text);
                }
                // Field code holds the quoted entry text, \l with the outline level, then the \o
                // switch.
                string s = string.Format(" \"{0}\" \\l {1} {2}", text, OutlineLevel, omitPageNumbers);
                temp.Fields.Add(temp, WdFieldType.wdFieldTOCEntry, s);
            }
        }

        public override void RemoveRunInHeading(Paragraph paragraph)
        {
            // ToList takes a snapshot first, so deleting fields does not disturb enumeration of
            // the live collection.
            foreach (Field field in paragraph.Range.Fields.Cast<Field>().Where(x => x.Type == WdFieldType.wdFieldTOCEntry).ToList()) field.Delete();
            string PunctuationText = EndsWith;
            if (UseDefault) PunctuationText = SettingsManager.GetSetting("RunInHeadingEndsWith", "Styles", ". ");
            Range rng = paragraph.Range;
            Microsoft.Office.Interop.Word.Find find = rng.Find;
            find.MatchWildcards = true;
            find.Execute(FindText: ReplaceQuotationMarkForRangeFind(PunctuationText));
            if (find.Found)
            {
                Document doc = ThisAddIn.Instance.Application.ActiveDocument;
                // Resets formatting through the terminator's end, whatever IncludeEndsWith says.
                doc.Range(paragraph.Range.Start, rng.End).Font.Reset();
            }
        }
        public override bool ContainsEndsWith(Paragraph paragraph)
        {
            string ew = EndsWith;
            if (UseDefault) ew = SettingsManager.GetSetting("RunInHeadingEndsWith", "Styles", ". ");
            return
                 paragraph.Range.Text.Contains(ew) ||
                 paragraph.Range.Text.Contains(ew.Replace("\"", "“")) ||
                 paragraph.Range.Text.Contains(ew.Replace("\"", "”")) ||
                 paragraph.Range.Text.Contains(ew.Replace("'", "‘")) ||
                 paragraph.Range.Text.Contains(ew.Replace("'", "’"));
        }
    }
}
