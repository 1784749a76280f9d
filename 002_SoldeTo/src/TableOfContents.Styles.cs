/*
 * Snapshots the TOC 1-9 style switches when the dialog opens and writes back only what the user
 * changed when OK runs. Values the switches cannot express therefore survive. A style with 6 pt
 * before reads as off, and unless the user toggles it, it is never forced to 0.
 * ReadTocStylesProperties must run before ApplyTocStyles or TocStyle, because it sets DOC, app and
 * the style list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.Common.Language;
using SoldeTo.Pagination;
using CheckBox = System.Windows.Controls.CheckBox;
using Style = Microsoft.Office.Interop.Word.Style;

namespace SoldeTo
{
    public partial class TableOfContents
    {
        /// <summary>
        /// Sets up the dialog's lists for the active document and reads the TOC 1-9 styles: their
        /// bold, all-caps and 12 pt spacing switches (kept twice, to tell the user's edits), the
        /// centring of level 1 and the right tab.
        /// </summary>
        private void ReadTocStylesProperties()
        {
            app = ThisAddIn.Instance.Application;
            DOC = app.ActiveDocument;
            // The two arrays run in parallel: entry i of tabType is the text shown for leader
            // tabTypeValues[i], and "None" maps to the spaces leader.
            tabType = new[] { LanguageManager.GetTranslation(350, "None"), "......", "------", "______" };
            tabTypeValues = new[] { (int)WdTabLeader.wdTabLeaderSpaces, (int)WdTabLeader.wdTabLeaderDots, (int)WdTabLeader.wdTabLeaderDashes, (int)WdTabLeader.wdTabLeaderLines };
            TabLeaders = new List<ComboBox>();
            PageNumbers = new List<CheckBox>();
            lists = new List<List<string>>();
            positions = new List<KeyValuePair<PositionEnum, string>>
            {
                new KeyValuePair<PositionEnum, string>(PositionEnum.InsertAtBeginning, LanguageManager.GetTranslation(LanguageConstants.InsertAtBeginning, "Insert at beginning")),
                new KeyValuePair<PositionEnum, string>(PositionEnum.InsertAtCursor, LanguageManager.GetTranslation(LanguageConstants.InsertAtCursor, "Insert at cursor")),
                new KeyValuePair<PositionEnum, string>(PositionEnum.InsertAtEnd, LanguageManager.GetTranslation(LanguageConstants.InsertAtEnd, "Insert at end"))
            };
            // Word's built-in TOC style constants descend by one from TOC 1 to TOC 9, so entry i
            // holds TOC i+1.
            TOCwdBuiltinStyles = Enumerable.Range(0, 9).Select(i => WdBuiltinStyle.wdStyleTOC1 - i).ToList();

            tocStyleSwitches = new TocStyleSwitches();
            for (int level = 1; level <= 9; level++)
            {
                Style style = TocStyle(level);
                // Any nonzero value, including Word's -1 for true, counts as bold. The same holds
                // for all caps.
                tocStyleSwitches[TocStyleSwitchType.Bold, level] = style.Font.Bold != 0;
                tocStyleSwitches[TocStyleSwitchType.AllCaps, level] = style.Font.AllCaps != 0;
                // Only exactly 12 pt counts as on; 6 or 18 pt reads as off.
                tocStyleSwitches[TocStyleSwitchType.Space12Before, level] = style.ParagraphFormat.SpaceBefore == 12;
                tocStyleSwitches[TocStyleSwitchType.Space12After, level] = style.ParagraphFormat.SpaceAfter == 12;
            }
            originalTocStyleSwitches = tocStyleSwitches.Clone();

            Style toc1 = TocStyle(1);
            hasToc1SettingsDifferences = HasToc1SettingsDifferences(toc1);
            initialToc1Centered = toc1.ParagraphFormat.Alignment == WdParagraphAlignment.wdAlignParagraphCenter;
            Centered.IsChecked = initialToc1Centered;
            PopulateRightTab(toc1);
            // The starting tab position in points is kept as the fallback for when the box no
            // longer parses.
            tabPositionPoints = app.InchesToPoints(float.Parse(RightTab.Text));
        }

        /// <summary>
        /// The level is 1 to 9 and maps to entry level-1.
        /// </summary>
        private Style TocStyle(int level) => DOC.Styles[TOCwdBuiltinStyles[level - 1]];

        /// <summary>
        /// Writes the switches the user changed, level 1's centring and the right tab into the
        /// TOC styles, so the inserted table shows them.
        /// </summary>
        private void ApplyTocStyles()
        {
            // Text that does not parse falls back to the position read at the start. "6.5" gives
            // 468 pt.
            float rightTab = float.TryParse(RightTab.Text, out float inches) ? app.InchesToPoints(inches) : tabPositionPoints;
            for (int level = 1; level <= 9; level++)
            {
                Style style = TocStyle(level);
                if (HasTocSwitchChanged(TocStyleSwitchType.Bold, level)) style.Font.Bold = tocStyleSwitches[TocStyleSwitchType.Bold, level] ? 1 : 0;
                if (HasTocSwitchChanged(TocStyleSwitchType.AllCaps, level)) style.Font.AllCaps = tocStyleSwitches[TocStyleSwitchType.AllCaps, level] ? 1 : 0;
                if (HasTocSwitchChanged(TocStyleSwitchType.Space12Before, level)) style.ParagraphFormat.SpaceBefore = tocStyleSwitches[TocStyleSwitchType.Space12Before, level] ? 12 : 0;
                if (HasTocSwitchChanged(TocStyleSwitchType.Space12After, level)) style.ParagraphFormat.SpaceAfter = tocStyleSwitches[TocStyleSwitchType.Space12After, level] ? 12 : 0;
                // Each level's tab stops are cleared and rebuilt, so no old tab stays behind. This
                // happens only when the text differs from its starting value, and each level takes
                // its leader from its own combo (level-1).
                if (RightTab.Text != initialRightTab)
                {
                    style.ParagraphFormat.TabStops.ClearAll();
                    style.ParagraphFormat.TabStops.Add(rightTab, WdTabAlignment.wdAlignTabRight, GetTabLeaderBasedOnSelection(level - 1));
                }
            }
            // Both sides are nullable bools, so an indeterminate box also counts as a change. Only
            // TOC 1's alignment is ever written.
            if (Centered.IsChecked != initialToc1Centered)
            {
                TocStyle(1).ParagraphFormat.Alignment = Centered.IsChecked == true ? WdParagraphAlignment.wdAlignParagraphCenter : WdParagraphAlignment.wdAlignParagraphLeft;
            }
        }
    }
}
