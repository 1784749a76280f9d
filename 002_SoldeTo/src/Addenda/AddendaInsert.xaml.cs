/*
 * Runs the dialog that inserts addenda (schedules, exhibits, appendices and user-defined types)
 * into the active Word document, each as a new section. The constructor builds the type list from
 * built-in, setting-defined and manually added types. It then reads the selection to decide which
 * insert modes are allowed, and AddendaInit lists existing addenda as insertion points ahead of
 * End of Document. OK_Click runs ManualAddendaInsert or NumericAddendaInsert inside one undo
 * transaction. Both add a section, detach and empty its headers and footers, write a titled
 * content control and bookmarks, add page numbering and may add a cross-reference at the cursor.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Common.Models;
using SoldeTo.MultiLanguage;
using SoldeTo.Util;
using SoldeTo.VSTOAuthor;
using SoldeTo.Windows;
using SoldeTo.Windows.ParagraphNumbering;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Text.RegularExpressions;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Addenda
{
    /// <summary>
    /// Interaction logic for AddendaInsert.xaml
    /// </summary>
    public partial class AddendaInsert : VelvirenWindow
    {
        /// <summary>
        /// Name of the admin-panel custom setting that remembers the cross-reference checkbox;
        /// AddendaInit reads it and both insert methods write it back as "True" or "False", the
        /// form Convert.ToBoolean reads back.
        /// </summary>
        private const string INSERT_CROSS_REF_SETTING = "AddendaInsertCrossRef";
        /// <summary>
        /// Tokens for the alignment half of an "alignment;position" placement string, as built by
        /// GetLegacyPageNumberInfo and split in AddPageNumbering; the POSITION_ constants below are
        /// the position half.
        /// </summary>
        private const string ALIGNMENT_LEFT = "left";
        private const string ALIGNMENT_CENTERED = "centered";
        private const string ALIGNMENT_RIGHT = "right";
        private const string POSITION_HEADER = "header";
        private const string POSITION_FOOTER = "footer";

        /// <summary>
        /// Name-keyed collection of existing addenda sections, kept as a plain list rather than a
        /// dictionary.
        /// </summary>
        public class AllOfAddendumClass
        {
            List<ForAllSectionClass> all_sections = new List<ForAllSectionClass>();

            public ForAllSectionClass this[string i]
            {
                get
                {
                    // Linear scan that returns the first entry whose name equals the key, or null
                    // when none matches.
                    foreach (var a in all_sections)
                    {
                        if (i == a.name)
                            return a;
                    }

                    return null;
                }
                set
                {
                    // The key is stamped onto the value and the value is appended, so assigning
                    // the same key twice keeps both entries while the getter keeps returning the
                    // first; a null value throws here.
                    value.name = i;
                    all_sections.Add(value);
                }
            }
        }

        /// <summary>
        /// One existing addendum: its cleaned title text and the range of the whole Word section
        /// that holds that title.
        /// </summary>
        public class ForAllSectionClass
        {
            public string name;
            public Range section;
        }

        /// <summary>
        /// Filled by AddendaInit with one entry per existing addendum title found in the document.
        /// </summary>
        AllOfAddendumClass AllAddendums = new AllOfAddendumClass();

        /// <summary>
        /// Loaded from stored options in the constructor; the numeric insert path reads
        /// QuotationIsChecked from this instance.
        /// </summary>
        private AddendaOptions AddendaOptions = new AddendaOptions();

        /// <summary>
        /// True once the number spinner holds a value above 1; it disables the cross-reference
        /// checkbox and makes ManualAddendaInsert loop that many times.
        /// </summary>
        public bool IsDisableCrossReference { get; set; }

        /// <summary>
        /// Style applied to the "[ Title ]" placeholder words of each new addendum title.
        /// </summary>
        Word.Style PromptStyle;

        /// <summary>
        /// Custom type names; LoadManualCustomAddendaType fills it, and ManualAddendaInsert appends
        /// the current type text if it is not already present.
        /// </summary>
        public List<string> ManualAddendaType = new List<string>();

        /// <summary>
        /// Pairs behind the type combo box: the key is the identifier compared against AddendaType
        /// names, and the value is the displayed text.
        /// </summary>
        private List<KeyValuePair<string, string>> addendaOptions1;
        /// <summary>
        /// Builds the dialog state in a fixed order. The type list must be bound before
        /// SetTypesOfAddendumSelectedIndex, which checks Items.Count. The selection-based
        /// configuration is taken here, before the window is shown, so it reflects where the cursor
        /// was when the dialog opened.
        /// </summary>
        public AddendaInsert()
        {
            InitializeComponent();

            this.AddendaLabel.Text = SoldeTo.Common.Language.LanguageManager.GetTranslation(21, "Addenda").ToLower();

            this.addendaOptions1 = new List<KeyValuePair<string, string>>();

            #region Default Types of Addendum
            var ActiveDocumentLanguage = MLanguageUtil.ActiveDocumentLanguage;
            // Appendix is offered only when the document language is none of the three French
            // variants; Exhibit and Schedule are always added.
            if (ActiveDocumentLanguage != MsoLanguageID.msoLanguageIDFrenchCanadian && ActiveDocumentLanguage != MsoLanguageID.msoLanguageIDFrench
                && ActiveDocumentLanguage != MsoLanguageID.msoLanguageIDSwissFrench)
            {
                addendaOptions1.Add(new KeyValuePair<string, string>(AddendaType.Appendix.ToString(), MLanguageUtil.GetResource(MLanguageResourceEnum.ADDAppendix)));
            }
            addendaOptions1.Add(new KeyValuePair<string, string>(AddendaType.Exhibit.ToString(), MLanguageUtil.GetResource(MLanguageResourceEnum.ADDExhibit)));
            addendaOptions1.Add(new KeyValuePair<string, string>(AddendaType.Schedule.ToString(), MLanguageUtil.GetResource(MLanguageResourceEnum.ADDSchedule)));
            #endregion

            #region User defined Types of Addendum
            var addendaTypes = GetAddendaTypesOptions();
            // The null-conditional makes a null list compare as false, so nothing is added for a
            // missing setting.
            if (addendaTypes?.Count > 0)
            {
                addendaOptions1.AddRange(addendaTypes);
            }
            #endregion

            #region Manual Added Type of Addendum
            // Manual types get the same text as key and value. Contains compares the whole pair,
            // so an entry is skipped only when key and value both equal an existing pair. A manual
            // "Annex" matching a setting-defined "Annex" is skipped, but one that only matches a
            // built-in display text under a different key is kept.
            this.LoadManualCustomAddendaType();
            if (ManualAddendaType?.Count > 0)
            {
                for (int i = 0; i < ManualAddendaType?.Count; i++)
                {
                    KeyValuePair<string, string> item = new KeyValuePair<string, string>(ManualAddendaType[i], ManualAddendaType[i]);
                    if (!addendaOptions1.Contains(item))
                    {
                        addendaOptions1.Add(item);
                    }
                }
            }
            #endregion

            // Sorting by displayed text means combo indexes follow the alphabetical order of the
            // names, not insertion order; the default-type setting indexes into this sorted list.
            this.TypesOfAddendum.ItemsSource = addendaOptions1.OrderBy(x => x.Value).ToList();
            this.SetTypesOfAddendumSelectedIndex();
            // The configuration decides which radio buttons are enabled and is shared later by the
            // numeric insert and its cross-reference helper.
            addendaOptionConfiguration = this.GetOptionConfiguration();
            this.EnableDisableAddendaOptionsByConfig(addendaOptionConfiguration.ConfigurationId);
            this.AddendaInit();
            // Fills the options field so later QuotationIsChecked reads see the stored values.
            AddendaOptions.LoadOptionsFromRegistry();
            this.PromptStyle = Utils.GetOrCreatePromptStyle();
        }

        /// <summary>
        /// Sets the cross-reference checkbox from the stored setting, then fills the location list
        /// with existing addenda followed by End of Document, which is selected by default.
        /// </summary>
        public void AddendaInit()
        {
            #region Cross-reference
            try
            {
                // A missing value (Data null) or any failure, including text that
                // Convert.ToBoolean cannot parse, leaves the checkbox checked.
                var api = AdminPanelWebApi.GetCustomSetting("7777777777", INSERT_CROSS_REF_SETTING);
                if (api.Data == null)
                {
                    this.CrossReferenceCursor.IsChecked = true;
                }
                else
                {
                    this.CrossReferenceCursor.IsChecked = Convert.ToBoolean(api.Data);
                }
            }
            catch
            {
                this.CrossReferenceCursor.IsChecked = true;
            }
            #endregion
            #region Types of Addendum
            // Each existing addendum is found by its content control titled "Addenda title". Its
            // first paragraph's text, with CR, LF, tab and form feed removed, is both the list
            // entry and the key in AllAddendums. For example, "Schedule 2\r" becomes "Schedule 2".
            // The list entry's tag holds the section that the insert methods insert before.
            foreach (Word.ContentControl CC in ThisAddIn.Instance.Application.ActiveDocument.ContentControls)
            {
                if (CC.Title == "Addenda title" && CC.Range.Paragraphs[1] != null)
                {
                    Range sec = CC.Range.Paragraphs[1].Range;
                    ForAllSectionClass addendum = new ForAllSectionClass();

                    var ctrlData = new ListBoxItem();
                    String addendaType = sec.Text.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("\f", "");
                    ctrlData.Content = addendaType;
                    ctrlData.Tag = addendum;
                    this.LocationsOfAddendum.Items.Add(ctrlData);

                    Word.Section wordSec = sec.Sections[1];
                    addendum.section = wordSec.Range;
                    // Two titles with the same cleaned text each get their own list entry and tag,
                    // but a lookup by that text in AllAddendums returns only the first.
                    AllAddendums[addendaType] = addendum;
                }
            }

            // End of Document is recognised later by comparing the selected item's text with the
            // same translation call, so every comparison must use id 414 and the same fallback
            // text.
            var eod = new ListBoxItem();
            eod.Content = SoldeTo.Common.Language.LanguageManager.GetTranslation(414, "End of Document");
            eod.IsSelected = true;
            this.LocationsOfAddendum.Items.Add(eod);
            #endregion
        }

        /// <summary>
        /// Prefers the style returned by SettingsManager. Only when that is null does it add its
        /// own Addenda paragraph style: based on the localized Normal style, bold, 12 pt and
        /// centered.
        /// </summary>
        private Word.Style GetOrCreateAddendaStyle()
        {
            // try to get default, "standard" form of the style
            var ret = SettingsManager.GetOrCreateDefaultStyle("Addenda", Word.WdStyleType.wdStyleTypeParagraph);

            // if we don't have such a style, create it ourselves
            if (ret == null) {
                ret = ThisAddIn.Instance.Application.ActiveDocument.Styles.Add("Addenda", WdStyleType.wdStyleTypeParagraph);
                ret.set_BaseStyle(Utils.GetLocalizedStyleNameFromBuiltInStyle(Word.WdBuiltinStyle.wdStyleNormal));
                ret.Font.Bold = 1;
                ret.Font.Size = 12;
                ret.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
            }

            return ret;
        }

        /// <summary>
        /// Runs one insert inside a single DocumentUndoTransaction so the whole addendum can be
        /// undone in one step. Any exception is logged and swallowed. The window stays open only
        /// when the manual path returns false, meaning the user cancelled the numbering-format
        /// dialog or the exhibit template choice. The numeric path always closes it.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            bool allowClose = true;

            using(var transaction = new Util.DocumentUndoTransaction("Addenda Insert"))
            {
                try
                {
                // The current ShowHiddenText value is saved so it can be put back after the
                // insert; hidden text is displayed while inserting.
                var showed_hidden = ThisAddIn.Instance.Application.ActiveDocument.ActiveWindow.View.ShowHiddenText;
                ThisAddIn.Instance.Application.ActiveDocument.ActiveWindow.View.ShowHiddenText = true;
                

                // Only the manual button is tested, so both the numeric and the link-to-preceding
                // choices lead to NumericAddendaInsert.
                if (this.AddendaManualRadioButton.IsChecked.GetValueOrDefault())
                {
                    allowClose = ManualAddendaInsert();
                }
                else
                {
                    NumericAddendaInsert();
                };

                ThisAddIn.Instance.Application.ActiveDocument.ActiveWindow.View.ShowHiddenText = showed_hidden;
                
                }catch(Exception ex)
                {
                    Logger.LogException(ex);
                }
            }

            if (allowClose)
            {
                this.Close();
            }
        }


        /// <summary>
        /// Gives the first paragraph of the section's headers 12 pt of space after. The primary
        /// header is set whenever it exists. The first-page header is set only when the section
        /// uses a different first page (-1 is the COM value for true). The even-pages header is
        /// collected but matches neither branch, so it is left as it is.
        /// </summary>
        private void AddHeaderAfterSpace(Word.Section section)
        {
            var headerFooters = new List<Word.HeaderFooter>();
            headerFooters.Add(section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage]);
            headerFooters.Add(section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary]);
            headerFooters.Add(section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages]);

            foreach (var headerFooter in headerFooters)
            {
                if (headerFooter.Exists)
                {
                    if (headerFooter.Index == Word.WdHeaderFooterIndex.wdHeaderFooterPrimary)
                    {
                        // SpaceAfter is written only when it differs from 12, so a header that
                        // already has it is not modified.
                        if (headerFooter.Range.Paragraphs[1].SpaceAfter != 12)
                            headerFooter.Range.Paragraphs[1].SpaceAfter = 12;
                    }
                    else if (headerFooter.Index == Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage)
                    {
                        if (section.PageSetup.DifferentFirstPageHeaderFooter == -1)
                            if (headerFooter.Range.Paragraphs[1].SpaceAfter != 12)
                                headerFooter.Range.Paragraphs[1].SpaceAfter = 12;
                    }
                }
            }
        }

        // Method is used to add page numbering in the section, based on Backend Page numbering settings
        private void AddPageNumbering(Word.Section section)
        {
            // Adds a page number to the new section's headers or footers. Values that match no
            // case, such as 0, keep these defaults: right-aligned in the footer.
            var position = POSITION_FOOTER;
            var alignment = ALIGNMENT_RIGHT;
            // Location setting: -1 adds nothing, 1 copies the placement of existing numbering, 2
            // and 3 put it in the footer centered or left, and 4 to 6 put it in the header right,
            // centered or left.
            var AddendaPageNumberLocation = SettingsManager.GetSettingAsInt("AddendaPageNumberLocation", "Sections");
            switch (AddendaPageNumberLocation)
            {
                case -1:
                    // add nothing
                    return;
                case 1:
                    // keep the existing page numbering
                    // first check page numbering content controls
                    string pageInfo = GetFirstPageNumberCC();
                    // then check legacy page numbering
                    if (pageInfo == null) pageInfo = GetLegacyPageNumberInfo();
                    // Placement is read as "alignment;position", first from a page-numbering
                    // content control's title and otherwise from fields or text boxes in headers
                    // and footers. For example, "centered;header" centers the number in the
                    // header. Text without a semicolon, or no numbering found, keeps the
                    // footer/right defaults.
                    if (pageInfo != null)
                    {
                        var splitted = pageInfo.Split(';');
                        if (splitted.Length > 1)
                        {
                            alignment = splitted[0];
                            position = splitted[1];
                        }
                    }
                    break;
                case 2:
                    position = POSITION_FOOTER;
                    alignment = ALIGNMENT_CENTERED;
                    break;
                case 3:
                    position = POSITION_FOOTER;
                    alignment = ALIGNMENT_LEFT;
                    break;
                case 4:
                    position = POSITION_HEADER;
                    alignment = ALIGNMENT_RIGHT;
                    break;
                case 5:
                    position = POSITION_HEADER;
                    alignment = ALIGNMENT_CENTERED;
                    break;
                case 6:
                    position = POSITION_HEADER;
                    alignment = ALIGNMENT_LEFT;
                    break;
            }

            // All three header or footer stories of the section are targets; the loop below skips
            // any that does not exist.
            List<Word.HeaderFooter> headerFooters;
            if (position == POSITION_HEADER)
            {
                headerFooters = new List<Word.HeaderFooter>();
                headerFooters.Add(section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage]);
                headerFooters.Add(section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary]);
                headerFooters.Add(section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages]);
            }
            else
            {
                headerFooters = new List<Word.HeaderFooter>();
                headerFooters.Add(section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage]);
                headerFooters.Add(section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary]);
                headerFooters.Add(section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages]);
            }

            // Check If continue Page Numbering Option is Off or On
            if (!SettingsManager.GetSettingAsBool("ContinuousPageNumbering", "Tools")) // If continues page numbering is not enable then
            {
                // When numbering restarts per addendum, FirstPageHasPageNumber 0 or 1 drops the
                // first-page story from the targets and turns on a different first page, so the
                // first page is not given a page field here. Any other value, including the
                // default -1, keeps all three stories.
                var FirstPageHasPageNumber = SettingsManager.GetSettingAsInt("FirstPageHasPageNumber", "Sections", -1);
                if (FirstPageHasPageNumber == 0 || FirstPageHasPageNumber == 1)
                {
                    if (position == POSITION_HEADER)
                    {
                        headerFooters = new List<Word.HeaderFooter>();
                        headerFooters.Add(section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary]);
                        headerFooters.Add(section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages]);
                    }
                    else
                    {
                        headerFooters = new List<Word.HeaderFooter>();
                        headerFooters.Add(section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary]);
                        headerFooters.Add(section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages]);
                    }

                    section.PageSetup.DifferentFirstPageHeaderFooter = -1;
                }
            }
      
            // page number will be displayed in the selected area
            var addendaOptions = new AddendaOptions();
            var AddendaNrInPageIsChecked = addendaOptions.NrInPageIsChecked;
            if (headerFooters.Count > 0)
            {
                // With the number-in-page option on, the addenda number read from the section goes
                // before the page number; otherwise addendaNumber stays null and only the page
                // number is written.
                var addendaNumber = AddendaNrInPageIsChecked ? AddendaUtils.GetAddendaNumber(section) : null;
                // Open and close characters are stored as text split on double quotes. Three
                // parts, as in [","], give open "[" and close "]" and skip the middle separator.
                // Four or more parts, as in "(",")", which splits into "", "(", ",", ")", "", take
                // parts 1 and 3. Fewer parts or a blank setting leave both null, and no characters
                // are added.
                var pageNumberOpenCloseChars = SettingsManager.GetSetting("AddendaPageNumberOpenCloseChars", "Sections");

                string charOpen = null, charClose = null;
                if (!string.IsNullOrWhiteSpace(pageNumberOpenCloseChars))
                {
                    var splitted = pageNumberOpenCloseChars.Split('"');
                    if (splitted.Length > 2)
                    {
                        if (splitted.Length < 4)
                        {
                            // skip . and , values
                            charOpen = splitted[0];
                            charClose = splitted[2];
                        }
                        else
                        {
                            charOpen = splitted[1];
                            charClose = splitted[3];
                        }
                    }
                }

                foreach (var headerFooter in headerFooters)
                {
                    if (headerFooter.Exists)
                    {
                        var fields = headerFooter.Range.Fields;
                        var rangeAfterFields = headerFooter.Range;
                        // Fields.Add with a non-collapsed range replaces the whole story text,
                        // already emptied by DisableLinkToPrevious, with a PAGE field. The open
                        // character is then written at the story start and the close character at
                        // its end. pageNumberRange is the point just after the open character,
                        // which is just before the field.
                        fields.Add(rangeAfterFields, Word.WdFieldType.wdFieldPage);

                        var rangeStart = headerFooter.Range.Duplicate;
                        var rangeEnd = headerFooter.Range.Duplicate;
                        rangeStart.Collapse(Word.WdCollapseDirection.wdCollapseStart);
                        rangeEnd.Collapse(Word.WdCollapseDirection.wdCollapseEnd);
                        if (!string.IsNullOrWhiteSpace(charOpen))
                        {
                            rangeStart.Text = charOpen;
                        }

                        var pageNumberRange = rangeStart.Duplicate;
                        pageNumberRange.Collapse(Word.WdCollapseDirection.wdCollapseEnd);

                        if (!string.IsNullOrWhiteSpace(charClose))
                        {
                            rangeEnd.Text = charClose;
                        }

                        // Alignment text that matches no token, such as the empty alignment part
                        // of ";footer", falls to right alignment.
                        switch (alignment)
                        {
                            case ALIGNMENT_LEFT:
                                headerFooter.Range.Paragraphs[1].Alignment = Word.WdParagraphAlignment.wdAlignParagraphLeft;
                                break;
                            case ALIGNMENT_CENTERED:
                                headerFooter.Range.Paragraphs[1].Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
                                break;
                            case ALIGNMENT_RIGHT:
                            default:
                                headerFooter.Range.Paragraphs[1].Alignment = Word.WdParagraphAlignment.wdAlignParagraphRight;
                                break;
                        }

                        // The dash is inserted at that point, and then the content control is
                        // added before the dash. The story therefore reads: open character,
                        // addenda number, "-", page number, close character. With "(" and ")",
                        // number 2 and page 3, it reads (2-3).
                        if (addendaNumber != null)
                        {
                            // insert dash
                            pageNumberRange.Collapse(Word.WdCollapseDirection.wdCollapseStart);
                            pageNumberRange.Text = "-";
                            // insert addenda number
                            pageNumberRange.Collapse(Word.WdCollapseDirection.wdCollapseStart);
                            var cc = pageNumberRange.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText);
                            cc.Tag = "AddendaNumberInPageNumber";
                            cc.UpdateContentControl(content: addendaNumber);
                        }
                    }
                }
            }
        }

        // verify and cath alignment for legacy page numbering
        private string GetLegacyPageNumberInfo()
        {
            // Scans sections in document order for page numbers held in fields or text boxes.
            // Within a section it checks the first-page header, primary header, first-page footer
            // and primary footer in that order. A page-number text box counts as centered, and a
            // PAGE or NUMPAGES field takes its paragraph's alignment. Each later hit overwrites
            // earlier ones, so a footer hit wins over a header hit in the same section. The scan
            // stops after the first section with any hit.
            string position = null;
            WdParagraphAlignment alignment = WdParagraphAlignment.wdAlignParagraphCenter;
            // Screen updating is turned off for the scan and turned back on after it even when an
            // exception was logged, because the catch does not rethrow.
            ThisAddIn.Instance.Application.ScreenUpdating = false;
            try
            {
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating")) Logger.Log("Disabled Screen Updating (AddendaInsert.xaml.cs > GetLegacyPageNumberInfo)");
                foreach (Word.Section section in ThisAddIn.Instance.Application.ActiveDocument.Sections)
                {
                    Word.HeaderFooter firstPageHeader = section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage];
                    var pageNoFields = firstPageHeader.Range.Fields.Cast<Word.Field>().Where(x => x.Type == Word.WdFieldType.wdFieldPage || x.Type == Word.WdFieldType.wdFieldNumPages).ToList();
                    if (Utils.GetPageNoTextboxes(firstPageHeader).Count > 0)
                    {
                        alignment = WdParagraphAlignment.wdAlignParagraphCenter;
                        position = POSITION_HEADER;
                    }
                    foreach (var field in pageNoFields)
                    {
                        alignment = field.Code.Paragraphs.First.Alignment;
                        position = POSITION_HEADER;
                    }

                    Word.HeaderFooter normalHeader = section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                    pageNoFields = normalHeader.Range.Fields.Cast<Word.Field>().Where(x => x.Type == Word.WdFieldType.wdFieldPage || x.Type == Word.WdFieldType.wdFieldNumPages).ToList();
                    if (Utils.GetPageNoTextboxes(normalHeader).Count > 0)
                    {
                        alignment = WdParagraphAlignment.wdAlignParagraphCenter;
                        position = POSITION_HEADER;
                    }
                    foreach (var field in pageNoFields)
                    {
                        alignment = field.Code.Paragraphs.First.Alignment;
                        position = POSITION_HEADER;
                    }

                    Word.HeaderFooter firstPageFooter = section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage];
                    pageNoFields = firstPageFooter.Range.Fields.Cast<Word.Field>().Where(x => x.Type == Word.WdFieldType.wdFieldPage || x.Type == Word.WdFieldType.wdFieldNumPages).ToList();
                    if (Utils.GetPageNoTextboxes(firstPageFooter).Count > 0)
                    {
                        alignment = WdParagraphAlignment.wdAlignParagraphCenter;
                        position = POSITION_FOOTER;
                    }
                    foreach (var field in pageNoFields)
                    {
                        alignment = field.Code.Paragraphs.First.Alignment;
                        position = POSITION_FOOTER;
                    }

                    Word.HeaderFooter normalFooter = section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                    pageNoFields = normalFooter.Range.Fields.Cast<Word.Field>().Where(x => x.Type == Word.WdFieldType.wdFieldPage || x.Type == Word.WdFieldType.wdFieldNumPages).ToList();
                    if (Utils.GetPageNoTextboxes(normalFooter).Count > 0)
                    {
                        alignment = WdParagraphAlignment.wdAlignParagraphCenter;
                        position = POSITION_FOOTER;
                    }
                    foreach (var field in pageNoFields)
                    {
                        alignment = field.Code.Paragraphs.First.Alignment;
                        position = POSITION_FOOTER;
                    }

                    if (position != null) break;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            ThisAddIn.Instance.Application.ScreenUpdating = true;
            if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating")) Logger.Log("Enabled Screen Updating (AddendaInsert.xaml.cs > GetLegacyPageNumberInfo)");
            // The result is "alignment;position"; a right-aligned PAGE field in a primary footer
            // gives "right;footer". Justified maps to left. Any other alignment, such as
            // distributed, leaves the alignment part empty and gives ";footer", which
            // AddPageNumbering places right-aligned. Null means nothing was found.
            if (position != null)
            {
                string retAlignment = string.Empty;
                switch(alignment)
                {
                    case WdParagraphAlignment.wdAlignParagraphLeft:
                    case WdParagraphAlignment.wdAlignParagraphJustify:
                        retAlignment = ALIGNMENT_LEFT;
                        break;
                    case WdParagraphAlignment.wdAlignParagraphCenter:
                        retAlignment = ALIGNMENT_CENTERED;
                        break;
                    case WdParagraphAlignment.wdAlignParagraphRight:
                        retAlignment = ALIGNMENT_RIGHT;
                        break;
                }
                return $"{retAlignment};{position}";
            }
            return null;
        }

        // look for the first page numbering content control: LX-PAGENUMBERING
        private string GetFirstPageNumberCC()
        {
            // Checks the three footers before the three headers of each section, in document
            // order, and stops at the first content control tagged LX-PAGENUMBERING. That
            // control's Title is returned and used by AddPageNumbering as the "alignment;position"
            // string; null means no such control exists.
            Word.ContentControl cc = null;
            ThisAddIn.Instance.Application.ScreenUpdating = false;
            try
            {
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating")) Logger.Log("Disabled Screen Updating (AddendaInsert.xaml.cs > GetFirstPageNumberCC)");
                foreach (Word.Section section in ThisAddIn.Instance.Application.ActiveDocument.Sections)
                {
                    List<Word.HeaderFooter> hfs = new List<Word.HeaderFooter>();
                    hfs.Add(section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage]);
                    hfs.Add(section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary]);
                    hfs.Add(section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages]);
                    hfs.Add(section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage]);
                    hfs.Add(section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary]);
                    hfs.Add(section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages]);
                    foreach (var hf in hfs)
                    {
                        foreach (Word.ContentControl contentControl in hf.Range.ContentControls)
                        {
                            if (contentControl.Tag == "LX-PAGENUMBERING")
                            {
                                cc = contentControl;
                                break;
                            }
                        }
                        if (cc != null) break;
                    }
                    if (cc != null) break;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            ThisAddIn.Instance.Application.ScreenUpdating = true;
            if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating")) Logger.Log("Enabled Screen Updating (AddendaInsert.xaml.cs > GetFirstPageNumberCC)");
            return cc?.Title;
        }

        // overhaul logic to support continuous and non-continuous page numbering
        private void RestartPageNumberingIfNeeded(Word.Section section)
        {
            // non-continuous numbering: restart at 1 in the section of the new addendum
            if (!SettingsManager.GetSettingAsBool("ContinuousPageNumbering", "Tools"))
            {
                // Numbering restarts at 1 in every header and footer story of the new section, so
                // each addendum's pages count from 1. In continuous mode the restart flag is
                // cleared and the count carries on from the preceding section. Both branches set
                // all six stories without checking Exists.
                section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.RestartNumberingAtSection = true;
                section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.StartingNumber = 1;
                section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].PageNumbers.RestartNumberingAtSection = true;
                section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].PageNumbers.StartingNumber = 1;
                section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].PageNumbers.RestartNumberingAtSection = true;
                section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].PageNumbers.StartingNumber = 1;
                section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].PageNumbers.RestartNumberingAtSection = true;
                section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].PageNumbers.StartingNumber = 1;
                section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.RestartNumberingAtSection = true;
                section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.StartingNumber = 1;
                section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].PageNumbers.RestartNumberingAtSection = true;
                section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].PageNumbers.StartingNumber = 1;
            }
            else
            {
                // prevent restart page numbering
                section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.RestartNumberingAtSection = false;
                section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].PageNumbers.RestartNumberingAtSection = false;
                section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].PageNumbers.RestartNumberingAtSection = false;
                section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].PageNumbers.RestartNumberingAtSection = false;
                section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.RestartNumberingAtSection = false;
                section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].PageNumbers.RestartNumberingAtSection = false;
            }
        }

        /// <summary>
        /// Detaches the section's headers and footers from the previous section and empties them.
        /// Each story is unlinked before it is cleared because a still-linked story shares its
        /// content with the previous section, and clearing it would empty that section's header or
        /// footer too. Primary stories are handled unconditionally, first-page and even-page ones
        /// only when they exist.
        /// </summary>
        public void DisableLinkToPrevious(Word.Section section)
        {
            section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].LinkToPrevious = false;

            section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text = "";

            if (section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Exists)
            {
                section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].LinkToPrevious = false;

                section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Text = "";
            }

            if (section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Exists)
            {
                section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].LinkToPrevious = false;

                section.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range.Text = "";
            }

            section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].LinkToPrevious = false;

            section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text = "";

            if (section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Exists)
            {
                section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].LinkToPrevious = false;

                section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Text = "";
            }

            if (section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Exists)
            {
                section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].LinkToPrevious = false;

                section.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range.Text = "";
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private AddendaOptionConfiguration GetOptionConfiguration()
        {
            var config = new AddendaOptionConfiguration();
            var selection = DocumentUtil.GetSelection();
            config.ConfigurationId = AddendaConfigurationEnum.SelectionNotInNumericParagraph;

            if (selection != null)
            {
                var currentParagraph = selection.Range?.Paragraphs[1];
                var currentParagraphNumbering = ListTemplateUtil.GetSelectionParagraphNumberAndRange(currentParagraph, 0);
                if (!string.IsNullOrEmpty(currentParagraphNumbering.LevelNumber))
                {
                    if (!Utils.CheckIfRangeHasAddendaHyperlink(currentParagraphNumbering.Range) && currentParagraphNumbering.LevelNumber != "\uF0B7")
                    {
                        config.ConfigurationId = AddendaConfigurationEnum.SelectionInNumericParagraph;
                    }
                }
                else
                {
                    // We need to detect a numeric paragraph preceding the paragraph the user has selected
                    var precedingParagraphNumbering = ListTemplateUtil.GetSelectionParagraphNumberAndRange(currentParagraph, 20);
                    if (!string.IsNullOrEmpty(precedingParagraphNumbering.LevelNumber))
                    {
                        var selectionHasAddendaLink = Utils.CheckIfRangeHasAddendaHyperlink(precedingParagraphNumbering.Range);
                        var paragraphHasAddendaLink = Utils.CheckIfRangeHasAddendaHyperlink(currentParagraph.Range);
                        if (!selectionHasAddendaLink && !paragraphHasAddendaLink && precedingParagraphNumbering.LevelNumber != "\uF0B7")
                        {
                            config.ConfigurationId = AddendaConfigurationEnum.SelectionNotInNumericParagraphWithNumericParagraphPreceding;
                            config.PrecedingNumericParagraph = precedingParagraphNumbering.Range?.Paragraphs[1];
                        }
                    }
                    // The level is taken from this second lookup even when the case stayed
                    // not-numeric; in that case only the manual button is enabled, so the numeric
                    // path cannot be chosen.
                    currentParagraphNumbering = precedingParagraphNumbering;
                }

                // The stored level is the found level number after Utils.TrimEndPunctuationMarks;
                // NumericAddendaInsert trims it and uses it as the schedule number.
                config.ParagraphNumberingLevel = Utils.TrimEndPunctuationMarks(currentParagraphNumbering.LevelNumber);
            }

            return config;
        }

        /// <summary>
        /// Besides Manual, only the button matching the case is enabled, and that button is
        /// checked. In the not-numeric case Manual is checked and the number spinner is set to 1.
        /// </summary>
        private void EnableDisableAddendaOptionsByConfig(AddendaConfigurationEnum config)
        {
            switch (config)
            {
                case AddendaConfigurationEnum.SelectionInNumericParagraph:
                {
                    this.AddendaNumericRadioButton.IsEnabled = true;
                    this.AddendaNumericLinkToPreceedingRadioButton.IsEnabled = false;
                    this.AddendaManualRadioButton.IsEnabled = true;
                    this.AddendaNumericRadioButton.IsChecked = true;
                }
                break;
                case AddendaConfigurationEnum.SelectionNotInNumericParagraph:
                {
                    this.AddendaNumericRadioButton.IsEnabled = false;
                    this.AddendaNumericLinkToPreceedingRadioButton.IsEnabled = false;
                    this.AddendaManualRadioButton.IsEnabled = true;
                    this.AddendaManualRadioButton.IsChecked = true;
                    this.NumericUpDownNumber.Value = 1;
                }
                break;
                case AddendaConfigurationEnum.SelectionNotInNumericParagraphWithNumericParagraphPreceding:
                {
                    this.AddendaNumericRadioButton.IsEnabled = false;
                    this.AddendaNumericLinkToPreceedingRadioButton.IsEnabled = true;
                    this.AddendaManualRadioButton.IsEnabled = true;
                    this.AddendaNumericLinkToPreceedingRadioButton.IsChecked = true;
                }
                break;
            }
        }

        // Type and Name option >> Manual
        private bool ManualAddendaInsert()
        {
            // Returns false when the user cancels a sub-dialog, so the window stays open, and true
            // after inserting. One addendum is inserted unless the spinner value is above 1. In
            // that case that many are inserted in a loop, and the cross-reference step is skipped
            // because its checkbox is disabled.
            var NumOfAddenda = 1;
            Word.Document doc = ThisAddIn.Instance.Application.ActiveDocument;
            Microsoft.Office.Core.DocumentProperties customProps = doc.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;
            // The combo box text, not the selected key, names the type, the custom document
            // property and the content controls.
            var TypesOfAddendumtext = this.TypesOfAddendum.Text;
            if (!ManualAddendaType.Contains(TypesOfAddendumtext))
            {
                // The type is added to the manual list before any dialog, so it stays there even
                // if the insert is cancelled below.
                ManualAddendaType.Add(TypesOfAddendumtext);
            }
            var LocationsOfAddendumtext = (this.LocationsOfAddendum.SelectedItem as ListBoxItem)?.Content?.ToString();

            // Word positions within the title "<type> 1 [ Title ]". With a one-word type such as
            // Schedule, word 2 is "1 " and words 3 to 5 are "[ ", "Title " and "]", which get the
            // prompt style. A longer type name moves these positions, and the try/catch below
            // ignores a style failure.
            var firstIndex = 2;
            var secondIndex = 3;
            // The numbering format for a type is kept in a custom document property named after
            // the type. The first insert of a type asks for a format and stores it; later inserts
            // find the property and skip the dialog.
            var numValProRead = DocumentPropertyUtil.ReadProperty(TypesOfAddendumtext);

            if (numValProRead == null) //Numbering radio Button
            {
                //NumberingSelection
                var inserAddendaSelNumbType = new AddendaInsertSelectNumberingType();
                inserAddendaSelNumbType.ShowDialog();
                if (inserAddendaSelNumbType.OK_Run)
                {
                    var toBeInserted = (inserAddendaSelNumbType.Selected_Numeric_Format.SelectedItem as ListBoxItem)?.Content?.ToString();
                    // The chosen format text is stored as a non-linked string property. A dialog
                    // closed without OK_Run returns false before anything is inserted.
                    customProps.Add(
                    Name: TypesOfAddendumtext,
                    LinkToContent: false,
                    Type: Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString,
                    Value: toBeInserted
                    );
                    numValProRead = toBeInserted;
                }
                else
                {
                    return false; //to cancel entire addendum
                }
            }

            string xml = null;

            // For Exhibit, compared by selected key, exhibit templates are fetched for the current
            // author's company, language and location. One template is used directly and several
            // open a chooser. A chooser that ends without a matching template cancels the insert.
            // With no templates, xml stays null and the built-in affidavit text is used below.
            if (this.TypesOfAddendum.SelectedValue as string == AddendaType.Exhibit.ToString())
            {
                var connection = ManageUsers.CurrentAuthorSettings;
                var templates = AdminPanelWebApi.GetTemplateList(TemplateType.ExhibitTemplate, connection.CompanyId, connection.LanguageId, connection.LocationId);
                if (templates.Count > 0)
                {
                    TemplateListModel template = null;
                    if (templates.Count == 1)
                    {
                        template = templates.FirstOrDefault();
                    }
                    else
                    {
                        var templateChooser = new TemplateChooser(TemplateType.ExhibitTemplate);
                        templateChooser.PopulateTemplates(templates.ToList());
                        templateChooser.ShowDialog();

                        if (templateChooser.ResultOk)
                        {
                            template = templates.Where(x => x.Id == templateChooser.ResultId).FirstOrDefault();
                        }

                    }

                    if (template != null)
                    {
                        xml = AdminPanelWebApi.GetTemplateAsXml(template.Id);
                    }
                    else
                    {
                        return false;
                    }

                }
            }

            //Add addenda
            if (IsDisableCrossReference)
            {
                // IsDisableCrossReference is true only while the spinner holds a value above 1; a
                // value of 3 inserts three addenda.
                NumOfAddenda = (int)this.NumericUpDownNumber.Value.Value;
            }

            for (int i = 0; i < NumOfAddenda; i++)
            {
                // Each iteration computes its own insert point; for an existing-addendum location
                // the same stored section range is reused on every pass.
                Word.Range addendumRange = doc.Range(0, 0);
                if (LocationsOfAddendumtext != SoldeTo.Common.Language.LanguageManager.GetTranslation(414, "End of Document"))
                {
                    // Steps back one character from the start of the chosen addendum's section and
                    // inserts a next-page section break there, so the new addendum comes in front
                    // of the chosen one.
                    addendumRange = ((ForAllSectionClass)((ListBoxItem)this.LocationsOfAddendum.SelectedItem).Tag).section;
                    addendumRange = addendumRange.Previous(Word.WdUnits.wdCharacter);
                    addendumRange.InsertBreak(Word.WdBreakType.wdSectionBreakNextPage);
                }
                else
                {
                    // An empty last paragraph ("\r" alone) first gets one extra paragraph, then a
                    // paragraph is added and a new section is appended with Sections.Add.
                    if (doc.Sections.Last.Range.Paragraphs.Last.Range.Text == "\r") doc.Paragraphs.Add();
                    try
                    {
                        doc.Content.Paragraphs.Add();
                        var sections = doc.Sections;
                        addendumRange = sections.Add().Range;
                    }
                    catch (Exception)
                    {
                        // Word 2016 fails to add a section at the end after the last page full of addenda was deleted
                        // workaround
                        var range = doc.Content.Duplicate;
                        // The end point moves back before a final paragraph mark when the last
                        // character is one, so the break goes in front of it. If that insert also
                        // fails, a paragraph is appended and the break goes at the very end.
                        // Either way the new addendum uses the document's last section.
                        range.Collapse(WdCollapseDirection.wdCollapseEnd);
                        var rangeMinus1 = range.Duplicate;
                        rangeMinus1.MoveStart(WdUnits.wdCharacter, -1);
                        if (rangeMinus1.Text == "\r")
                        {
                            range.MoveStart(WdUnits.wdCharacter, -1);
                            range.MoveEnd(WdUnits.wdCharacter, -1);
                        }
                        try
                        {
                            range.InsertBreak(Word.WdBreakType.wdSectionBreakNextPage);
                        }
                        catch(Exception)
                        {
                            // workaround
                            doc.Paragraphs.Add();
                            range = doc.Content.Duplicate;
                            range.Collapse(WdCollapseDirection.wdCollapseEnd);
                            range.InsertBreak(Word.WdBreakType.wdSectionBreakNextPage);
                        }
                        addendumRange = doc.Sections.Last.Range;
                    }
                }

                // The new section's stories are detached and emptied before numbering and spacing
                // are set, so none of these changes reach the previous section.
                DisableLinkToPrevious(addendumRange.Sections.First);
                /*
                * Page numbering configrution implementation
                */
                RestartPageNumberingIfNeeded(addendumRange.Sections.First);
                AddHeaderAfterSpace(addendumRange.Sections.First);
                // Resets character formatting on the one character before the new range and turns
                // Hidden off, so that character is not left as hidden text next to the new title.
                Word.Range test = addendumRange.Duplicate;
                test.MoveStart(Word.WdUnits.wdCharacter, -1);
                test.Font.Reset();
                test.Font.Hidden = 0;

                // Every new title is written with number 1 in the text; the number is wrapped in
                // its own content control below, and Utils.UpdateAddendaIndexes runs later in the
                // same pass.
                addendumRange.Text = $"{TypesOfAddendumtext} 1 [ Title ]";
                var random = new Random();
                // The bookmark name is "Addenda" plus a non-negative random integer, such as
                // Addenda1234567. It is the hyperlink target of the cross-reference and marks the
                // new addendum.
                var bookmarkName = "Addenda" + Math.Abs(random.Next()).ToString();
                addendumRange.Bookmarks.Add(bookmarkName);
                // A second bookmark, named by SpecialSectionHandling.AddControlNumber from
                // "LX_SPCHND_plain", marks the same range.
                var bookmarkName_LX = SoldeTo.Windows.SpecialSectionHandling.AddControlNumber("LX_SPCHND_plain");
                addendumRange.Bookmarks.Add(bookmarkName_LX);
                try
                {
                    addendumRange.Words[secondIndex].Style = this.PromptStyle;
                    addendumRange.Words[secondIndex + 1].Style = this.PromptStyle;
                    addendumRange.Words[secondIndex + 2].Style = this.PromptStyle;
                }
                catch (Exception)
                { }

                // Content control around word 2, the number, titled with the type text.
                var cc = addendumRange.Words[firstIndex].ContentControls.Add(WdContentControlType.wdContentControlRichText);
                cc.Title = TypesOfAddendumtext;

                // Paragraph 1 is the title in the Addenda style. A second paragraph in the
                // standard style starts the body; another is added if Paragraphs.Add left the
                // range with only one.
                addendumRange.Paragraphs[1].Style = this.GetOrCreateAddendaStyle();

                addendumRange.Paragraphs.Add();
                if (addendumRange.Paragraphs.Count == 1)
                {
                    addendumRange.Paragraphs.Add();
                }

                addendumRange.Paragraphs[2].Style = Utils.GetStandardStyleName();

                // This outer control, titled "Addenda title" and tagged with the type, is what
                // AddendaInit looks for to list the addendum as a location next time.
                cc = addendumRange.Paragraphs.First.Range.ContentControls.Add(WdContentControlType.wdContentControlRichText);
                cc.Title = "Addenda title";
                cc.Tag = TypesOfAddendumtext;

                // Exhibit body: without a template an affidavit block is built in code with the
                // current year; with one, the template XML is inserted.
                if (this.TypesOfAddendum.SelectedValue as string == AddendaType.Exhibit.ToString())
                {
                    if (xml == null)
                    {
                        Word.Paragraph affidavit = addendumRange.Paragraphs.Add();
                        affidavit.Range.Text = $"referred to in the Affidavit of * , sworn before me this * day of * , {DateTime.Now.Year.ToString()}.";
                        affidavit.Range.Font.Bold = 0;
                        affidavit.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphLeft;

                        // Words 7, 13 and 16 of the affidavit sentence are its three "*"
                        // placeholders. Moving the end back one character drops the trailing
                        // space, so each symbol (code 108 of Wingdings) replaces only the asterisk
                        // and is coloured blue.
                        var range1 = affidavit.Range.Words[7];
                        range1.MoveEnd(Word.WdUnits.wdCharacter, -1);
                        range1.InsertSymbol(108, "Wingdings");
                        range1.Font.Color = Word.WdColor.wdColorBlue;

                        var range2 = affidavit.Range.Words[13];
                        range2.MoveEnd(Word.WdUnits.wdCharacter, -1);
                        range2.InsertSymbol(108, "Wingdings");
                        range2.Font.Color = Word.WdColor.wdColorBlue;

                        var range3 = affidavit.Range.Words[16];
                        range3.MoveEnd(Word.WdUnits.wdCharacter, -1);
                        range3.InsertSymbol(108, "Wingdings");
                        range3.Font.Color = Word.WdColor.wdColorBlue;

                        // Builds the rest of the block in sequence. It adds blank paragraphs, a
                        // standard horizontal line, the commissioner line and a green "(Insert
                        // name if known)" note, and more blank paragraphs. It ends with a centred
                        // one-cell table of preferred width 200 with dotted borders and bold "This
                        // is EXHIBIT".
                        affidavit.Range.InsertParagraphAfter();
                        affidavit.Range.InsertParagraphAfter();
                        affidavit.Range.InsertParagraphAfter();
                        affidavit.Range.InlineShapes.AddHorizontalLineStandard();

                        affidavit.Range.Text = "A Commissioner of taking affidavits.";
                        affidavit.Range.InsertParagraphAfter();
                        affidavit.Range.Text = "(Insert name if known)";
                        affidavit.Range.Font.Color = Word.WdColor.wdColorGreen;
                        affidavit.Range.InsertParagraphAfter();
                        affidavit.Range.Font.Color = Word.WdColor.wdColorBlack;

                        affidavit.Range.InsertParagraphAfter();
                        affidavit.Range.InsertParagraphAfter();
                        affidavit.Range.InsertParagraphAfter();
                        affidavit.Range.InsertParagraphAfter();

                        Word.Table table = affidavit.Range.Tables.Add(affidavit.Range, 1, 1);

                        table.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
                        table.Rows.Alignment = Word.WdRowAlignment.wdAlignRowCenter;

                        var cell = table.Cell(1, 1);
                        cell.PreferredWidth = 200;
                        cell.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
                        cell.Range.Borders[Word.WdBorderType.wdBorderTop].LineStyle = Word.WdLineStyle.wdLineStyleDot;
                        cell.Range.Borders[Word.WdBorderType.wdBorderBottom].LineStyle = Word.WdLineStyle.wdLineStyleDot;
                        cell.Range.Borders[Word.WdBorderType.wdBorderLeft].LineStyle = Word.WdLineStyle.wdLineStyleDot;
                        cell.Range.Borders[Word.WdBorderType.wdBorderRight].LineStyle = Word.WdLineStyle.wdLineStyleDot;
                        cell.Range.Text = "This is EXHIBIT";
                        cell.Range.Bold = 1;
                    }
                    else
                    {
                        Word.Range newRange = addendumRange.Paragraphs.Add().Range;
                        // InsertXML places the template content in the range of a newly added
                        // paragraph after the title.
                        newRange.InsertXML(xml);

                        // Stored answers are loaded for the document. When any are found, filling
                        // is limited to LX-TEMPLATE controls inside the new section by setting
                        // PaneUtils.UsedContentControls for this one call. The value is cleared
                        // afterwards so later fills are not limited.
                        var values = TaskPaneUtil.LoadAnswers(null, null, true);
                        if (TaskPaneUtil.AnswersFound)
                        {
                            PaneUtils.UsedContentControls = addendumRange.Sections.First.Range.ContentControls.Cast<Word.ContentControl>().Where(x => x.Tag == "LX-TEMPLATE").Select(x => x).ToList<Object>();
                            PaneUtils.InsertGeneralTemplateDTO(ThisAddIn.Instance.Application.ActiveDocument, values, null, null);
                            PaneUtils.UsedContentControls = null;
                        }
                    }
                }

                // Indexes are updated before page numbering, so the addenda number that
                // AddPageNumbering reads from the section follows this update.
                Utils.UpdateAddendaIndexes();
                AddPageNumbering(addendumRange.Sections.First);
                // The cross-reference needs the box both checked and enabled; it is disabled
                // whenever more than one addendum is requested.
                if (CrossReferenceCursor.IsChecked.GetValueOrDefault() && CrossReferenceCursor.IsEnabled)
                {
                    this.InsertXRef(TypesOfAddendumtext, bookmarkName);
                }

                try
                {
                    // Stores the checkbox state for the next time the dialog opens; a failure is
                    // ignored and does not stop the insert.
                    AdminPanelWebApi.UpdateCustomSetting("7777777777", INSERT_CROSS_REF_SETTING, this.CrossReferenceCursor.IsChecked.GetValueOrDefault().ToString());
                }
                catch
                { }

                Utils.UpdateAddendaCrossReferences();
            }

            // close this specific form window
            return true;

        }

        /// <summary>
        /// Tests displayed texts only, not keys.
        /// </summary>
        private bool AlreadyAdded(string value)
        {
            return addendaOptions1.Select(x => x.Value).Contains(value);
        }

        /// <summary>
        /// Inserts one Schedule-titled addendum numbered after the selected or preceding numbered
        /// paragraph. Nothing is inserted when no location is selected or the level is empty, and
        /// OK_Click still closes the window. Any exception inside is swallowed, leaving whatever
        /// was inserted before it inside the undo transaction.
        /// </summary>
        private void NumericAddendaInsert()
        {
            Word.Document doc = ThisAddIn.Instance.Application.ActiveDocument;
            var LocationsOfAddendumSelectedText = (this.LocationsOfAddendum.SelectedItem as ListBoxItem)?.Content?.ToString();
            var paragraphNumbering = this.addendaOptionConfiguration.ParagraphNumberingLevel.Trim();

            if (!string.IsNullOrEmpty(LocationsOfAddendumSelectedText) && !string.IsNullOrEmpty(paragraphNumbering))
            {
                try
                {
                    //Add addenda

                    Range addendaRange = doc.Range(0, 0);

                    // avoid multiple "\r" empty lines at the end, so that the new section is not merged into the previous addendum
                    if (doc.Sections.Last.Range.Paragraphs.Last.Range.Text == "\r") doc.Paragraphs.Add();

                    if (LocationsOfAddendumSelectedText != SoldeTo.Common.Language.LanguageManager.GetTranslation(414, "End of Document"))
                    {
                        // Same insert point as the manual path: a next-page section break at the
                        // character before the chosen addendum's section.
                        addendaRange = ((ForAllSectionClass)((ListBoxItem)this.LocationsOfAddendum.SelectedItem).Tag).section;
                        addendaRange = addendaRange.Previous(Word.WdUnits.wdCharacter);
                        addendaRange.InsertBreak(Word.WdBreakType.wdSectionBreakNextPage);
                    }
                    else
                    {
                        doc.Content.Paragraphs.Add();
                        var sections = doc.Sections;
                        addendaRange = sections.Add().Range;
                    }

                    DisableLinkToPrevious(addendaRange.Sections.First);
                    /*
                    * Page numbering configrution implementation
                    */
                    RestartPageNumberingIfNeeded(addendaRange.Sections.First);

                    addendaRange.Paragraphs.Add();

                    // With the quotation option on, the level is wrapped in curly quotes, so 3.2
                    // becomes “3.2”; the quoted form is also used as the cross-reference text.
                    if (this.AddendaOptions.QuotationIsChecked)
                    {
                        paragraphNumbering = $"\u201C{paragraphNumbering}\u201D";
                    }

                    // The title control is tagged "Schedule" whatever type the combo box shows.
                    // Its text is the localized Schedule word plus " 1 [ Title ]".
                    var cc = addendaRange.ContentControls.Add(WdContentControlType.wdContentControlRichText);
                    cc.Title = "Addenda title";
                    cc.Tag = "Schedule";
                    cc.UpdateContentControl(content: MLanguageUtil.GetResource(MLanguageResourceEnum.ADDSchedule) + " 1 [ Title ]");

                    try
                    {
                        // Word 3 of the range gets an inner "Schedule numbering" control holding
                        // the level. The last three words of the title control get the prompt
                        // style. Failures in this block are ignored.
                        var cc2 = addendaRange.Words[3].ContentControls.Add(WdContentControlType.wdContentControlRichText);
                        cc2.Title = "Schedule numbering"; 
                        cc2.UpdateContentControl(content: paragraphNumbering);
                        addendaRange.Paragraphs[1].Style = this.GetOrCreateAddendaStyle();

                        cc.Range.Words[cc.Range.Words.Count - 2].Style = this.PromptStyle;
                        cc.Range.Words[cc.Range.Words.Count - 1].Style = this.PromptStyle;
                        cc.Range.Words[cc.Range.Words.Count].Style = this.PromptStyle;
                    }
                    catch (Exception)
                    { }

                    if (addendaRange.Paragraphs.Count == 1)
                    {
                        addendaRange.Paragraphs.Add();
                    }

                    addendaRange.Paragraphs[2].Style = Utils.GetStandardStyleName();

                    // Same bookmark pair as the manual path; the first name is the hyperlink
                    // target and also forms the "Source" bookmark name.
                    var bookmarkName = "Addenda" + Math.Abs(new Random().Next()).ToString();
                    addendaRange.Bookmarks.Add(bookmarkName);
                    var bookmarkName_LX = SoldeTo.Windows.SpecialSectionHandling.AddControlNumber("LX_SPCHND_plain");
                    addendaRange.Bookmarks.Add(bookmarkName_LX);

                    //Page numbering configrution implementation
                    this.AddPageNumbering(addendaRange.Sections.First);
                    this.AddHeaderAfterSpace(addendaRange.Sections.First); 


                    // Both branches add a bookmark "Source" + bookmarkName. With the box checked,
                    // InsertNumericXRef also writes the linked reference text at the cursor.
                    // Without it, the bookmark is a point at the start of the selected paragraph,
                    // or of the stored preceding numbered paragraph.
                    if (CrossReferenceCursor.IsChecked.GetValueOrDefault())
                    {
                        this.InsertNumericXRef(paragraphNumbering, bookmarkName);
                    }
                    else
                    {
                        Range rng = ThisAddIn.Instance.Application.Selection.Range.Paragraphs.First.Range;

                        if (this.addendaOptionConfiguration.ConfigurationId == AddendaConfigurationEnum.SelectionNotInNumericParagraphWithNumericParagraphPreceding 
                            && this.addendaOptionConfiguration.PrecedingNumericParagraph != null)
                        {
                            rng = this.addendaOptionConfiguration.PrecedingNumericParagraph.Range;
                        }

                        rng.Collapse(WdCollapseDirection.wdCollapseStart);
                        ThisAddIn.Instance.Application.ActiveDocument.Bookmarks.Add("Source" + bookmarkName, rng);
                    }

                    try
                    {
                        AdminPanelWebApi.UpdateCustomSetting("7777777777", INSERT_CROSS_REF_SETTING, this.CrossReferenceCursor.IsChecked.GetValueOrDefault().ToString());
                    }
                    catch
                    { }
                    Utils.UpdateAddendaCrossReferences();
                }
                catch (Exception)
                { }
            }

        }

        /// <summary>
        /// Inserts the specified letter, number and bookmark name as the crossreference
        /// at the cursor location
        /// </summary>
        /// <param name="format"></param>
        /// <param name="bookmarkName"></param>
        private void InsertNumericXRef(string format, string bookmarkName)
        {
            if (!string.IsNullOrEmpty(format) && !string.IsNullOrEmpty(bookmarkName))
            {
                var range = ThisAddIn.Instance.Application.ActiveWindow.Selection.Range;
                // Collapsing to the end means selected text is not overwritten; the reference goes
                // after it.
                range.Collapse(WdCollapseDirection.wdCollapseEnd);
                var hasPrefix = false;
                var hasSuffix = false;

                // Looks at the characters just before and just after the cursor. A non-whitespace
                // neighbour means the reference would touch a word, so a space is added on that
                // side once the text is written.
                var checkRange = range.Duplicate;
                checkRange.Collapse(WdCollapseDirection.wdCollapseStart);
                checkRange.MoveStart(WdUnits.wdCharacter, -1);
                if (!string.IsNullOrWhiteSpace(checkRange.Text))
                {
                    hasPrefix = true;
                }

                checkRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                checkRange.MoveEnd(WdUnits.wdCharacter, 1);
                if (!string.IsNullOrWhiteSpace(checkRange.Text))
                {
                    hasSuffix = true;
                }

                // Writes the localized Schedule word and the format, such as "Schedule 3.2", over
                // the collapsed range, which then covers the new text.
                range.Text = $"{MLanguageUtil.GetResource(MLanguageResourceEnum.ADDSchedule)} {format}";
                // The character style applied after the hyperlink can change the size, so the size
                // in effect before it is put back.
                var oldSize = range.Font.Size;
                // A "#" prefix makes the hyperlink point to the bookmark inside this document, the
                // new addendum.
                ThisAddIn.Instance.Application.ActiveDocument.Hyperlinks.Add(range, $"#{bookmarkName}");
                range.Style = Utils.GetOrCreateAddendaCrossReferenceCharacterStyle();
                range.Font.Size = oldSize;

                var sourceRange = range;

                // In the preceding-numeric case the Source bookmark is a point at the start of
                // that paragraph; otherwise it covers the reference text itself.
                if (this.addendaOptionConfiguration.ConfigurationId == AddendaConfigurationEnum.SelectionNotInNumericParagraphWithNumericParagraphPreceding 
                    && this.addendaOptionConfiguration.PrecedingNumericParagraph != null)
                {
                    sourceRange = this.addendaOptionConfiguration.PrecedingNumericParagraph.Range;
                    sourceRange.Collapse(WdCollapseDirection.wdCollapseStart);
                }

                ThisAddIn.Instance.Application.ActiveDocument.Bookmarks.Add("Source" + bookmarkName, sourceRange);

                if (hasPrefix)
                {
                    range.InsertBefore(" ");
                }

                if (hasSuffix)
                {
                    range.Collapse(WdCollapseDirection.wdCollapseEnd);
                    range.MoveEnd(WdUnits.wdCharacter);
                    range.InsertAfter(" ");
                }
            }

        }

        /// <summary>
        /// Reads the comma-separated AddendaTypes setting for the document language. It unescapes
        /// commas and drops a blank first entry, so ",Annex,Rider" yields Annex and Rider, each
        /// with the same text as key and value. Blank entries after the first are kept, and a null
        /// setting gives an empty list.
        /// </summary>
        public List<KeyValuePair<string, string>> GetAddendaTypesOptions()
        {
            var addendaTypes = new List<KeyValuePair<string, string>>();
            var setting = SettingsManager.GetSetting("AddendaTypes", "Sections", language: MLanguageUtil.ActiveDocumentLanguage);
            if (setting != null)
            {
                var splitted = SettingsManager.UnescapeCommaCharacter(setting.Split(',')).ToList();
                if (String.IsNullOrWhiteSpace(splitted[0]))
                    splitted.RemoveAt(0);
                if (splitted.Count > 0)
                {
                    for (int i = 0; i < splitted.Count(); i++)
                        addendaTypes.Add(new KeyValuePair<string, string>(splitted[i], splitted[i]));
                }
            }
            return addendaTypes;
        }

        // Addenda options – Actions menu
        private void AddendaOptions_Click(object sender, RoutedEventArgs e)
        {
            // Opens the options dialog modally as a new instance.
            var addendaOptions = new AddendaOptions();
            addendaOptions.ShowDialog();
        }

        // Addenda / Exhibit / Schedule dialog defaults
        private void numericUpDownNumber_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ChangeCrossReferenceCursorIfNeeded();
        }
        private void numericUpDownNumber_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            ChangeCrossReferenceCursorIfNeeded();
        }
        /// <summary>
        /// A spinner value of 1 or empty keeps the cross-reference enabled. A value of 2 or more
        /// disables it and sets IsDisableCrossReference, which switches ManualAddendaInsert to
        /// inserting that many addenda.
        /// </summary>
        private void ChangeCrossReferenceCursorIfNeeded()
        {
            // disable cross-reference if we try to insert more than 1 addendas
            var value = this.NumericUpDownNumber.Value;
            IsDisableCrossReference = value != null && value > 1;
            CrossReferenceCursor.IsEnabled = !IsDisableCrossReference;
        }

        // the number of addenda accepts numeric input only
        private void NumericUpDownNumber_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only typed input made entirely of digits passes. Input such as "-", "." or letters
            // is marked handled and never reaches the spinner, so negative or fractional counts
            // cannot be typed.
            Regex regex = new Regex("^\\d+$");
            if (!regex.IsMatch(e.Text))
            {
                e.Handled = true;
            }
        }

        // Default type of addendum
        private void SetTypesOfAddendumSelectedIndex()
        {
            // The stored default is an index into the sorted type list; values outside 0 to
            // Count-1 fall back to 0, so 5 with four types selects the first.
            var AddendaDefaultType = SettingsManager.GetSettingAsInt("AddendaDefaultType", "Sections", 0, MLanguageUtil.ActiveDocumentLanguage);
            if (AddendaDefaultType >= TypesOfAddendum.Items.Count)
                TypesOfAddendum.SelectedIndex = 0;
            else if (AddendaDefaultType < 0)
                TypesOfAddendum.SelectedIndex = 0;
            else
                TypesOfAddendum.SelectedIndex = AddendaDefaultType;
        }
    }
}
