/*
 * Runs a WPF dialog for configuring a draft/date stamp on the active Word document: its margin
 * position, draft number, which date to show and whether to include the time. The constructor
 * first fills the controls with defaults from settings. It then overrides them with any legacy
 * stamp, and after that with the first content control carrying the draft tag, so the content
 * control wins when both exist. OK builds a settings object from the controls and hands it to the
 * shared DraftDateStamp instance; Remove asks that instance to remove the stamp. Both close the
 * window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SoldeTo.Common;
using SoldeTo.Common.General;
using SoldeTo.Common.Language;
using WordOpenXML = DocumentFormat.OpenXml.Wordprocessing;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using SoldeTo.Util;
using System.Windows.Media.Animation;
using Microsoft.Office.Tools;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;
using System.Runtime.CompilerServices;
using SoldeTo.MultiLanguage;
using System.Globalization;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using System.Runtime.InteropServices;
using SoldeTo.Util;
using static SoldeTo.Common.General.DocumentUtils;
using System;
using Microsoft.Office.Interop.Word;
using System.Collections.Generic;
using System.Linq;
using ContentControl = Microsoft.Office.Interop.Word.ContentControl;

namespace SoldeTo.Windows
{
    /// <summary>
    /// Interaction logic for VelvirenDraftDateStampWindow.xaml
    /// </summary>
    public partial class VelvirenDraftDateStampWindow : VelvirenWindow
    {
        /// <summary>
        /// Does the document-side work for OK and Remove; the constructor also reads its
        /// legacyDraftDateStamp.
        /// </summary>
        private readonly DraftDateStamp stamp = new DraftDateStamp();
        private readonly LegacyDraftDateStamp legacyDraftDateStamp;
        private readonly Microsoft.Office.Interop.Word.Document nativeDocument;

        public static List<string> DateOptions { get; private set; }

        /// <summary>
        /// These three labels are translated once, when the type is first used, and make up the
        /// default date list.
        /// </summary>
        private static string NO_DATE_OPTION = LanguageManager.GetTranslation(490, "No date");
        private static string LAST_SAVED_DATE_OPTION = LanguageManager.GetTranslation(491, "Last Saved Date - Auto Update");
        private static string CURRENT_DATE_OPTION = LanguageManager.GetTranslation(492, "Current Date - No Update");
        /// <summary>
        /// Set after loaded values are applied, so that the next combo selection change leaves the
        /// include-time checkbox exactly as it was loaded.
        /// </summary>
        private bool doNotChangeTimeOnInitialCBChange = false;

        public VelvirenDraftDateStampWindow()
        {
            InitializeComponent();
            // Captured once here and used to search for the draft content control.
            nativeDocument = Globals.ThisAddIn.Application.ActiveDocument;
            // Must run before the legacy and content-control values are applied, otherwise the
            // defaults would overwrite them.
            this.InitUi();
            legacyDraftDateStamp = stamp.legacyDraftDateStamp;
            if (legacyDraftDateStamp.HasLegacyDraftDateStamp)
            {
                this.ApplyLegacyDraftDateStampToUI();
                doNotChangeTimeOnInitialCBChange = true;
            }
            // Only the first content control with the draft tag is read; any others are ignored.
            var draftControl = DocumentUtils.GetAllContentControls(nativeDocument, DraftDateStamp.DRAFT_CONTROL_TAG)
                                .FirstOrDefault();

            if (draftControl != null)
            {
                this.ApplyDraftDateSettings(draftControl);
                doNotChangeTimeOnInitialCBChange = true;
            }
            // Lets bindings in the XAML resolve against this window's properties, such as
            // DateOptions.
            this.DataContext = this;
        }

        private void ApplyDraftDateSettings(ContentControl cc)
        {
            if (cc != null)
            {
                if (cc.Title != null)
                {
                    var ccName = cc.Title;
                    // The title is expected to look like "name|settings". For "Draft|abc", index
                    // is 5 and the length is 9, so "abc" is decoded. A title with no "|", or
                    // ending in "|", is left unapplied.
                    var index = ccName.IndexOf("|");
                    if (index >= 0 && index < ccName.Length - 1)
                    {
                        var settings = ccName.Substring(index + 1);
                        var settingsMeta = new DraftDateStamp.DraftDateSettings();
                        settingsMeta.Decode(settings);
                        TbDraftNumber.Text = "" + settingsMeta.Number;
                        switch (settingsMeta.Position)
                        {
                            case DraftDateStampLocation.LeftMargin:
                                RbLeftMargin.IsChecked = true;
                                break;

                            case DraftDateStampLocation.RightMargin:
                                RbRightMargin.IsChecked = true;
                                break;

                            case DraftDateStampLocation.TopMargin:
                                RbTopMargin.IsChecked = true;
                                break;
                        }
                        // The date enum value is used directly as the combo index, so the list
                        // order must match the enum.
                        ComboDateOptions.SelectedIndex = (int)settingsMeta.Date;
                        CbIncludeTime.IsChecked = settingsMeta.IncludeTime;
                    }
                }
            }
        }

        private void ApplyLegacyDraftDateStampToUI()
        {
            TbDraftNumber.Text = "" + legacyDraftDateStamp.DraftNumber;
            switch (legacyDraftDateStamp.Location)
            {
                case DraftDateStampLocation.LeftMargin:
                    RbLeftMargin.IsChecked = true;
                    break;

                case DraftDateStampLocation.RightMargin:
                    RbRightMargin.IsChecked = true;
                    break;

                case DraftDateStampLocation.TopMargin:
                    RbTopMargin.IsChecked = true;
                    break;
            }
            ComboDateOptions.SelectedIndex = (int)legacyDraftDateStamp.DateType;
            CbIncludeTime.IsChecked = legacyDraftDateStamp.IncludeTime;
            // Enables Remove for a legacy stamp, regardless of the value UpdateRemoveButtonState
            // set earlier.
            BtnRemove.IsEnabled = true;
        }

        private DraftDateStamp.DraftDateSettings GetDraftDateSettingsFromUI()
        {
            var settings = new DraftDateStamp.DraftDateSettings();
            // The buttons are tested top, left, right. If none is checked, Position keeps its
            // default value.
            if (RbTopMargin.IsChecked.Value)
            {
                settings.Position = DraftDateStampLocation.TopMargin;
            }
            else if (RbLeftMargin.IsChecked.Value)
            {
                settings.Position = DraftDateStampLocation.LeftMargin;
            }
            else if (RbRightMargin.IsChecked.Value)
            {
                settings.Position = DraftDateStampLocation.RightMargin;
            }
            // The combo index is cast straight to the date enum, matching the cast used when
            // loading.
            settings.Date = (DraftDateStampDateType)GetSelectedDateOption();
            // Empty, non-numeric or out-of-range text falls back to 1. For example, "03" gives 3
            // and "x" gives 1.
            if (int.TryParse(TbDraftNumber.Text, out int nr))
            {
                settings.Number = nr;
            }
            else
            {
                settings.Number = 1;
            }
            settings.IncludeTime = CbIncludeTime.IsChecked.GetValueOrDefault();
            return settings;
        }

        #region Init methods

        private void InitUi()
        {
            UpdateRadioButtonState();
            UpdateDateOptions();
            UpdateRemoveButtonState();
        }

        private void UpdateRadioButtonState()
        {
            // The setting holds the integer value of a location. Top and left are matched
            // explicitly, while any other number, such as "7", selects the right margin. A missing
            // or non-numeric value selects the top margin.
            var position = SettingsManager.GetSetting("DraftDateDefaultLocation", "Tools", null, MsoLanguageID.msoLanguageIDNone);
            if (position == null)
            {
                CheckTopMarginRadioButton();
                return;
            }
            if (int.TryParse(position, out int position_value))
            {
                if (position_value == (int)DraftDateStampLocation.TopMargin)
                {
                    CheckTopMarginRadioButton();
                }
                else if (position_value == (int)DraftDateStampLocation.LeftMargin)
                {
                    CheckLeftMarginRadioButton();
                }
                else
                {
                    CheckRightMarginRadioButton();
                }
            }
            else
            {
                CheckTopMarginRadioButton();
            }
        }

        private void CheckTopMarginRadioButton()
        {
            RbTopMargin.IsChecked = true;
        }

        private void CheckLeftMarginRadioButton()
        {
            RbLeftMargin.IsChecked = true;
        }

        private void CheckRightMarginRadioButton()
        {
            RbRightMargin.IsChecked = true;
        }

        private void UpdateDateOptions()
        {
            var dateOptions = SettingsManager.GetSetting("DraftDateDisplay", "Tools", null, MsoLanguageID.msoLanguageIDNone);
            if (dateOptions == null)
            {
                // Index 0 must stay the "no date" entry, because the selection handler disables
                // the time for index 0.
                DateOptions = new List<string>() { NO_DATE_OPTION, LAST_SAVED_DATE_OPTION, CURRENT_DATE_OPTION };
            }
            else
            {
                // Comma-separated entries are split, any escaped commas are restored and each
                // entry is trimmed. The list is static, so every instance of this window shares
                // it.
                DateOptions = SettingsManager.UnescapeCommaCharacter(dateOptions.Split(',')).Select(it => it.Trim()).ToList();
            }
        }

        private void UpdateRemoveButtonState()
        {
            // The remove button is enabled only when the document already has a stamp.
            this.BtnRemove.IsEnabled = stamp.DocumentContainsDraftTimeStamp();
        }

        #endregion

        #region Events

        private void OnRemoveButtonClick(object sender, RoutedEventArgs e)
        {
            stamp.OnRemoveButtonClick();
            Close();
        }

        private void OnOkButtonClick(object sender, RoutedEventArgs e)
        {
            // The time flag sent here also requires the checkbox to be enabled, whereas the
            // settings object takes IncludeTime from the checked state alone.
            stamp.OnOkButtonClick(GetDraftDateSettingsFromUI(), TbDraftNumber.Text, CbIncludeTime.IsEnabled && CbIncludeTime.IsChecked.Value, this.Title);
            Close();
        }

        #endregion

        private int GetSelectedDateOption()
        {
            return ComboDateOptions.SelectedIndex;
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnComboDateOptionsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.doNotChangeTimeOnInitialCBChange)
            {
                this.doNotChangeTimeOnInitialCBChange = false;
            }
            else
            {
                // Choosing the first option unchecks and disables the time checkbox. Any other
                // option checks and enables it.
                if (GetSelectedDateOption() == 0)
                {
                    CbIncludeTime.IsChecked = CbIncludeTime.IsEnabled = false;
                }
                else
                {
                    CbIncludeTime.IsChecked = CbIncludeTime.IsEnabled = true;
                }
            }
        }

        private void NumericTextBoxValidator(object sender, TextCompositionEventArgs e)
        {
            // Marks the input as handled when the typed text contains any non-digit, so that text
            // is not inserted. For example, "5" goes through, while "a" or "-" is blocked.
            var regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
