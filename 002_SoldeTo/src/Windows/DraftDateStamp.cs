/*
 * Puts a draft stamp into the headers of the active document, takes it out again, and refreshes
 * its date fields. On OK, any existing stamp (a legacy one included) is removed first. A new one
 * is then built, either from custom XML for the chosen position and document language or from a
 * built-in resource template, and wrapped in a rich-text content control in each own header. Each
 * wrapper control is tagged so that later removal, detection and field updates can find it. Its
 * title carries a fresh GUID plus the encoded window choices. The formats for dates, times and the
 * separator come from language-specific settings read once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.Common.General;
using SoldeTo.Common.Language;
using SoldeTo.MultiLanguage;
using SoldeTo.Util;
using ContentControl = Microsoft.Office.Interop.Word.ContentControl;

namespace SoldeTo.Windows
{
    /// <summary>
    /// The draft date stamp in the headers of the active document: its insertion from the choices of
    /// the draft date stamp window (position, draft number, date option, time), its removal, and the
    /// update of its date fields.
    /// </summary>
    public class DraftDateStamp
    {
        /// <summary>
        /// The window's choices, packed into one string by Encode and unpacked by Decode.
        /// </summary>
        public class DraftDateSettings
        {
            public int Number { get; set; }
            public DraftDateStampLocation Position { get; set; }
            public DraftDateStampDateType Date { get; set; }
            public bool IncludeTime { get; set; }
            /// <summary>
            /// Packs Position into bits 0–1, Date into bits 2–3 and IncludeTime into bit 4, then
            /// appends the number after '|'. For example, Position 2, Date 1, time on and Number 3
            /// gives 2 + 4 + 16 = 22, so the result is "22|3".
            /// </summary>
            public string Encode()
            {
                var encoded = 0;
                encoded += (int)Position;
                encoded += (int)Date * 4;
                if (IncludeTime)
                    encoded += (4 * 4);
                return string.Format("{0}|{1}", encoded, Number);
            }
            /// <summary>
            /// Reverses Encode; the round trip holds only while each enum value fits in two bits (0
            /// to 3). Input without a '|' changes nothing, and a part that fails to parse leaves
            /// its properties as they were.
            /// </summary>
            public void Decode(string input)
            {
                var split = input.Split('|');
                if (split.Length > 1)
                {
                    if (int.TryParse(split[0], out int ee))
                    {
                        // Decoding 22: 22 & 3 = 2 gives the position, (22 & 12) / 4 = 1 gives the
                        // date option, and (22 & 16) / 16 = 1 turns the time on.
                        Position = (DraftDateStampLocation)(ee & 3);
                        Date = (DraftDateStampDateType)((ee & (3 * 4)) / 4);
                        IncludeTime = (((ee & (4 * 4)) / (4 * 4)) > 0);
                    }
                    if (int.TryParse(split[1], out int nr))
                    {
                        Number = nr;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the fields in every tagged stamp control and in the text frames of shapes
        /// inside it, so that save-date fields show current values. A null document is skipped, and
        /// any exception ends the walk silently.
        /// </summary>
        public static void UpdateDraftDateStampFields(Microsoft.Office.Interop.Word.Document doc)
        {
            // AD-35
            if (doc != null)
            {
                try
                {
                    foreach (var control in DocumentUtils.GetAllContentControls(doc, DRAFT_CONTROL_TAG))
                    {
                        control.Range.Fields.Update();
                        foreach (Microsoft.Office.Interop.Word.Shape shp in control.Range.ShapeRange)
                        {
                            shp.TextFrame.TextRange.Fields.Update();
                        }
                    }
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// Tag on the wrapper control placed in each header; removal, detection and field updates
        /// all match on it.
        /// </summary>
        internal const string DRAFT_CONTROL_TAG = "LX-DRAFTDATESTAMP";

        /// <summary>
        /// Tag on inner controls of a custom XML stamp; their titles "Number" or "Date" select what
        /// gets filled in.
        /// </summary>
        private const string DRAFT_CONTROL_PROPERTY_TAG = "LX-DRAFTDATESTAMP-PROPERTY";

        /// <summary>
        /// Wrapper title: a GUID, then '|' and the string Encode returns, so the text after the
        /// first '|' is the encoded settings.
        /// </summary>
        private const string DRAFT_CONTROL_NAME = "LX-DRAFTDATESTAMP_{0}|{1}";

        /// <summary>
        /// Placeholders in the built-in resource templates, replaced by the draft number, the date
        /// text and localized wording.
        /// </summary>
        private const string DRAFT_NUMBER_PLACEHOLDER = "##LX-DRAFTNR##";

        private const string DRAFT_DATE_PLACEHOLDER = "##LX-DRAFTDATE##";

        private const string DRAFT_TEXT_PLACEHOLDER = "##LX-DRAFTTEXT##";

        private const string FOR_DISCUSSION_PLACEHOLDER = "##LX-FORDISCUSSION##";

        private const string SAVED_BY_PLACEHOLDER = "##LX-SAVEDBY##";

        /// <summary>
        /// dateFormat and timeFormat are .NET format strings. wordTimeFormat is the time picture
        /// for Word SAVEDATE fields.
        /// </summary>
        private string dateFormat, timeFormat, wordTimeFormat, dateTimeSeparator;

        internal LegacyDraftDateStamp legacyDraftDateStamp;

        /// <summary>
        /// Captured once when the object is built; every header walk below works on this document.
        /// </summary>
        private Microsoft.Office.Interop.Word.Document nativeDocument;

        /// <summary>
        /// The window's choices for the OK being run.
        /// </summary>
        private DraftDateSettings settings;
        /// <summary>
        /// Stored by OnOkButtonClick and read by the insert and fill methods, so they are valid
        /// only after an OK.
        /// </summary>
        private string draftNumber, title;
        private bool includeTime;

        /// <summary>
        /// The active document's stamp: its formats from the settings in the document's language, and
        /// a stamp left by earlier versions.
        /// </summary>
        public DraftDateStamp()
        {
            // The formats are read here, before any insertion, in the language of the document
            // active at construction.
            nativeDocument = Globals.ThisAddIn.Application.ActiveDocument;
            UpdateTimeFormat();
            UpdateDateFormat();
            UpdateTimeSeparator();
            legacyDraftDateStamp = new LegacyDraftDateStamp();
            legacyDraftDateStamp.Read();
        }

        /// <summary>
        /// An empty or missing setting falls back to a month-name, day, four-digit-year pattern.
        /// </summary>
        private void UpdateDateFormat()
        {
            var format = SettingsManager.GetSetting("DraftDateFormat", "Tools", null, MLanguageUtil.ActiveDocumentLanguage);
            if (string.IsNullOrEmpty(format))
            {
                format = "MMMM d, yyyy";
            }
            dateFormat = format;
        }

        /// <summary>
        /// Keeps two forms of the time pattern. The Word field picture keeps the setting as
        /// written. The .NET form swaps "am/pm" or "am-pm" (any case) for "tt"; for example "h:mm
        /// AM/PM" becomes "h:mm tt". Without a setting, both forms use a 12-hour default.
        /// </summary>
        private void UpdateTimeFormat()
        {
            // This local shadows the field of the same name; the field is assigned only at the
            // end.
            String timeFormat = SettingsManager.GetSetting("DraftTimeFormat", "Tools", null, MLanguageUtil.ActiveDocumentLanguage);
            if (string.IsNullOrEmpty(timeFormat))
            {
                timeFormat = "h:mm tt";
                this.wordTimeFormat = "h:mm am/pm";
            }
            else
            {
                var regex = new Regex("am[/-]pm", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                this.wordTimeFormat = timeFormat;
                if (regex.IsMatch(timeFormat))
                {
                    timeFormat = regex.Replace(timeFormat, "tt");
                }
            }
            this.timeFormat = timeFormat;
        }

        /// <summary>
        /// Text put between date and time; "-" when unset. It is always surrounded by single spaces
        /// where used.
        /// </summary>
        private void UpdateTimeSeparator()
        {
            var separator = SettingsManager.GetSetting("DraftDateTimeSeparator", "Tools", null, MLanguageUtil.ActiveDocumentLanguage);
            if (string.IsNullOrEmpty(separator))
            {
                separator = "-";
            }
            this.dateTimeSeparator = separator;
        }

        /// <summary>
        /// The window's Remove: takes every stamp out of the headers.
        /// </summary>
        public void OnRemoveButtonClick()
        {
            // Removal runs inside the using block, so the disabler is disposed even if removal
            // throws.
            using (var trackChangesDisabler = new TrackChangesDisabler(this.nativeDocument))
            {
                trackChangesDisabler.DisableTrackChanges();
                this.RemoveDraftTimeStamp();
            }
        }

        /// <summary>
        /// The window's OK with its choices: the settings (position, date option, draft number),
        /// the draft number as typed, whether the time is included, and the window's title for the
        /// prompt about an unsaved document.
        /// </summary>
        public void OnOkButtonClick(DraftDateSettings settings, string draftNumber, bool includeTime, string title)
        {
            // Stored before the compatibility check because the insert and fill helpers read these
            // fields rather than parameters.
            this.settings = settings;
            this.draftNumber = draftNumber;
            this.includeTime = includeTime;
            this.title = title;
            if (!DocumentUtil.ShowCompatibilityModeErrorPreventive())
            {
                // not applicable in compatibility mode
                // Returns false in compatibility mode; the dialog closes without touching the
                // document.
                return;
            }
            using (var trackChangesDisabler = new TrackChangesDisabler(this.nativeDocument))
            {
                trackChangesDisabler.DisableTrackChanges();
                // The old stamp goes first, so OK replaces rather than adds. A position matching
                // none of the three branches leaves the document with no stamp.
                this.RemoveDraftTimeStamp();
                if (settings.Position == DraftDateStampLocation.TopMargin)
                {
                    InsertTopDraftTimeStamp();
                }
                else if (settings.Position == DraftDateStampLocation.LeftMargin)
                {
                    InsertLeftDraftTimeStamp();
                }
                else if (settings.Position == DraftDateStampLocation.RightMargin)
                {
                    InsertRightDraftTimeStamp();
                }
            }
        }

        private void InsertTopDraftTimeStamp()
        {
            // Custom XML configured for the document's language wins. Blank or whitespace XML
            // falls back to the built-in template for this position.
            var xml = AdminPanelWebApi.GetCustomTopDraftDateStamp(MLanguageUtil.ActiveDocumentLanguage);
            if (string.IsNullOrWhiteSpace(xml))
            {
                this.InsertDraftTimeStamp("Top");
            }
            else
            {
                this.InsertCustomDraftDateStamp(xml);
            }
        }

        private void InsertLeftDraftTimeStamp()
        {
            var xml = AdminPanelWebApi.GetCustomLeftDraftDateStamp(MLanguageUtil.ActiveDocumentLanguage);
            if (string.IsNullOrWhiteSpace(xml))
            {
                this.InsertDraftTimeStamp("Left");
            }
            else
            {
                this.InsertCustomDraftDateStamp(xml);
            }
        }

        private void InsertRightDraftTimeStamp()
        {
            var xml = AdminPanelWebApi.GetCustomRightDraftDateStamp(MLanguageUtil.ActiveDocumentLanguage);
            if (string.IsNullOrWhiteSpace(xml))
            {
                this.InsertDraftTimeStamp("Right");
            }
            else
            {
                this.InsertCustomDraftDateStamp(xml);
            }
        }

        /// <summary>
        /// Unlike the built-in path, no unsaved-document prompt is shown here. Errors are logged,
        /// and screen updating is turned back on in finally.
        /// </summary>
        private void InsertCustomDraftDateStamp(string xml)
        {
            ThisAddIn.Instance.Application.ScreenUpdating = false;
            if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
            {
                Logger.Log("Disabled Screen Updating (VelvirenDraftDateStampWindow.xaml.cs > InsertCustomDraftDateStamp)");
            }
            try
            {
                foreach (var headerFooter in this.GetExistingHeaders())
                {
                    // The duplicate is collapsed to its end, so the control is appended after the
                    // header's existing content and the header's own range is left unchanged.
                    var range = headerFooter.Range.Duplicate;
                    range.Collapse(WdCollapseDirection.wdCollapseEnd);
                    var content_control = this.nativeDocument.ContentControls.Add(WdContentControlType.wdContentControlRichText, range);
                    content_control.Title = this.GetNewDraftControlName();
                    content_control.Tag = DRAFT_CONTROL_TAG;
                    DocumentUtils.InsertXMLWithoutExtraParagraph(content_control, xml);
                    this.FillCustomDraftDateStamp(content_control);
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            finally
            {
                // Re-enable screen updating incase an error occurred.
                ThisAddIn.Instance.Application.ScreenUpdating = true;
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Enabled Screen Updating (VelvirenDraftDateStampWindow.xaml.cs > InsertCustomDraftDateStamp)");
                }
            }
        }

        /// <summary>
        /// Gathers the controls nested in the wrapper, including those inside shape text frames,
        /// and fills the ones tagged as properties by title. All fields are then updated so
        /// SAVEDATE results appear.
        /// </summary>
        private void FillCustomDraftDateStamp(ContentControl control)
        {
            var contentControls = new List<ContentControl>();
            contentControls.AddRange(control.Range.ContentControls.Cast<ContentControl>());
            foreach (Microsoft.Office.Interop.Word.Shape shp in control.Range.ShapeRange)
            {
                contentControls.AddRange(shp.TextFrame.TextRange.ContentControls.Cast<ContentControl>());
            }
            foreach (ContentControl cc in contentControls)
            {
                if (cc.Tag == DRAFT_CONTROL_PROPERTY_TAG)
                {
                    switch (cc.Title)
                    {
                        case "Number":
                            {
                                BaseUtils.UpdateContentControl(cc, draftNumber.SpaceIfEmpty());
                                break;
                            }
                        case "Date":
                            {
                                // Option 0 means no date (a single space), 1 the last-saved date
                                // as live fields, and 2 today's date as fixed text.
                                var option = GetSelectedDateOption();
                                // The size is read before fields are added and written back
                                // afterwards, so the inserted fields take on the placeholder's
                                // size.
                                var fontSize = cc.Range.Font.Size;
                                switch (option)
                                {
                                    case 0:
                                        BaseUtils.UpdateContentControl(cc, " ");
                                        break;

                                    case 1:
                                        if (includeTime)
                                        {
                                            // With time, the control first holds " - " (the
                                            // separator with spaces). A date field goes at the
                                            // collapsed start and a time field at the collapsed
                                            // end, giving date, separator, time.
                                            BaseUtils.UpdateContentControl(cc, " " + dateTimeSeparator + " ");
                                            var dateRange = cc.Range.Duplicate;
                                            var timeRange = cc.Range.Duplicate;
                                            dateRange.Collapse(WdCollapseDirection.wdCollapseStart);
                                            timeRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                                            // Field code such as SAVEDATE \@ "MMMM d, yyyy" \*
                                            // MERGEFORMAT; the time field uses wordTimeFormat,
                                            // because Word pictures keep am/pm.
                                            dateRange.Fields.Add(dateRange, WdFieldType.wdFieldSaveDate, "\\@ \"" + dateFormat + "\"  \\* MERGEFORMAT ");
                                            timeRange.Fields.Add(timeRange, WdFieldType.wdFieldSaveDate, "\\@ \"" + wordTimeFormat + "\"  \\* MERGEFORMAT ");
                                        }
                                        else
                                        {
                                            cc.Range.Fields.Add(cc.Range, WdFieldType.wdFieldSaveDate, "\\@ \"" + dateFormat + "\"  \\* MERGEFORMAT ");
                                        }
                                        cc.Range.Font.Size = fontSize;
                                        break;

                                    case 2:
                                        // Fixed text from the current clock; unlike option 1 it
                                        // does not change on later saves or field updates.
                                        BaseUtils.UpdateContentControl(cc, GetCurrentDate(includeTime));
                                        break;
                                }
                                break;
                            }
                    }
                }
            }
            foreach (Microsoft.Office.Interop.Word.Shape shp in control.Range.ShapeRange)
            {
                shp.TextFrame.TextRange.Fields.Update();
            }
            control.Range.Fields.Update();
        }

        /// <summary>
        /// Builds the resource name from position, date option and time, for example
        /// "DraftLeftLsdWithTime" or "DraftTopNoDate". It then substitutes placeholders and appends
        /// the result to every own header.
        /// </summary>
        private void InsertDraftTimeStamp(string location)
        {
            // The prompt appears only for an unsaved document; Cancel ends the insertion before
            // anything is touched.
            if (!DocumentUtil.IsDocumentSaved() && CancelledAsUnsaved())
            {
                return;
            }

            String lastSavedDate = "";
            var templateName = new StringBuilder("Draft").Append(location);
            var option = GetSelectedDateOption();
            switch (option)
            {
                case 0:
                    templateName.Append("NoDate");
                    break;

                case 1:
                    // The return value is ignored. On a COM failure the date is null, and
                    // String.Replace with a null value removes the date placeholder.
                    this.TryGetDocumentSaveDate(includeTime, out lastSavedDate);
                    templateName.Append("Lsd");
                    break;

                case 2:
                    templateName.Append("CurrentDate");
                    lastSavedDate = this.GetCurrentDate(includeTime);
                    break;
            }
            // "WithTime" is never added for option 0, since no date is shown.
            if (option != 0 && includeTime)
            {
                templateName.Append("WithTime");
            }
            String textTemplate = Properties.Resources.ResourceManager.GetString(templateName.ToString());
            textTemplate = textTemplate.Replace(DRAFT_NUMBER_PLACEHOLDER, draftNumber);
            textTemplate = textTemplate.Replace(DRAFT_DATE_PLACEHOLDER, lastSavedDate);
            textTemplate = textTemplate.Replace(DRAFT_TEXT_PLACEHOLDER, MLanguageUtil.GetResource(MLanguageResourceEnum.DDSDraft));
            textTemplate = textTemplate.Replace(FOR_DISCUSSION_PLACEHOLDER, MLanguageUtil.GetResource(MLanguageResourceEnum.DDSForDiscussionPurposesOnly));
            textTemplate = textTemplate.Replace(SAVED_BY_PLACEHOLDER, MLanguageUtil.GetResource(MLanguageResourceEnum.DDSSavedBy));
            ThisAddIn.Instance.Application.ScreenUpdating = false;
            if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
            {
                Logger.Log("Disabled Screen Updating (VelvirenDraftDateStampWindow.xaml.cs > InsertDraftTimeStamp)");
            }
            try
            {
                foreach (var headerFooter in this.GetExistingHeaders())
                {
                    var range = headerFooter.Range.Duplicate;
                    range.Collapse(WdCollapseDirection.wdCollapseEnd);
                    var content_control = this.nativeDocument.ContentControls.Add(WdContentControlType.wdContentControlRichText, range);
                    content_control.Title = this.GetNewDraftControlName();
                    content_control.Tag = DRAFT_CONTROL_TAG;
                    // The filled template is inserted as XML into the wrapper. Fields are then
                    // refreshed only in header shapes whose text frame holds text.
                    DocumentUtils.InsertXMLWithoutExtraParagraph(content_control, textTemplate);
                    foreach (Microsoft.Office.Interop.Word.Shape shp in headerFooter.Shapes)
                    {
                        if (shp.TextFrame.HasText == (int)MsoTriState.msoTrue)
                        {
                            shp.TextFrame.TextRange.Fields.Update();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            finally
            {
                // Re-enable screen updating incase an error occurred.
                ThisAddIn.Instance.Application.ScreenUpdating = true;
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Enabled Screen Updating (VelvirenDraftDateStampWindow.xaml.cs > InsertDraftTimeStamp)");
                }
            }
        }

        /// <summary>
        /// True only when the user picks Cancel; the caption is the window title stored on OK.
        /// </summary>
        private bool CancelledAsUnsaved()
        {
            return MessageBox.Show(LanguageManager.GetTranslation(493, "The active document has not been saved. Press OK to continue the insertion operation anyway"), this.title, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.Cancel;
        }

        private void RemoveDraftTimeStamp()
        {
            // A stamp in the older format is cleared first, both its metadata and its content.
            if (this.legacyDraftDateStamp != null && this.legacyDraftDateStamp.HasLegacyDraftDateStamp)
            {
                this.legacyDraftDateStamp.RemoveMetaData();
                this.legacyDraftDateStamp.Delete();
            }

            // Matching controls are collected during the walk and deleted afterwards, so the
            // collection being enumerated is not changed inside the loop.
            List<ContentControl> cc_wrappers_to_delete = new List<ContentControl>();
            ThisAddIn.Instance.Application.ScreenUpdating = false;
            if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
            {
                Logger.Log("Disabled Screen Updating (VelvirenDraftDateStampWindow.xaml.cs > RemoveDraftTimeStamp)");
            }
            try
            {
                foreach (var headerFooter in this.GetExistingHeaders())
                {
                    foreach (Microsoft.Office.Interop.Word.ContentControl cc in headerFooter.Range.ContentControls)
                    {
                        if (cc.Tag == DRAFT_CONTROL_TAG)
                        {
                            cc_wrappers_to_delete.Add(cc);
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                Logger.LogException(e1);
            }
            finally
            {
                // Re-enable screen updating incase an error occurred.
                ThisAddIn.Instance.Application.ScreenUpdating = true;
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Enabled Screen Updating (VelvirenDraftDateStampWindow.xaml.cs > RemoveDraftTimeStamp)");
                }
            }
            // AD-35
            foreach (var cc in cc_wrappers_to_delete)
            {
                try
                {
                    // Delete(true) removes the control along with its contents. Each failure is
                    // ignored on its own, so the remaining controls are still deleted.
                    cc.Delete(true);
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// Formats the built-in last-saved time with the date culture from language resources. With
        /// time, the result is date, space, separator, space, time. A COMException while reading
        /// the property yields null and false; other exceptions propagate.
        /// </summary>
        private bool TryGetDocumentSaveDate(bool includeTime, out string formattedDateLastSaved)
        {
            DocumentProperties documentProperties = (DocumentProperties)Globals.ThisAddIn.Application.ActiveDocument.BuiltInDocumentProperties;
            try
            {
                DateTime lastSavedDate = (DateTime)((dynamic)documentProperties[WdBuiltInProperty.wdPropertyTimeLastSaved]).Value;
                if (includeTime)
                {
                    formattedDateLastSaved = lastSavedDate.ToString(this.dateFormat, CultureInfo.CreateSpecificCulture(MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID)))
                        + " " + this.dateTimeSeparator + " " + lastSavedDate.ToString(this.timeFormat, CultureInfo.CreateSpecificCulture(MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID)));
                }
                else
                {
                    formattedDateLastSaved = lastSavedDate.ToString(this.dateFormat, CultureInfo.CreateSpecificCulture(MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID)));
                }
                return true;
            }
            catch (COMException e)
            {
                formattedDateLastSaved = null;
            }
            return false;
        }

        /// <summary>
        /// Same layout as the saved-date text, but from the local clock at call time.
        /// </summary>
        private string GetCurrentDate(bool includeTime)
        {
            DateTime now = DateTime.Now;
            if (includeTime)
            {
                return now.ToString(this.dateFormat, CultureInfo.CreateSpecificCulture(MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID))) + " " + this.dateTimeSeparator + " " + now.ToString(this.timeFormat, CultureInfo.CreateSpecificCulture(MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID)));
            }
            return now.ToString(dateFormat, CultureInfo.CreateSpecificCulture(MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID)));
        }

        private string GetNewDraftControlName()
        {
            // A new GUID per header keeps each wrapper's title unique even when the encoded
            // settings are the same.
            return string.Format(DRAFT_CONTROL_NAME, Guid.NewGuid(), settings.Encode());
        }

        private int GetSelectedDateOption()
        {
            // The enum value is used directly as the 0/1/2 option checked by both fill paths.
            return (int)settings.Date;
        }

        /// <summary>
        /// Checks only tagged wrappers in own headers, not the legacy stamp. It returns at the
        /// first match, and finally still turns screen updating back on. After an exception the
        /// result is false.
        /// </summary>
        public bool DocumentContainsDraftTimeStamp()
        {
            ThisAddIn.Instance.Application.ScreenUpdating = false;
            if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
            {
                Logger.Log("Disabled Screen Updating (VelvirenDraftDateStampWindow.xaml.cs > DocumentContainsDraftTimeStamp)");
            }
            try
            {
                foreach (var headerFooter in this.GetExistingHeaders())
                {
                    foreach (ContentControl control in headerFooter.Range.ContentControls)
                    {
                        if (control.Tag == DRAFT_CONTROL_TAG)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            finally
            {
                // Re-enable screen updating incase an error occurred.
                ThisAddIn.Instance.Application.ScreenUpdating = true;
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Enabled Screen Updating (VelvirenDraftDateStampWindow.xaml.cs > DocumentContainsDraftTimeStamp)");
                }
            }
            return false;
        }

        /// <summary>
        /// Collects headers that exist and are not linked to the previous section. A linked header
        /// shows the previous section's content, so stamping it too would duplicate the stamp.
        /// Footers are not included.
        /// </summary>
        private List<HeaderFooter> GetExistingHeaders()
        {
            var result = new List<HeaderFooter>();
            foreach (Microsoft.Office.Interop.Word.Section section in this.nativeDocument.Sections)
            {
                // exclude continous sections for AIC-1939
                if (!Util.Utils.IsSectionContinous(section, nativeDocument))
                {
                    foreach (Microsoft.Office.Interop.Word.HeaderFooter headerFooter in section.Headers)
                    {
                        if (headerFooter.Exists && !headerFooter.LinkToPrevious)
                        {
                            result.Add(headerFooter);
                        }
                    }
                }
            }
            return result;
        }
    }
}
