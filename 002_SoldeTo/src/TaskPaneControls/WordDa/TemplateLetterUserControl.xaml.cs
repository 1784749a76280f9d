/*
 * Collects the parts of a letter (authors, assistant, date, recipients, CC and BCC, salutation,
 * file numbers, delivery, handling, office location, closing, enclosures and diary date) in a task
 * pane and writes them into the active Word document. The constructor fills the combo boxes from
 * settings and web API lookups, and then LoadAnswers lays saved or data-source answers over those
 * controls. The recipient, CC and BCC text boxes are kept in step with lists of contacts picked in
 * the contact import dialog, and the salutation choices are rebuilt from the first recipient
 * whenever the recipient text changes. On OK, GetPaneDTO copies the controls into a PaneDTO, which
 * then drives diary date creation, an optional letterhead change, template insertion, and the
 * saving of answers and checkbox states. The enclosure count and the enclosure combo box update
 * each other, and flags stop each update from bouncing back.
 */
#nullable disable
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Common.Language;
using SoldeTo.Common.Models;
using SoldeTo.Common.Models.ViewModels;
using SoldeTo.DataSource;
using SoldeTo.DiaryDate;
using SoldeTo.Letterhead;
using SoldeTo.MultiLanguage;
using SoldeTo.Properties;
using SoldeTo.TaskPaneControls.WordDa.AnswersLoadSave;
using SoldeTo.Util;
using SoldeTo.VSTOAuthor;
using SoldeTo.Windows;
using SoldeTo.Windows.WordDa;
using Microsoft.Office.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataFormats = System.Windows.DataFormats;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;

namespace SoldeTo.TaskPaneControls.WordDa
{
    /// <summary>
    /// Interaction logic for TemplateLetterUserControl.xaml
    /// </summary>
    public partial class TemplateLetterUserControl : UserControl, IRefreshData
    {
        public Microsoft.Office.Interop.Word.Range Selection { get; set; }
        /// <summary>
        /// Author rows bound to the pane. The constructor seeds one entry, which is a blank
        /// AuthorDTO when there is no current author. MainContRem_Click adds a blank entry back
        /// when the last one is removed, so the list is not left empty by this class.
        /// </summary>
        public ObservableCollection<AuthorDTO> Authors { get; set; }
        /// <summary>
        /// Filled from the current assistant id at construction, from saved answers in LoadAnswers,
        /// or from the author picker. GetPaneDTO uses only its Id and fetches the full record
        /// again.
        /// </summary>
        private AuthorDTO Assistant
        {
            get;
            set;
        }
        /// <summary>
        /// Contacts whose blocks were placed in textBoxRecipients. CreateRecipientText appends to
        /// it, and TextBoxRecipients_TextChanged drops entries whose text is gone, unless
        /// suppressRemoveAddedRecipient is set.
        /// </summary>
        private List<SelectedContact> AddedRecipients { get; set; }
        /// <summary>
        /// CC counterpart of AddedRecipients. It grows in buttonFindCC_Click and is pruned against
        /// textBoxCC in textBoxCC_TextChanged.
        /// </summary>
        private List<SelectedContact> AddedCCRecipients { get; set; }
        /// <summary>
        /// BCC counterpart, grown in buttonFindBCC_Click and pruned in textBoxBCC_TextChanged.
        /// </summary>
        private List<SelectedContact> AddedBCCRecipients { get; set; }
        /// <summary>
        /// Fallback list for GetSalutations, used when the Salutations setting is null or empty.
        /// </summary>
        private List<string> DefaultSalutations { get; set; }
        /// <summary>
        /// Fallback list for GetSalutationsToExclude. These salutations are offered on their own
        /// and are never joined to a recipient name.
        /// </summary>
        private List<string> DefaultExcludedSalutations { get; set; }
        /// <summary>
        /// Base salutation list. It is restored into comboBoxSalutation whenever the recipient text
        /// yields no first row.
        /// </summary>
        private List<string> Salutations { get; set; }
        /// <summary>
        /// Raw closing strings. When they come from settings, the combo box shows a copy with "###"
        /// replaced by a bullet, while SelectedValue keeps the raw text.
        /// </summary>
        public List<string> ClosingStatements { get; private set; }

        /// <summary>
        /// Key used with CheckboxStatePreserver to keep the include-firm-name checkbox state
        /// between panes.
        /// </summary>
        private const string INCLUDE_FIRM_NAME_CLOSING_KEY = "IncludeFirmNameInClosing";
        /// <summary>
        /// Computed once in the constructor from the active document. This class does not update it
        /// afterwards.
        /// </summary>
        public bool HasAuthorRepeatBlock { get; set; } = false;
        /// <summary>
        /// Key used with CheckboxStatePreserver for the "Per" checkbox in the closing.
        /// </summary>
        private const string INCLUDE_PER_IN_CLOSING_KEY = "IncludePerInClosing";
        /// <summary>
        /// Registry key. LoadAnswers reads it into PaneDTO.IncludeAssistantBlock, and
        /// buttonOK_Click writes it back as 1 or 0.
        /// </summary>
        private const string INCLUDE_ASSISTANT_BLOCK_KEY = "IncludeAssistantBlock";

        /// <summary>
        /// Location that was last applied to the document. buttonOK_Click changes the letterhead
        /// only when the selection differs from this value. It stays null until LoadAnswers
        /// restores a saved id or OK is pressed once.
        /// </summary>
        private int? previousOfficeLocationId = null;
        /// <summary>
        /// Set while buttonFindRecipients_Click rewrites textBoxRecipients, so that the TextChanged
        /// handler does not prune AddedRecipients against text that is only partly updated.
        /// </summary>
        private bool suppressRemoveAddedRecipient = false;
        /// <summary>
        /// Index into ClosingStatements that is selected at start. -1 leaves the closing combo box
        /// with no selection.
        /// </summary>
        public int DefaultClosingIndex { get; private set; }
        /// <summary>
        /// Pairs of a control and the validation pattern configured for it.
        /// Control_LostKeyboardFocus looks up the sender here.
        /// </summary>
        public List<KeyValuePair<Control, string>> FieldFunctionList { get; private set; }
        /// <summary>
        /// Whether the enclosure count last seen was above one. ChangeEnclosuresIfNeeded compares
        /// it with the new count to detect a change across the singular/plural boundary.
        /// </summary>
        private bool enclosureIsPlural = false;
        /// <summary>
        /// Enclosure lists from Utils.GetEnclosureList. When it is null, comboBoxEnclosures gets no
        /// items source and ChangeEnclosuresIfNeeded does nothing.
        /// </summary>
        private EnclosureSettings enclosures = null;
        /// <summary>
        /// Raised while comboBoxEnclosures_SelectionChanged writes the count, so that the count
        /// change it causes does not in turn replace the enclosure selection.
        /// </summary>
        private bool doNotChangeSelectedEnclosure = false;
        /// <summary>
        /// True from a left mouse-down on the count control until mouse-up. ValueChanged reacts
        /// only in that window, and typed edits are handled on lost focus instead.
        /// </summary>
        private bool enclosureIsClicking = false;

        /// <summary>
        /// Setting text. Email lines are added to recipient, CC and BCC text only when it contains
        /// "E" (the DeliveryText setter checks for "e" in a case-insensitive way).
        /// </summary>
        private string includeContactInformationRecipientBlock = null;
        /// <summary>
        /// Label placed before recipient emails, with a default of "Email:". Its spaces are turned
        /// into non-breaking spaces when it is inserted.
        /// </summary>
        private string recipientBlocksEmailLabel = null;

        /// <summary>
        /// The answers file most recently loaded. RetainAnswers_Click copies it into the static
        /// DataFillAnswers.RetainedAnswers.
        /// </summary>
        private DataFillAnswers LoadedAnswers { get; set; }
        /// <summary>
        /// Forwards to the inner data-fill control, and gives 0 when the content is not that
        /// control.
        /// </summary>
        public int ControlsFound => (MainContentControl.Content as DataFillInnerUserControl)?.ControlsFound ?? 0;
        /// <summary>
        /// Forwards to the inner control's view model, and gives false when either is missing.
        /// </summary>
        public bool ShowingQuestions => ((MainContentControl.Content as DataFillInnerUserControl)?.DataContext as DataFillViewModel)?.ShowingQuestions ?? false;

        private const string INCLUDE_JOBTITLE_CLOSING_KEY = "IncludeJobTitleInClosing";
        public bool AnyFieldFound { get; set; }
        public bool OfficeLocationFound { get; set; }
        /// <summary>
        /// Panel whose children OrderFields rearranges and which holds the validated controls.
        /// </summary>
        public Panel ParentControl => FieldContainer;
        /// <summary>
        /// Obtained once in the constructor and passed to DiaryDateOutlookManager.CreateDiaryDate
        /// on every OK.
        /// </summary>
        private IDiaryDateTaskAppointmentCreator diaryDateCreator = null;
        /// <summary>
        /// Captured on the UI thread in the constructor, so that the delayed task in
        /// dragButton_PreviewMouseMove can marshal its drag start back to that thread.
        /// </summary>
        private System.Windows.Threading.Dispatcher dispatcher = null;
        /// <summary>
        /// Office location that was selected when the pane was marked as just created, or the one
        /// restored from saved answers. GetPaneDTO reports it as OriginalOfficeLocationId only
        /// while it is still the selected location.
        /// </summary>
        private int? originalLocationDropdownSelection = null;

        private bool justCreated = false;
        /// <summary>
        /// Setting this to true takes a snapshot of the current office location as the original
        /// selection. Setting it to false keeps the earlier snapshot.
        /// </summary>
        public bool JustCreated
        {
            get { return justCreated; }
            set
            {
                justCreated = value;
                if (value)
                {
                    originalLocationDropdownSelection = comboBoxOfficeLocation.SelectedValue as int?;
                }
            }
        }
        /// <summary>
        /// Text placed after the closing phrase, read from the glossary settings. It becomes ","
        /// when the setting is absent.
        /// </summary>
        private string closingEndChar;
        /// <summary>
        /// Data-source values cached by the default path of LoadAnswers. The "Load DS" path later
        /// reuses their custom fields.
        /// </summary>
        private DataSourceValues dataSourceValues;
        /// <summary>
        /// Set to true in the constructor and cleared after the first OK, so that
        /// CustomTaskPaneUtil.TryRestoreSelection runs at most once for a freshly created pane.
        /// </summary>
        private bool firstTimePressedOK;

        /// <summary>
        /// The order of the setup matters. The closing list is filled before the default closing
        /// index, which indexes into it. The combo boxes get their items before LoadAnswers selects
        /// values in them. The preserved checkbox states are applied after
        /// UpdateIncludeFirmNameInClosing, so they replace its value.
        /// </summary>
        public TemplateLetterUserControl()
        {
            InitializeComponent();
            // Routes pastes into the recipient box through OnRecipientsPaste, which turns rich
            // text into blank-line-separated recipient blocks.
            System.Windows.DataObject.AddPastingHandler(textBoxRecipients, new DataObjectPastingEventHandler(OnRecipientsPaste));
            // The inner data-fill control must exist before LoadAnswers and the retained-answers
            // step below, because both reach it through MainContentControl.Content.
            MainContentControl.Content = new DataFillInnerUserControl(false, true, false, false, false, this);

            HasAuthorRepeatBlock = Utils.DocumentHasAuthorRepeatBlock(ThisAddIn.Instance.Application.ActiveDocument);

            // ClosingStatements must be filled before UpdateDefaultClosingIndex, which calls
            // IndexOf and reads Count on it.
            UpdateClosingStatements();
            UpdateDefaultClosingIndex();
            UpdateClosingEndChar();
            InitFieldValidation();
            UpdateIncludeFirmNameInClosing();
            // The diary-date options depend on settings only, so they are built once here.
            PopulateDiaryDateComboBox();
            Utils.UpdateCurrentCultureShortDateFormat();
            // Today is the default. LoadAnswers further down overwrites it with the saved date
            // when answers are found.
            dateTimePickerDate.SelectedDate = DateTime.Today;
            dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            Authors = new System.Collections.ObjectModel.ObservableCollection<AuthorDTO>();
            var currentAuthor = ManageUsers.CurrentAuthor;
            Authors.Add(currentAuthor?.ToAuthorDTO() ?? new AuthorDTO());

            // Only a positive id counts as an assistant. If the web API returns no author for it,
            // the assistant stays unset.
            var assistantId = AdminPanelWebApi.GetCurrentAsistantId();
            if (assistantId > 0)
            {
                var author = AdminPanelWebApi.GetAuthor(assistantId);
                if (author != null)
                {
                    Assistant = author.ToAuthorDTO();
                    textBoxAssistant.Text = Assistant?.FirstName + " " + Assistant?.LastName;
                }
            }
            // Location default: the author setting's own LocationId comes first. Otherwise the
            // office of the company from the author settings or from the template is used. For
            // example, with no LocationId, no author company and template company 7, the office id
            // of company 7 is selected.
            comboBoxOfficeLocation.ItemsSource = Utils.GetLocationsForCombobox();
            int defaultLocationId = -1;
            var defaultAssistant = ManageUsers.CurrentAuthorSettings;
            if (defaultAssistant.LocationId != null)
            {
                defaultLocationId = defaultAssistant.LocationId.Value;
            }
            else
            {
                // A company id of 0 is treated the same as no company.
                int? companyId = defaultAssistant.CompanyId ?? DocumentPropertyUtil.GetTemplateCompanyID();
                if (companyId != null && companyId != 0)
                {
                    defaultLocationId = BaseUtils.GetCompanyOfficeId(AdminPanelWebApi.GetCompanyDetails(companyId.Value));
                }
            }
            // A value of -1 means no default could be found, and the combo box is left with no
            // selection.
            if (defaultLocationId >= 0)
            {
                comboBoxOfficeLocation.SelectedValue = defaultLocationId;
            }

            enclosures = Utils.GetEnclosureList();

            if (enclosures != null)
            {
                // AllWithNone puts the "none" entry at index 0. GetPaneDTO turns index 0 into a
                // null Enclosures value.
                comboBoxEnclosures.ItemsSource = enclosures.AllWithNone;
                comboBoxEnclosures.SelectedIndex = 0;
            }
            AddedRecipients = new List<SelectedContact>();
            AddedCCRecipients = new List<SelectedContact>();
            AddedBCCRecipients = new List<SelectedContact>();
            // These two settings are read once per pane in the active document's language and
            // reused by every recipient, CC and BCC email insertion.
            includeContactInformationRecipientBlock = SettingsManager.GetSetting("IncludeContactInformationRecipientBlocks", "Letters", string.Empty, MLanguageUtil.ActiveDocumentLanguage);
            recipientBlocksEmailLabel = SettingsManager.GetSetting("RecipientBlocksEmailLabel", "Letters", "Email:", MLanguageUtil.ActiveDocumentLanguage);

            DefaultSalutations = new List<string>()
            {
                "Counsel", "Mr.", "Ms.", "Mrs.", "Mr/Ms.", "Mr/Mrs.", "Mx.", "Madame", "Mesdames", "Sir", "Sirs", "Sir/Madame", "Sirs/Mesdames"
            };
            DefaultExcludedSalutations = new List<string>()
            {
                "Counsel", "Sir", "Madame", "Sir/Madame", "Sirs/Mesdames", "Sirs", "Mesdames"
            };

            // Depends on DefaultSalutations having been set just above, because GetSalutations
            // falls back to it.
            Salutations = GetSalutations();
            comboBoxSalutation.ItemsSource = Salutations;
            diaryDateCreator = DiaryDateOutlookManager.GetDiaryDateTaskAppointmentCreator();
            DataContext = this;

            SettingsManager.PopulateComboboxWithHandlingOptions(comboBoxHandling);
            SettingsManager.PopulateComboboxWithDeliveryOptions(comboBoxDelivery);
            UpdateDiaryDateVisibility();
            // A null default is passed so the checkbox can be left in its indeterminate state when
            // LoadValue has nothing better to return.
            checkBoxIncludePer.IsChecked = CheckboxStatePreserver.LoadValue("LetterIncludePer", INCLUDE_PER_IN_CLOSING_KEY, (bool?)null);
            // Assigned after UpdateIncludeFirmNameInClosing, so whatever LoadValue returns
            // replaces the glossary-based value set earlier.
            checkBoxIncludeFirmName.IsChecked = CheckboxStatePreserver.LoadValue("LetterIncludeFirmName", INCLUDE_FIRM_NAME_CLOSING_KEY, (bool?)null);
            checkBoxIncludeAuthorFax.IsChecked = CheckboxStatePreserver.LoadValue("IncludeAuthorFax", "IncludeAuthorFax", true);

            // Fields are reordered before the answers load, so loading works on the final layout.
            OrderFields();
            LoadAnswers();
            // Answers retained from an earlier pane are applied over the freshly loaded ones. The
            // Drop button is shown so the user can discard them.
            if (DataFillAnswers.RetainedAnswers != null)
            {
                DropRetainedAnswers.Visibility = Visibility.Visible;
                (MainContentControl.Content as DataFillInnerUserControl)?.ApplyValues(DataFillAnswers.RetainedAnswers);
            }
            DataContext = this;

            // Read after LoadAnswers has written the enclosure number, so the plural flag matches
            // the restored count.
            enclosureIsPlural = numericUpDownNumber.Value.HasValue && numericUpDownNumber.Value.Value > 1;
            // Every resize goes to CustomTaskPaneUtil, which decides whether to persist the pane
            // width.
            SizeChanged += TemplateLetterUserControl_SizeChanged;
            firstTimePressedOK = true;
        }
        private void TemplateLetterUserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CustomTaskPaneUtil.SaveTaskpaneWidthIfNeeded(e);
        }
        /// <summary>
        /// Reads the TaskPaneFieldOrder setting in the document language, which may be null, and
        /// lets TaskpaneFieldOrderer rearrange the children of FieldContainer.
        /// </summary>
        public void OrderFields()
        {
            string fieldOrderSettings = SettingsManager.GetSetting("TaskPaneFieldOrder", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);

            var taskpaneOrderer = new TaskpaneFieldOrderer();
            taskpaneOrderer.OrderFields(fieldOrderSettings, FieldContainer);
        }

        /// <summary>
        /// Parses FieldsRequiringValidation in the form "Field, pattern; Field, pattern". Entries
        /// without a comma, or whose field name TranslateFieldToControl does not know, are skipped.
        /// Only the text between the first and second comma is kept as the pattern. A null setting
        /// leaves FieldFunctionList empty.
        /// </summary>
        private void InitFieldValidation()
        {
            string fieldOrderSettings = SettingsManager.GetSetting("FieldsRequiringValidation", "Letters");
            List<KeyValuePair<Control, string>> list = new List<KeyValuePair<Control, string>>();
            if (fieldOrderSettings != null)
            {
                var pairs = fieldOrderSettings.Split(';').Select(x => x.Trim()).ToList();

                foreach (var pair in pairs)
                {
                    var firstAndSecond = pair.Split(',').Select(x => x.Trim()).ToList();
                    if (firstAndSecond.Count > 1)
                    {
                        var control = TranslateFieldToControl(firstAndSecond[0]);
                        if (control != null)
                        {
                            list.Add(new KeyValuePair<Control, string>(control, firstAndSecond[1]));
                            // Each recognised entry subscribes the handler once. If a field is
                            // listed twice, the handler fires twice, but both calls look up the
                            // first matching pattern.
                            control.LostKeyboardFocus += Control_LostKeyboardFocus;
                        }
                    }
                }
            }
            FieldFunctionList = list;
        }

        private void Control_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // When no pair matches, FirstOrDefault returns a default KeyValuePair whose Value is
            // null, and the check is skipped.
            string pattern = FieldFunctionList.Where(x => x.Key == sender as Control).FirstOrDefault().Value;
            if (pattern != null)
            {
                string text = null;
                // Only TextBox and ComboBox text is read. For other control types the text stays
                // null and no validation takes place.
                if (sender is TextBox)
                {
                    text = (sender as TextBox).Text;
                }
                else if (sender is ComboBox)
                {
                    text = (sender as ComboBox).Text;
                }
                // Empty text always passes, so a required format is checked only once something
                // has been entered.
                if (!string.IsNullOrEmpty(text) && !Utils.ValidateField(pattern, text))
                {
                    // The modal error is shown before the field is cleared, and the user then has
                    // to type the value again.
                    var errorWindow = new VelvirenInformationWindow(LanguageManager.GetTranslation(912, "Input is invalid, please re-enter."), LanguageManager.GetTranslation(913, "Invalid Input"), Common.WordDefaultIconType.Error);
                    errorWindow.ShowDialog();
                    if (sender is TextBox)
                    {
                        (sender as TextBox).Text = string.Empty;
                    }
                    else if (sender is ComboBox)
                    {
                        (sender as ComboBox).SelectedIndex = -1;
                        (sender as ComboBox).Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the display names used in the FieldsRequiringValidation setting to controls. Any
        /// other name returns null.
        /// </summary>
        private Control TranslateFieldToControl(string fieldName)
        {
            switch (fieldName)
            {
                case "Recipient(s)":
                    return this.textBoxRecipients;
                case "Salutation":
                    return this.comboBoxSalutation;
                case "CC":
                    return this.textBoxCC;
                case "BCC":
                    return this.textBoxBCC;
                case "Our File Number":
                    return this.textBoxFileNumber;
                case "Their File Number":
                    return this.textBoxClientFileNumber;
                case "Delivery":
                    return this.comboBoxDelivery;
                case "Handling":
                    return this.comboBoxHandling;
                case "Attention":
                    return this.textBoxAttention;
                case "Office Location":
                    return this.comboBoxOfficeLocation;
                case "Re Line":
                    return this.textBoxReLine;
                case "Closing":
                    return this.comboBoxClosing;
                case "Enclosure(s)":
                    return this.comboBoxEnclosures;
                case "EnclosureNo":
                    return this.numericUpDownNumber;
            }
            return null;
        }

        /// <summary>
        /// Builds the diary-date choices as nullable option and label pairs. There are always two
        /// base entries. The Outlook task setting (on by default) adds two, the appointment setting
        /// (off by default) adds two, and when both are on two combined options are added, giving 8
        /// entries in total.
        /// </summary>
        private void PopulateDiaryDateComboBox()
        {
            List<KeyValuePair<DiaryDateOptions?, string>> data = new List<KeyValuePair<DiaryDateOptions?, string>>()
            {
                new KeyValuePair<DiaryDateOptions?, string>(null, LanguageManager.GetTranslation(812, "No Diary Date")),
                new KeyValuePair<DiaryDateOptions?, string>(DiaryDateOptions.OnlyInsertInDoc, LanguageManager.GetTranslation(813, "Insert in letter only"))
            };
            int settingsCount = 0;

            if (SettingsManager.GetSettingAsBool("DiaryDateOutlookTaskEnabled", "Letters", true))
            {
                settingsCount++;
                data.Add(new KeyValuePair<DiaryDateOptions?, string>(DiaryDateOptions.OnlyCreateOutlookTask, LanguageManager.GetTranslation(814, "Create Outlook Task only")));
                data.Add(new KeyValuePair<DiaryDateOptions?, string>(DiaryDateOptions.CreateOutlookTaskAndInsertInDoc, LanguageManager.GetTranslation(815, "Insert in letter and create Outlook Task")));
            }

            if (SettingsManager.GetSettingAsBool("DiaryDateOutlookAppointmentEnabled", "Letters", false))
            {
                settingsCount++;
                data.Add(new KeyValuePair<DiaryDateOptions?, string>(DiaryDateOptions.OnlyCreateOutlookAppointment, LanguageManager.GetTranslation(1061, "Create Outlook Appointment only")));
                data.Add(new KeyValuePair<DiaryDateOptions?, string>(DiaryDateOptions.CreateOutlookAppointmentAndInsertInDoc, LanguageManager.GetTranslation(1062, "Insert in letter and create Outlook Appointment")));
            }

            if (settingsCount == 2)
            {
                data.Add(new KeyValuePair<DiaryDateOptions?, string>(DiaryDateOptions.CreateOutlookAppointmentAndOutlookTask, LanguageManager.GetTranslation(1064, "Create Outlook Task and Appointment")));
                data.Add(new KeyValuePair<DiaryDateOptions?, string>(DiaryDateOptions.CreateOutlookTaskAndOutlookAppointmentAndInsertInDoc, LanguageManager.GetTranslation(1063, "Insert in letter and create Outlook Task and Appointment")));
            }

            DiaryDateCB.ItemsSource = data;
            DiaryDateCB.DisplayMemberPath = "Value";
            DiaryDateCB.SelectedValuePath = "Key";
            // Index 0 is the null-keyed "No Diary Date" entry. GetPaneDTO then yields no
            // DiaryDate.
            DiaryDateCB.SelectedIndex = 0; // No diary date
        }

        /// <summary>
        /// This only ever makes the panel visible. When the setting is off, the panel keeps
        /// whatever visibility the markup gives it.
        /// </summary>
        private void UpdateDiaryDateVisibility()
        {
            if (SettingsManager.GetSettingAsBool("DiaryDateEnabled", "Letters", false))
            {
                diaryDateStackPanel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Closings come from the glossary setting in the document language. '|' is the separator
        /// whenever it occurs at all, and otherwise commas are used. For example, "Yours truly|Best
        /// regards, all" gives two entries, and the comma stays inside the second one.
        /// </summary>
        private void UpdateClosingStatements()
        {
            var closings = SettingsManager.GetSetting("Closings", "Glossary", null, MLanguageUtil.ActiveDocumentLanguage);
            if (closings == null)
            {
                ClosingStatements = new List<string>
                {
                    "Yours truly",
                    "Yours very truly",
                    "Sincerely",
                    "Regards",
                    "Best regards",
                    "Kindest regards"
                };
                // The built-in list is bound as plain strings, so SelectedValue is the string
                // itself and no display mapping is needed.
                comboBoxClosing.ItemsSource = ClosingStatements;

            }
            else
            {
                char split;
                if (closings.Contains('|'))
                {
                    split = '|';
                }
                else
                {
                    split = ',';
                }
                ClosingStatements = SettingsManager.UnescapeCommaCharacter(closings.Split(split)).Select(it => it.Trim()).ToList();
                // Each item keeps its raw text as Key for SelectedValue and shows a copy with
                // "###" replaced by a bullet as Value.
                var closingPairs = ClosingStatements.Select(x => new KeyValuePair<string, string>(x, x.Replace("###", "⚫"))).ToList();
                comboBoxClosing.ItemsSource = closingPairs;
                comboBoxClosing.DisplayMemberPath = "Value";
                comboBoxClosing.SelectedValuePath = "Key";
            }
        }

        /// <summary>
        /// The author's DefaultClosing must match an entry exactly. Failing that, the
        /// ClosingsDefaultIdx setting is used. Any index past the end resets to -1. For example,
        /// with six closings and a setting of 9, no closing is selected.
        /// </summary>
        private void UpdateDefaultClosingIndex()
        {
            AuthorWithPathsDTO currentAuthor = ManageUsers.CurrentAuthor;
            if (!string.IsNullOrEmpty(currentAuthor?.DefaultClosing))
            {
                DefaultClosingIndex = ClosingStatements.IndexOf(currentAuthor.DefaultClosing);
            }
            else
            {
                DefaultClosingIndex = -1;
            }

            if (DefaultClosingIndex < 0)
            {
                DefaultClosingIndex = SettingsManager.GetSettingAsInt("ClosingsDefaultIdx", "Glossary", -1, MLanguageUtil.ActiveDocumentLanguage);
            }

            if (DefaultClosingIndex > ClosingStatements.Count - 1)
            {
                DefaultClosingIndex = -1;
            }
            comboBoxClosing.SelectedIndex = DefaultClosingIndex;
        }

        /// <summary>
        /// Read in the active document's language. An empty string is kept as it is, and only a
        /// missing setting falls back to a comma.
        /// </summary>
        private void UpdateClosingEndChar()
        {
            closingEndChar = SettingsManager.GetSetting("ClosingEndChar", "Glossary", null, MLanguageUtil.ActiveDocumentLanguage);
            if (closingEndChar == null)
            {
                closingEndChar = ",";
            }
        }

        /// <summary>
        /// Sets the glossary default for the firm-name checkbox. The constructor later replaces it
        /// with the preserved checkbox state.
        /// </summary>
        private void UpdateIncludeFirmNameInClosing()
        {
            var includeFirmNameInClosing = SettingsManager.GetSettingAsBool("ClosingIncludeFirmName", "Glossary", true);
            checkBoxIncludeFirmName.IsChecked = includeFirmNameInClosing;
        }

        /// <summary>
        /// There are three sources of answers. A given paneDTO, as merged from an answers file, is
        /// used as it is. fromDS reloads the data-source pane and applies cached custom fields. The
        /// default path fetches data-source values, builds a new pane and loads saved answers. In
        /// every case the registry flags are then added and TaskPaneUtil.LoadAnswers runs once more
        /// before the controls are filled.
        /// </summary>
        public void LoadAnswers(PaneDTO paneDTO = null, bool fromDS = false)
        {
            if (paneDTO == null)
            {
                if (fromDS)
                {
                    // This uses dataSourceValues as captured by an earlier default-path call, and
                    // passes null custom fields when there was none.
                    paneDTO = TaskPaneUtil.GetDataSourceAnsweresDTO(TaskPaneUtil.LoadAnswers(null)).PaneDTO;
                    (MainContentControl.Content as DataFillInnerUserControl)?.ApplyDataSourceValues(dataSourceValues?.CustomFields);
                }
                else
                {
                    dataSourceValues = TaskPaneUtil.GetDataSourceAnsweresDTO();
                    paneDTO = TaskPaneUtil.GetNewPaneDTO(dataSourceValues);
                    paneDTO = TaskPaneUtil.LoadAnswers(paneDTO);
                    // When both a data-source pane and saved answers exist, the data-source values
                    // are not applied automatically. The LoadDS button is shown instead, so the
                    // user can choose them.
                    if (dataSourceValues?.PaneDTO != null && TaskPaneUtil.AnswersFound)
                    {
                        LoadDS.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        (MainContentControl.Content as DataFillInnerUserControl)?.ApplyDataSourceValues(dataSourceValues?.CustomFields);
                    }
                }
            }
            // For the assistant block, any stored value other than 0 counts as included, while the
            // job-title flag needs exactly 1.
            paneDTO.IncludeAssistantBlock = RegistryManager.GetIntRegistryValue(INCLUDE_ASSISTANT_BLOCK_KEY) != 0;
            paneDTO.IsIncludeJobTitleChecked = RegistryManager.GetIntRegistryValue(INCLUDE_JOBTITLE_CLOSING_KEY) == 1;
            // Runs after the registry flags are set on paneDTO, so these values reach this final
            // load together with the rest of the pane.
            paneDTO = TaskPaneUtil.LoadAnswers(paneDTO);

            if (paneDTO != null)
            {
                // A non-empty Authors list replaces the rows. Otherwise a single Author replaces
                // them. With neither, the current rows stay.
                if (paneDTO.Authors?.Count > 0)
                {
                    Authors.Clear();
                    foreach (var author in paneDTO.Authors.Select(x => x.ToAuthorDTO()))
                    {
                        Authors.Add(author);
                    }
                }
                else
                {
                    var author = paneDTO.Author?.ToAuthorDTO();
                    if (author != null)
                    {
                        Authors.Clear();
                        Authors.Add(author);
                    }
                }
                // The assistant and its text are replaced only when the saved pane has one. A
                // blank name leaves the earlier text in the box.
                var paneDTOAssistant = paneDTO.Assistant?.ToAuthorDTO();
                if (paneDTOAssistant != null)
                {
                    Assistant = paneDTOAssistant;
                    string assistantName = (paneDTOAssistant?.FirstName + " " + paneDTOAssistant?.LastName);
                    if (!string.IsNullOrWhiteSpace(assistantName))
                    {
                        textBoxAssistant.Text = assistantName;
                    }
                }


                dateTimePickerDate.SelectedDate = paneDTO.Date;

                // When only contact objects were saved, the blocks are rebuilt from them.
                // CreateRecipientText also appends those contacts to the current AddedRecipients,
                // and that list is then replaced by the saved list a few lines below.
                if (paneDTO.Recipients is null && paneDTO.AddedRecipients is not null)
                {
                    List<string> recipients = new List<string>();
                    CreateRecipientText(paneDTO.AddedRecipients, recipients);
                    // Blocks are separated by a blank line, which is the same separator that
                    // buttonFindRecipients_Click and OnRecipientsPaste use.
                    textBoxRecipients.Text = string.Join("\r\n\r\n", recipients);
                }
                else
                {
                    textBoxRecipients.Text = paneDTO.Recipients;
                }
                // The saved contact lists replace the in-memory ones, so later pruning and
                // delivery-type changes work on the saved contacts.
                AddedRecipients = paneDTO.AddedRecipients;
                AddedCCRecipients = paneDTO.AddedCCRecipients;
                AddedBCCRecipients = paneDTO.AddedBCCRecipients;
                textBoxCC.Text = paneDTO.CC;
                textBoxBCC.Text = paneDTO.BCC;
                textBoxFileNumber.Text = paneDTO.FileNumber;
                textBoxClientFileNumber.Text = paneDTO.ClientFileNumber;
                textBoxAttention.Text = paneDTO.Attention;
                textBoxReLine.Text = paneDTO.ReLine;
                // The count is written as text, which leaves the control to parse it into its
                // value.
                numericUpDownNumber.Text = paneDTO.Number.ToString();
                // The saved diary date is restored only when its picker is visible.
                if (dateTimePickerDiaryDate.Visibility == Visibility.Visible)
                {
                    dateTimePickerDiaryDate.SelectedDate = paneDTO.DiaryDate;
                }
                checkBoxIncludeJobTitle.IsChecked = paneDTO.IsIncludeJobTitleChecked;
                // The saved location text is selected first, and a saved id, when present,
                // overrides it and becomes the baseline for detecting letterhead changes on OK.
                Utils.SetComboBoxValue(comboBoxOfficeLocation, paneDTO.OfficeLocation);
                if (paneDTO.OfficeLocationId != null)
                {
                    this.comboBoxOfficeLocation.SelectedValue = paneDTO.OfficeLocationId.Value;
                    previousOfficeLocationId = paneDTO.OfficeLocationId;
                }
                // Copied as saved, including -1, which GetPaneDTO writes when the location had
                // changed.
                originalLocationDropdownSelection = paneDTO.OriginalOfficeLocationId;
                Utils.SetComboBoxValue(comboBoxSalutation, paneDTO.Salutation);
                Utils.SetComboBoxValue(comboBoxDelivery, paneDTO.Delivery);
                Utils.SetComboBoxValue(comboBoxHandling, paneDTO.Handling);
                Utils.SetComboBoxValue(comboBoxEnclosures, paneDTO.Enclosures);
                Utils.SetComboBoxValue(comboBoxClosing, paneDTO.Closing);
                // Runs after the saved closing has been selected, so whatever SetDefaultClosing
                // does to comboBoxClosing comes on top of that selection. The current author is
                // used only when the pane has no author rows.
                if (Authors.FirstOrDefault() != null)
                {
                    Utils.SetDefaultClosing(Authors.FirstOrDefault(), comboBoxClosing);
                }
                else
                {
                    var currentAuthor = ManageUsers.CurrentAuthor;
                    if (currentAuthor?.Id > 0)
                    {
                        Utils.SetDefaultClosing(currentAuthor.ToAuthorDTO(), comboBoxClosing);
                    }
                }
            }
        }

        /// <summary>
        /// The steps run in order: the pane is snapshotted, diary dates are created, the letterhead
        /// is changed if the location changed, the inner fields are updated, the template is
        /// inserted, the closing prompt is added, and then answers, registry flags and checkbox
        /// states are saved before focus returns to the document.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            var paneDTO = GetPaneDTO();

            // Uses the chosen option and the picker date as they are. GetPaneDTO applies its own
            // filter for whether the date is put into the letter.
            DiaryDateOutlookManager.CreateDiaryDate(diaryDateCreator, paneDTO, DiaryDateCB.SelectedValue as DiaryDateOptions?, dateTimePickerDiaryDate.SelectedDate);

            bool changeLetterhead = false;
            // The letterhead changes only when both the current and the previous location are
            // known and they differ. For example, going from 3 to 5 calls ChangeLetterhead(5). On
            // a first OK with no previous id nothing changes, but the current id becomes the
            // baseline.
            if (comboBoxOfficeLocation.SelectedValue as int? != null && previousOfficeLocationId != null && comboBoxOfficeLocation.SelectedValue as int? != previousOfficeLocationId)
            {
                var existingLetter = new Letterhead.ExistingLetterhead();
                changeLetterhead = existingLetter.ChangeLetterhead(comboBoxOfficeLocation.SelectedValue as int? ?? default);
            }
            // Recorded whatever the outcome, so the next OK compares against what was just
            // applied.
            previousOfficeLocationId = comboBoxOfficeLocation.SelectedValue as int?;

            // Answers are fetched before the inner control applies its updates. The same object is
            // passed both to the insertion and to the closing prompt step.
            var paneAnswers = TaskPaneUtil.LoadAnswers(null, null, true);

            (MainContentControl.Content as DataFillInnerUserControl)?.OnUpdateButtonClick();

            // Both horizontal-recipient layout settings default to 3. locationChanged tells the
            // insertion whether the letterhead was just replaced.
            PaneUtils.InsertGeneralTemplateDTO(ThisAddIn.Instance.Application.ActiveDocument, paneDTO, TemplateType.Letters, new PaneSettings() { HorizontalRecipientsColumnCount = SettingsManager.GetSettingAsInt("HorizontalRecipientsColumnCount", "Letters", 3), MinRecipientCountForHorizontal = SettingsManager.GetSettingAsInt("MinRecipientCountForHorizontal", "Letters", 3) }, answers: paneAnswers, locationChanged: changeLetterhead);
            // Uses the closings that PaneUtils found during the insertion just above, so it must
            // stay after InsertGeneralTemplateDTO.
            Utils.AddPromptInClosing(PaneUtils.ClosingsFound, paneDTO, paneAnswers);

            // The selection is restored only on the first OK of a pane that was marked as just
            // created.
            if (JustCreated && firstTimePressedOK)
            {
                CustomTaskPaneUtil.TryRestoreSelection(this);
                firstTimePressedOK = false;
            }

            // Persistence happens after the document has been updated, so the saved state reflects
            // what was inserted.
            TaskPaneUtil.SaveAnswers(paneDTO);
            // Null means the assistant-block checkbox was hidden, and in that case the registry
            // value is left as it was.
            if (paneDTO.IncludeAssistantBlock != null)
            {
                RegistryManager.SaveToRegistry(INCLUDE_ASSISTANT_BLOCK_KEY, paneDTO.IncludeAssistantBlock.Value ? 1 : 0);
            }
            RegistryManager.SaveToRegistry(INCLUDE_JOBTITLE_CLOSING_KEY, paneDTO.IsIncludeJobTitleChecked ? 1 : 0);
            CheckboxStatePreserver.SaveValue("LetterIncludePer", INCLUDE_PER_IN_CLOSING_KEY, checkBoxIncludePer.IsChecked.GetValueOrDefault());
            CheckboxStatePreserver.SaveValue("LetterIncludeFirmName", INCLUDE_FIRM_NAME_CLOSING_KEY, checkBoxIncludeFirmName.IsChecked.GetValueOrDefault());
            CheckboxStatePreserver.SaveValue("IncludeAuthorFax", "IncludeAuthorFax", checkBoxIncludeAuthorFax.IsChecked.GetValueOrDefault());
            // Activating the document and focusing its window moves keyboard focus back from the
            // task pane to the text.
            ThisAddIn.Instance.Application.ActiveDocument.Activate();
            ThisAddIn.Instance.Application.ActiveDocument.ActiveWindow.SetFocus();
        }

        /// <summary>
        /// Snapshots every control into a new PaneDTO. Author rows with a blank display name are
        /// skipped, and the other rows are fetched again in the document language. When there is no
        /// assistant, an empty AuthorWithPathsDTO is used rather than null. A count that does not
        /// parse becomes 0.
        /// </summary>
        private PaneDTO GetPaneDTO()
        {
            var inputLanguage = MLanguageUtil.ActiveDocumentLanguage;
            List<AuthorWithPathsDTO> authors = new List<AuthorWithPathsDTO>();
            foreach (var item in Authors)
            {
                if (!string.IsNullOrWhiteSpace(item.DisplayName))
                {
                    authors.Add(AdminPanelWebApi.GetAuthor(item.Id, inputLanguage));
                }
            }
            var assistant = new AuthorWithPathsDTO();
            if (Assistant != null)
            {
                assistant = AdminPanelWebApi.GetAuthor(Assistant.Id, inputLanguage);
            }
            int.TryParse(numericUpDownNumber.Text, out int number);

            // Line breaks in recipients, CC and BCC become vertical tabs, which Word treats as
            // manual line breaks. Combo boxes give their string SelectedValue, or else their typed
            // text. Enclosure index 0 gives null. OriginalOfficeLocationId is -1 once the location
            // has changed. DiaryDate is set only for the four options that insert into the letter.
            // IncludeAssistantBlock is null while its checkbox is hidden.
            var paneDTO = new PaneDTO()
            {
                Authors = authors,
                Assistant = assistant,
                Date = dateTimePickerDate.SelectedDate ?? DateTime.Today,
                Recipients = textBoxRecipients.Text.Replace("\r\n", "\v"),
                Tos = AddedRecipients.ToArray(),
                Salutation = comboBoxSalutation.Text,
                CC = textBoxCC.Text.Replace("\r\n", "\v"),
                BCC = textBoxBCC.Text.Replace("\r\n", "\v"),
                FileNumber = textBoxFileNumber.Text,
                ClientFileNumber = textBoxClientFileNumber.Text,
                Delivery = comboBoxDelivery.SelectedValue is string ? comboBoxDelivery.SelectedValue as string : comboBoxDelivery.Text,
                Handling = comboBoxHandling.SelectedValue is string ? comboBoxHandling.SelectedValue as string : comboBoxHandling.Text,
                Attention = textBoxAttention.Text,
                OfficeLocationId = comboBoxOfficeLocation.SelectedValue as int?,
                OriginalOfficeLocationId = comboBoxOfficeLocation.SelectedValue as int? == originalLocationDropdownSelection ? originalLocationDropdownSelection : -1,
                ReLine = textBoxReLine.Text,
                Closing = comboBoxClosing.SelectedValue is string ? comboBoxClosing.SelectedValue as string : comboBoxClosing.Text,
                Enclosures = comboBoxEnclosures.SelectedIndex == 0 ? null : comboBoxEnclosures.SelectedValue is string ? comboBoxEnclosures.SelectedValue as string : comboBoxEnclosures.Text,
                Number = number,
                CompanyId = DocumentPropertyUtil.GetTemplateCompanyID(),
                AddedRecipients = AddedRecipients,
                IncludeContactInformationDeliverySetting = SettingsManager.GetSetting("IncludeContactInformationDelivery", "Letters", null, MLanguageUtil.ActiveDocumentLanguage),
                IncludeFirmName = checkBoxIncludeFirmName.IsChecked ?? false,
                IncludePer = checkBoxIncludePer.IsChecked ?? false,
                IncludeAuthorFax = checkBoxIncludeAuthorFax.IsChecked ?? false,
                IsIncludeJobTitleChecked = checkBoxIncludeJobTitle.IsChecked ?? false,
                ClosingEndChar = closingEndChar,
                DiaryDate = (DiaryDateCB.SelectedValue as DiaryDateOptions?) == DiaryDateOptions.OnlyInsertInDoc || (DiaryDateCB.SelectedValue as DiaryDateOptions?) == DiaryDateOptions.CreateOutlookTaskAndInsertInDoc || (DiaryDateCB.SelectedValue as DiaryDateOptions?) == DiaryDateOptions.CreateOutlookAppointmentAndInsertInDoc || (DiaryDateCB.SelectedValue as DiaryDateOptions?) == DiaryDateOptions.CreateOutlookTaskAndOutlookAppointmentAndInsertInDoc ? dateTimePickerDiaryDate.SelectedDate : null,
                FileNumberTagSetting = SettingsManager.GetSetting("FileNoTag", "Letters", null, MLanguageUtil.ActiveDocumentLanguage),
                ClosingPerText = SettingsManager.GetSetting("ClosingPerText", "Letters", "Per:", MLanguageUtil.ActiveDocumentLanguage),
                HandlingAllCaps = SettingsManager.GetSettingAsBool("HandlingAllCaps", "Letters"),
                DeliveryAllCaps = SettingsManager.GetSettingAsBool("DeliveryAllCaps", "Letters"),
                AttentionTranslation = MLanguageUtil.GetResource(MLanguageResourceEnum.Attention),
                IncludeAssistantBlock = IncludeAssistantBlockCheckbox.Visibility != Visibility.Visible ? null : IncludeAssistantBlockCheckbox.IsChecked.GetValueOrDefault(),
                OrdinalFirstDayOfMonth = SettingsManager.GetSetting("OrdinalFirstDayOfMonth", "Letters", "", MLanguageUtil.ActiveDocumentLanguage),
                AddedCCRecipients = AddedCCRecipients,
                AddedBCCRecipients = AddedBCCRecipients,
                IncludeEmailInRecipientBlock = includeContactInformationRecipientBlock,
                RecipientBlocksEmailLabel = recipientBlocksEmailLabel,
            };

            // Applies the language-specific date settings before the recipient check below.
            paneDTO = MLanguageUtil.ApplyDateSettings(paneDTO);
            // Counts recipient blocks that are separated by an empty line in any of the four
            // line-ending forms. For example, "A\v\vB" gives two blocks, and then the
            // AttentionLineLabel setting replaces the attention label, defaulting to the
            // translation already set.
            if (paneDTO.Recipients.Trim().Split(new string[] { "\r\n\r\n", "\r\r", "\n\n", "\v\v" }, StringSplitOptions.RemoveEmptyEntries).ToList().Count() > 1)
            {
                paneDTO.AttentionTranslation = SettingsManager.GetSetting("AttentionLineLabel", "Letters", paneDTO.AttentionTranslation, MLanguageUtil.ActiveDocumentLanguage);
            }
            return paneDTO;
        }

        /// <summary>
        /// A cancelled dialog leaves the current assistant and its text unchanged.
        /// </summary>
        private void buttonFindAssistant_Click(object sender, EventArgs e)
        {
            var selectAuthor = new SelectAuthor_WPF();
            selectAuthor.ShowDialog();
            if (selectAuthor.ResultOk)
            {
                Assistant = selectAuthor.SelectedAuthor;
                textBoxAssistant.Text = Assistant.FirstName + " " + Assistant.LastName;
            }
        }

        /// <summary>
        /// Opens the contact picker with the current AddedRecipients and strips the contacts it
        /// reports as removed from the recipient and attention boxes. It then appends new blocks
        /// after a blank line, or fills an empty box. Pruning is suppressed for the duration,
        /// because CreateRecipientText has already added the new contacts to AddedRecipients.
        /// </summary>
        private void buttonFindRecipients_Click(object sender, EventArgs e)
        {
            suppressRemoveAddedRecipient = true;
			var form = new ImportContacts_WPF(RecipientType.TO, true, DataGridSelectionMode.Extended, Authors.FirstOrDefault()?.Id, this.AddedRecipients,
				withJobTitle: true, 
				withCompanyName: true, 
				withDepartment: true,
				withEmail: true);
			form.ShowDialog();
            List<string> recipients = new List<string>();
            if (form.ResultOk)
            {
                BaseUtils.RemoveContactsFromTextBoxes(form.RemovedContacts, this.textBoxRecipients, this.textBoxAttention, this.AddedRecipients, true);
                CreateRecipientText(form.SelectedContacts, recipients, form.JobTitleVisibility, form.CompanyNameVisibility, form.DepartmentVisibility);
            }
            // When the dialog is cancelled, the list is empty, the joined text is empty, and the
            // box is left unchanged.
            var recipientText = String.Join("\r\n\r\n", recipients);

            if (!string.IsNullOrEmpty(recipientText))
            {
                if (textBoxRecipients.Text.Trim().IsEmpty())
                {
                    textBoxRecipients.Text = recipientText;
                }
                else
                {
                    textBoxRecipients.Text += "\r\n\r\n" + recipientText;
                }
            }
            // Pruning is turned back on only after all text changes from this dialog are done.
            suppressRemoveAddedRecipient = false;
        }

        /// <summary>
        /// Builds one text block per contact and appends it to recipients. A contact not marked
        /// IsSelected gets its name, job title and department in the block. A contact marked
        /// IsSelected that has company or address lines goes to the attention box instead, and
        /// otherwise its name lines go into the block. The company, the department (when placed
        /// after the company), the address and the email line follow. Contacts that produce no
        /// lines are skipped and not recorded.
        /// </summary>
        public void CreateRecipientText(List<SelectedContact> selectedContacts, List<string> recipients, JobTitleVisibility jobTitleVisibility = JobTitleVisibility.Hidden, bool companyNameVisibility = true, bool departmentVisibility = false)
        {
            // The delivery is read once, because it decides whether each contact's email line is
            // included.
            string delivery = comboBoxDelivery.SelectedValue is string ? comboBoxDelivery.SelectedValue as string : comboBoxDelivery.Text;
            foreach (var selectedContact in selectedContacts)
            {
                var lines = new List<string>();

                var titleAndName = new List<string>();
                // When true, the department goes after the company line rather than after the
                // name.
                bool departmentAfterCompany = SettingsManager.GetSettingAsBool("RecipientDepartmentAfterCompany", "Letters");
                if (!selectedContact.Prefix.IsEmpty())
                {
                    titleAndName.Add(selectedContact.Prefix);
                }
                if (!selectedContact.FirstName.IsEmpty())
                {
                    titleAndName.Add(selectedContact.FirstName);
                }
                if (!selectedContact.LastName.IsEmpty())
                {
                    titleAndName.Add(selectedContact.LastName);
                }
                if (!selectedContact.Suffix.IsEmpty())
                {
                    titleAndName.Add(selectedContact.Suffix);
                }
                // Prefix, first name, last name and suffix are joined by single spaces, and empty
                // parts are left out.
                var fullNameAndDegrees = String.Join(" ", titleAndName.ToArray());

                if (jobTitleVisibility == JobTitleVisibility.NextToName && !string.IsNullOrEmpty(selectedContact.JobTitle))
                {
                    fullNameAndDegrees += ", " + selectedContact.JobTitle;
                }
                if (!selectedContact.IsSelected && titleAndName.Count > 0)
                {
                    lines.Add(fullNameAndDegrees);
                }
                if (!selectedContact.IsSelected && !selectedContact.JobTitle.IsEmpty() && jobTitleVisibility == JobTitleVisibility.Beneath)
                {
                    lines.Add(selectedContact.JobTitle);
                }
                if (!selectedContact.IsSelected && !selectedContact.Department.IsEmpty() && departmentVisibility && !departmentAfterCompany)
                {
                    lines.Add(selectedContact.Department);
                }
                if (companyNameVisibility)
                {
                    var companies = selectedContact.Companies;
                    if (companies != null && companies.Count > 0)
                    {
                        // Sorting by IsDefault in descending order puts a default company first.
                        // Without one, the first company is used.
                        var defaultCompany = companies.OrderByDescending(x => x.IsDefault).FirstOrDefault();
                        if (defaultCompany != null && !string.IsNullOrEmpty(defaultCompany.Name))
                        {
                            lines.Add(defaultCompany.Name);
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(selectedContact.CompanyName))
                    {
                        lines.Add(selectedContact.CompanyName);
                    }
                }
                if (!selectedContact.Department.IsEmpty() && departmentVisibility && departmentAfterCompany)
                {
                    lines.Add(selectedContact.Department);
                }
                var address = BaseUtils.GetAuthorAddress(selectedContact);
                if (address != null && !string.IsNullOrWhiteSpace(address.Address1))
                {
                    // Each address line goes on its own line inside the block. The address is used
                    // only when Address1 is present.
                    lines.Add(string.Join("\r\n", address.LinesFormat));
                }

                if (selectedContact.IsSelected)
                {
                    if (lines.Count > 0)
                    {
                        // Lines were produced without the name (company or address), so the name
                        // goes to the attention line, and the block keeps only the organisation
                        // and address lines.
                        textBoxAttention.Text = textBoxAttention.Text + BaseUtils.GetTextToAddToAttentionLine(BaseUtils.GetAttentionLine(selectedContact, jobTitleVisibility, departmentVisibility && !departmentAfterCompany) + "\n", textBoxAttention.Text);
                    }
                    else
                    {
                        // With nothing else to show, the selected contact's own name, title and
                        // department make up the block. Here the department ignores the
                        // after-company setting.
                        if (titleAndName.Count > 0)
                        {
                            lines.Add(fullNameAndDegrees);
                        }
                        if (!selectedContact.JobTitle.IsEmpty() && jobTitleVisibility == JobTitleVisibility.Beneath)
                        {
                            lines.Add(selectedContact.JobTitle);
                        }
                        if (!selectedContact.Department.IsEmpty() && departmentVisibility)
                        {
                            lines.Add(selectedContact.Department);
                        }
                    }
                }

                // An email line is considered only when the contact has an email and a delivery
                // method is set. The helper then decides based on the setting and on whether the
                // delivery is an email type.
                if (!string.IsNullOrWhiteSpace(selectedContact.Email) && !string.IsNullOrWhiteSpace(delivery))
                {
                    string recipientEmailInBlock = IncludeEmailInRecipientOrCCOrBCCTextBox(includeContactInformationRecipientBlock, recipientBlocksEmailLabel, selectedContact.Email, delivery);

                    if (!string.IsNullOrWhiteSpace(recipientEmailInBlock))
                    {
                        lines.Add(recipientEmailInBlock);
                    }
                }

                // Only contacts that produced text are added to AddedRecipients, so the list
                // matches what appears in the box.
                if (lines.Count > 0)
                {
                    recipients.Add(String.Join("\r\n", lines));
                    this.AddedRecipients.Add(selectedContact);
                }
            }
        }

        /// <summary>
        /// Each picked contact becomes one line of the form "First Last", optionally followed by ",
        /// job title", ", company" and ", label email". Lines are joined with CRLF and appended
        /// after the trimmed existing text. Contacts reported as removed are first stripped from
        /// textBoxCC.
        /// </summary>
        private void buttonFindCC_Click(object sender, EventArgs e)
        {
			var form = new ImportContacts_WPF(RecipientType.CC, false, DataGridSelectionMode.Extended, Authors.FirstOrDefault()?.Id, this.AddedCCRecipients, false, true, true, true, false);
			form.ShowDialog();

			string text = "";
            string newLine = "";
            string delivery = comboBoxDelivery.SelectedValue is string ? comboBoxDelivery.SelectedValue as string : comboBoxDelivery.Text; 

            if (form.ResultOk)
            {
                // Only textBoxCC is cleaned here. No attention box or contact list is passed.
                BaseUtils.RemoveContactsFromTextBoxes(form.RemovedContacts, this.textBoxCC, null, null, false);

                foreach (var selectedContact in form.SelectedContacts)
                {
                    text += newLine + selectedContact.FirstName
                        + " " + selectedContact.LastName
                        + (form.JobTitleVisibility == JobTitleVisibility.NextToName && !string.IsNullOrEmpty(selectedContact.JobTitle) ? ", " + selectedContact.JobTitle : "")
                        + (form.CompanyNameVisibility && !string.IsNullOrEmpty(selectedContact.CompanyName) ? ", " + selectedContact.CompanyName : "");
                    // The CC form of the email text starts with ", ", so it stays on the same line
                    // as the contact.
                    if (!string.IsNullOrWhiteSpace(selectedContact.Email) && !string.IsNullOrWhiteSpace(delivery))
                    {
                        string recipientEmailInBlock = IncludeEmailInRecipientOrCCOrBCCTextBox(includeContactInformationRecipientBlock, recipientBlocksEmailLabel, selectedContact.Email, delivery, true);

                        if (!string.IsNullOrWhiteSpace(recipientEmailInBlock))
                        {
                            text += recipientEmailInBlock;
                        }
                    }
                    newLine = "\r\n";
                    // Every listed contact is recorded, whether or not an email was added.
                    AddedCCRecipients.Add(selectedContact);
                }
            }
            if (string.IsNullOrWhiteSpace(this.textBoxCC.Text))
            {
                this.textBoxCC.Text = text;
            }
            else
            {
                this.textBoxCC.Text = this.textBoxCC.Text.Trim() + "\r\n" + text;
            }
        }

        /// <summary>
        /// Same flow as buttonFindCC_Click, but for textBoxBCC and AddedBCCRecipients.
        /// </summary>
        private void buttonFindBCC_Click(object sender, EventArgs e)
        {
			var form = new ImportContacts_WPF(RecipientType.CC, false, DataGridSelectionMode.Extended, Authors.FirstOrDefault()?.Id, this.AddedBCCRecipients, false, true, true, true, false);
			form.ShowDialog();

			string text = "";
            string newLine = "";
            string delivery = comboBoxDelivery.SelectedValue is string ? comboBoxDelivery.SelectedValue as string : comboBoxDelivery.Text;
            if (form.ResultOk)
            {
                // Only textBoxBCC is cleaned. No attention box or contact list is passed.
                BaseUtils.RemoveContactsFromTextBoxes(form.RemovedContacts, this.textBoxBCC, null, null, false);
                foreach (var selectedContact in form.SelectedContacts)
                {
                    text += newLine + selectedContact.FirstName
                        + " " + selectedContact.LastName
                        + (form.JobTitleVisibility == JobTitleVisibility.NextToName && !string.IsNullOrEmpty(selectedContact.JobTitle) ? ", " + selectedContact.JobTitle : "")
                        + (form.CompanyNameVisibility && !string.IsNullOrEmpty(selectedContact.CompanyName) ? ", " + selectedContact.CompanyName : "");
                    if (!string.IsNullOrWhiteSpace(selectedContact.Email) && !string.IsNullOrWhiteSpace(delivery))
                    {
                        string recipientEmailInBlock = IncludeEmailInRecipientOrCCOrBCCTextBox(includeContactInformationRecipientBlock, recipientBlocksEmailLabel, selectedContact.Email, delivery, true);

                        if (!string.IsNullOrWhiteSpace(recipientEmailInBlock))
                        {
                            text += recipientEmailInBlock;
                        }
                    }
                    newLine = "\r\n";
                    // Every listed contact is recorded in AddedBCCRecipients, which
                    // textBoxBCC_TextChanged later prunes against the text.
                    AddedBCCRecipients.Add(selectedContact);
                }
            }
            if (string.IsNullOrWhiteSpace(this.textBoxBCC.Text))
            {
                this.textBoxBCC.Text = text;
            }
            else
            {
                this.textBoxBCC.Text = this.textBoxBCC.Text.Trim() + "\r\n" + text;
            }
        }
        private void buttonToday_Click(object sender, EventArgs e)
        {
            dateTimePickerDate.SelectedDate = System.DateTime.Today;
        }

        /// <summary>
        /// Rejects any input chunk containing a character other than a digit. An empty chunk
        /// matches and is let through.
        /// </summary>
        private void numericUpDownNumber_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[0-9]*$");
            if(!regex.IsMatch(e.Text))
                e.Handled = true;
        }

        /// <summary>
        /// First prunes AddedRecipients against the text, unless suppressed. It then takes the
        /// first row of the attention box when that box has text, or else of the recipient box, and
        /// builds salutation choices from that row's name.
        /// </summary>
        private void TextBoxRecipients_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (!suppressRemoveAddedRecipient)
            {
                BaseUtils.RemoveRecipientsNotInTextBox(this.AddedRecipients, this.textBoxRecipients.Text, this.textBoxAttention.Text);
            }
            // All line-ending forms are normalised to vertical tabs before the first row is
            // extracted, so CRLF, CR and LF are treated the same.
            string resultRecipients = BaseUtils.GetRecipientTextFirstRow(this.textBoxAttention.Text.Trim().Length > 0 ? this.textBoxAttention.Text.Replace("\r\n", "\v").Replace("\r", "\v").Replace("\n", "\v") : this.textBoxRecipients.Text.Replace("\r\n", "\v").Replace("\r", "\v").Replace("\n", "\v"));
            if (!string.IsNullOrEmpty(resultRecipients))
            {
                if (Salutations != null && Salutations.Count > 0)
                {
                    var firstAndLastName = BaseUtils.GetFirstRecipientFirstAndLastName(resultRecipients);
                    if (firstAndLastName != null)
                    {
                        List<string> combinedResult = new List<string>();
                        if (!string.IsNullOrEmpty(firstAndLastName.FirstName))
                        {
                            combinedResult.Add(firstAndLastName.FirstName);
                        }

                        // Holds the exclude list, whose members are offered on their own without a
                        // name.
                        var salutationsToAdd = GetSalutationsToExclude();

                        List<string> salutations;
                        // When the first row carries a title, only that title is combined with the
                        // name, in place of the whole salutation list.
                        if (!firstAndLastName.Title.IsEmpty())
                        {
                            salutations = new List<string> { firstAndLastName.Title };
                        }
                        else
                        {
                            salutations = Salutations;
                        }

                        string fullName = (firstAndLastName.FirstName + " " + firstAndLastName.LastName).Trim();

                        if (!string.IsNullOrEmpty(fullName))
                        {
                            combinedResult.Add(fullName);
                        }

                        // Example: first name "A", last name "B C", no title, salutations "Mr."
                        // and "Sir", with "Sir" excluded, gives "A", "A B C", "Mr. C", "Mr. B C",
                        // "Mr. A B C" and "Sir".
                        foreach (string item in salutations)
                        {
                            if (salutationsToAdd.Count > 0 && salutationsToAdd.Contains(item))
                            {
                                combinedResult.Add(item);
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(firstAndLastName.LastName))
                                {
                                    var lastNameSplit = firstAndLastName.LastName.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                                    if (lastNameSplit != null && lastNameSplit.Length > 0)
                                    {
                                        combinedResult.Add(item + " " + lastNameSplit.LastOrDefault());
                                        // The full multi-word last name is offered only when it
                                        // has more than one word. Otherwise it would repeat the
                                        // entry just added.
                                        if (lastNameSplit.Length > 1)
                                        {
                                            combinedResult.Add(item + " " + firstAndLastName.LastName);
                                        }
                                    }
                                }
                                if (!string.IsNullOrEmpty(fullName))
                                {
                                    combinedResult.Add(item + " " + fullName);
                                }
                            }
                        }
                        comboBoxSalutation.ItemsSource = combinedResult;
                    }
                }
            }
            else
            {
                // A recipient text with no first row restores the base salutation list.
                comboBoxSalutation.ItemsSource = Salutations;
            }
        }

        /// <summary>
        /// Parses the comma-separated Salutations setting in the document language, unescaping
        /// commas and trimming each entry. An empty or missing setting gives a new list copied from
        /// DefaultSalutations.
        /// </summary>
        private List<string> GetSalutations()
        {
            List<string> result = new List<string>();

            var resultSetting = SettingsManager.GetSetting("Salutations", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            if (!string.IsNullOrEmpty(resultSetting))
            {
                result.AddRange(SettingsManager.UnescapeCommaCharacter(resultSetting.Split(',')).Select(x => x.Trim()).ToList());
            }
            else
            {
                result.AddRange(DefaultSalutations);
            }

            return result;
        }

        /// <summary>
        /// Same parsing as GetSalutations for the SalutationsToExclude setting, with
        /// DefaultExcludedSalutations as the fallback.
        /// </summary>
        private List<string> GetSalutationsToExclude()
        {
            List<string> result = new List<string>();

            var resultSetting = SettingsManager.GetSetting("SalutationsToExclude", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            if (!string.IsNullOrEmpty(resultSetting))
            {
                result.AddRange(SettingsManager.UnescapeCommaCharacter(resultSetting.Split(',')).Select(x => x.Trim()).ToList());
            }
            else
            {
                result.AddRange(DefaultExcludedSalutations);
            }

            return result;
        }

        /// <summary>
        /// Clears only the date. The chosen diary-date option in DiaryDateCB stays as it is.
        /// </summary>
        private void buttonRemoveDiaryDate_Click(object sender, RoutedEventArgs e)
        {
            dateTimePickerDiaryDate.SelectedDate = null;
        }

        /// <summary>
        /// Reloads with fromDS, which reads the data-source pane and applies the custom fields
        /// cached by the first load.
        /// </summary>
        private void LoadDS_Click(object sender, RoutedEventArgs e)
        {
            LoadAnswers(null, true);
        }
        /// <summary>
        /// Lets code outside this control run the same path as the OK button. The handler does not
        /// use its sender or event arguments.
        /// </summary>
        public void OKHandler()
        {
            buttonOK_Click(null, null);
        }

        /// <summary>
        /// Drops BCC contacts whose text no longer appears in textBoxBCC. No attention text is
        /// involved.
        /// </summary>
        private void textBoxBCC_TextChanged(object sender, TextChangedEventArgs e)
        {
            BaseUtils.RemoveRecipientsNotInTextBox(AddedBCCRecipients, textBoxBCC.Text, "");
        }

        /// <summary>
        /// Drops CC contacts whose text no longer appears in textBoxCC.
        /// </summary>
        private void textBoxCC_TextChanged(object sender, TextChangedEventArgs e)
        {
            BaseUtils.RemoveRecipientsNotInTextBox(AddedCCRecipients, textBoxCC.Text, "");
        }
        /// <summary>
        /// Saves the current pane snapshot together with the inner control's search result,
        /// selected entities and field values as one answers object, through the configured
        /// load/save mechanism.
        /// </summary>
        private void SaveAnswersFile_Click(object sender, RoutedEventArgs e)
        {
            var loadSave = LoadSaveManager.CreateLoadSave();
            var cachedAnswers = new DataFillAnswers();
            cachedAnswers.PaneDTO = GetPaneDTO();
            var innerControl = (MainContentControl.Content as DataFillInnerUserControl);
            cachedAnswers.AOSResult = innerControl.AOSResult;
            cachedAnswers.SelectedEntities = innerControl.SelectedEntities;

            var fieldValues = innerControl.FieldValues;
            foreach (var item in fieldValues)
            {
                cachedAnswers.Answers.Add(new DataFillAnswer() { Key = item.Key, Value = item.Value });
            }

            loadSave.SaveAnswers(cachedAnswers);
        }


        /// <summary>
        /// Applies a loaded answers file only when it has an answers list. The inner fields are set
        /// first, and then any saved pane is merged onto the current snapshot and loaded as an
        /// explicit DTO, which skips the data-source branch of LoadAnswers. The Retain button
        /// becomes available.
        /// </summary>
        private async void LoadAnswersFile_Click(object sender, RoutedEventArgs e)
        {
            var loadSave = LoadSaveManager.CreateLoadSave();
            var loadedValues = await loadSave.LoadAnswers();
            if (loadedValues?.Answers != null)
            {
                LoadedAnswers = loadedValues;
                (MainContentControl.Content as DataFillInnerUserControl).ApplyValues(loadedValues);
                if (loadedValues.PaneDTO != null)
                {
                    LoadAnswers(GetPaneDTO().Merge(loadedValues.PaneDTO));
                }
                RetainAnswers.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Copying into the static RetainedAnswers makes later panes apply these answers in their
        /// constructor.
        /// </summary>
        private void RetainAnswers_Click(object sender, RoutedEventArgs e)
        {
            DataFillAnswers.RetainedAnswers = LoadedAnswers;
            RetainAnswers.Visibility = Visibility.Collapsed;
            DropRetainedAnswers.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Clears the static retained answers. The Retain button comes back only when this pane has
        /// loaded answers it could retain again.
        /// </summary>
        private void DropRetainedAnswers_Click(object sender, RoutedEventArgs e)
        {
            DropRetainedAnswers.Visibility = Visibility.Collapsed;
            if (LoadedAnswers != null)
            {
                RetainAnswers.Visibility = Visibility.Visible;
            }
            DataFillAnswers.RetainedAnswers = null;
        }

        /// <summary>
        /// Only rich-text pastes are rewritten, and other formats paste normally. The text is
        /// stripped to plain lines, split on CRLF or on CR followed by character 7, and joined with
        /// blank lines so that each non-empty pasted line becomes its own recipient block. The
        /// default paste is cancelled so that the text is not inserted twice.
        /// </summary>
        private void OnRecipientsPaste(object sender, DataObjectPastingEventArgs e)
        {
            if (!e.SourceDataObject.GetDataPresent(DataFormats.Rtf, true))
                return;

            var txtValue = Utils.StripRichTextFormat(e.SourceDataObject.GetData(DataFormats.Rtf) as string);
            if (string.IsNullOrEmpty(txtValue)) return;

            var lines = txtValue.Trim()?.Split(new string[] { "\r\n", "\r\u0007" }, StringSplitOptions.RemoveEmptyEntries);

            var textBox = (TextBox)sender;
            e.CancelCommand();
            textBox.SelectedText = string.Join("\r\n\r\n", lines);
        }

        /// <summary>
        /// Typed counts are reconciled with the enclosure selection when the field loses focus.
        /// </summary>
        private void numericUpDownNumber_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ChangeEnclosuresIfNeeded();
        }

        /// <summary>
        /// Value changes are acted on only during a mouse click, such as on the spinner. Each click
        /// reconciles once and then clears the flag.
        /// </summary>
        private void numericUpDownNumber_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (enclosureIsClicking)
            {
                ChangeEnclosuresIfNeeded();
                enclosureIsClicking = false;
            }
        }

        /// <summary>
        /// Keeps the enclosure wording in step with the count. A count of 1 while "none" (index 0)
        /// is selected picks the default singular entry. Going above one from a singular state
        /// picks the default plural unless a plural entry is already selected. Going back to one or
        /// fewer from plural picks the default singular unless a singular entry is already
        /// selected.
        /// </summary>
        private void ChangeEnclosuresIfNeeded()
        {
            if (!doNotChangeSelectedEnclosure && enclosures != null)
            {
                bool newValueIsPlural = numericUpDownNumber.Value.HasValue && numericUpDownNumber.Value.Value > 1;

                if (numericUpDownNumber.Value.HasValue && numericUpDownNumber.Value.Value == 1 && comboBoxEnclosures.SelectedIndex == 0)
                {
                    comboBoxEnclosures.SelectedItem = enclosures.DefaultSingular;
                }
                else if (newValueIsPlural && !enclosureIsPlural && !enclosures.PluralValues.Contains(comboBoxEnclosures.SelectedItem))
                {
                    comboBoxEnclosures.SelectedItem = enclosures.DefaultPlural;
                }
                else if (enclosureIsPlural && !newValueIsPlural && !enclosures.SingularValues.Contains(comboBoxEnclosures.SelectedItem))
                {
                    comboBoxEnclosures.SelectedItem = enclosures.DefaultSingular;
                }
                // Stored after the comparison, so the next call detects changes against this
                // count.
                enclosureIsPlural = newValueIsPlural;
            }
        }

        /// <summary>
        /// Keeps the count in step with the chosen wording. Picking an entry that is only singular
        /// while the count is plural sets the count to 1. Picking an entry found in neither list
        /// sets it to 0. The flag around each write stops ChangeEnclosuresIfNeeded from changing
        /// the selection in return.
        /// </summary>
        private void comboBoxEnclosures_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (enclosureIsPlural && e.AddedItems.Count > 0 && enclosures.SingularValues.Contains(e.AddedItems[0] as string) && !enclosures.PluralValues.Contains(e.AddedItems[0]))
            {
                doNotChangeSelectedEnclosure = true;
                numericUpDownNumber.Value = 1;
                enclosureIsPlural = false;
                doNotChangeSelectedEnclosure = false;
            }
            else if (e.AddedItems.Count > 0 && !enclosures.SingularValues.Contains(e.AddedItems[0] as string) && !enclosures.PluralValues.Contains(e.AddedItems[0]))
            {
                doNotChangeSelectedEnclosure = true;
                numericUpDownNumber.Value = 0;
                enclosureIsPlural = false;
                doNotChangeSelectedEnclosure = false;
            }
        }

        /// <summary>
        /// Ends the click window, so later value changes, such as typed ones, wait for lost focus.
        /// </summary>
        private void numericUpDownNumber_MouseUp(object sender, MouseButtonEventArgs e)
        {
            enclosureIsClicking = false;
        }

        /// <summary>
        /// The Preview event fires before the control handles the click, so the flag is already set
        /// when the value changes.
        /// </summary>
        private void numericUpDownNumber_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            enclosureIsClicking = true;
        }

        /// <summary>
        /// Returns an email suffix, or an empty string when the email, the setting or the delivery
        /// is empty, when the setting lacks "E", or when the delivery is not an email type.
        /// Recipient blocks get " \v" followed by the label and the email on a new line, and CC or
        /// BCC lines get ", " followed by the label and the email. Any exception also produces an
        /// empty string.
        /// </summary>
        private string IncludeEmailInRecipientOrCCOrBCCTextBox(string includeRecipientBlocks, string recipientBlocksEmailLabel, string recipientEmail, string delivery, bool hasCCorBCCText = false)
        {
            string result = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(recipientEmail) && !string.IsNullOrEmpty(includeRecipientBlocks) && includeRecipientBlocks.Contains("E") && !string.IsNullOrEmpty(delivery))
                {
                    var deliveryIsEmail = BaseUtils.DeliveryIsEmailType(delivery);
                    if (!hasCCorBCCText)
                    {
                        if (deliveryIsEmail)
                        {
                            if (!string.IsNullOrWhiteSpace(recipientBlocksEmailLabel))
                            {
                                result = " \v" + recipientBlocksEmailLabel.Replace(' ', '\xa0') + ' ' + recipientEmail;
                            }
                            else
                            {
                                result = " \v" + recipientEmail;
                            }
                        }
                    }
                    else
                    {
                        if (deliveryIsEmail)
                        {
                            if (!string.IsNullOrWhiteSpace(recipientBlocksEmailLabel))
                            {
                                result = ", " + recipientBlocksEmailLabel.Replace(' ', '\xa0') + ' ' + recipientEmail;
                            }
                            else
                            {
                                result = ", " + recipientEmail;
                            }
                        }
                    }
                }
            }
            catch(Exception) { }

            return result;
        }
        private string _deliveryText = String.Empty;

        /// <summary>
        /// The setter compares the email type of the old and new delivery. Changing from email to
        /// another type removes the email text from recipients, CC and BCC. Changing from another
        /// type to email adds it, but only when the recipient-block setting contains "e". Other
        /// changes only store the value.
        /// </summary>
        public string DeliveryText
        {
            get { return _deliveryText; }
            set
            {
                bool? oldDeliveryIsEmail = false;
                bool? newDeliveryIsEmail = false;
                oldDeliveryIsEmail = BaseUtils.DeliveryIsEmailType(_deliveryText);
                newDeliveryIsEmail = BaseUtils.DeliveryIsEmailType(value);
                _deliveryText = value;

                // Only a real change of email type triggers an update. Going from email to email,
                // or from one non-email delivery to another, leaves the text alone.
                bool removeRecipientEmails = oldDeliveryIsEmail is true && newDeliveryIsEmail is false;
                bool addRecipientEmails = oldDeliveryIsEmail is false && newDeliveryIsEmail is true;

                if (removeRecipientEmails)
                {
                    PaneDTO paneDTO = new PaneDTO
                    {
                        Recipients = this.textBoxRecipients.Text,
                    };

                    // TrimEmails rewrites paneDTO.Recipients in place, and the result is copied
                    // back into the box.
                    TaskPaneUtil.TrimEmails(paneDTO);

                    this.textBoxRecipients.Text = paneDTO.Recipients;
                    // Each pair links a CC line to the contact it came from, or has a null key for
                    // lines without a known contact. Those lines are kept unchanged.
                    var addedCCRecipients = Utils.GetAddedRecipientsToBCCOrCCCorespondence(AddedCCRecipients, textBoxCC.Text);
                    var addedBCCRecipients = Utils.GetAddedRecipientsToBCCOrCCCorespondence(AddedBCCRecipients, textBoxBCC.Text);
                    List<string> newCCLines = new List<string>();
                    foreach (var pair in addedCCRecipients)
                    {
                        if (pair.Key != null)
                        {
                            newCCLines.Add(Utils.RemoveEmailFromCCOrBCCRecipient(pair.Value, pair.Key));
                        }
                        else
                        {
                            newCCLines.Add(pair.Value);
                        }
                    }
                    this.textBoxCC.Text = string.Join("\r\n", newCCLines);

                    List<string> newBCCLines = new List<string>();
                    foreach (var pair in addedBCCRecipients)
                    {
                        if (pair.Key != null)
                        {
                            newBCCLines.Add(Utils.RemoveEmailFromCCOrBCCRecipient(pair.Value, pair.Key));
                        }
                        else
                        {
                            newBCCLines.Add(pair.Value);
                        }
                    }
                    this.textBoxBCC.Text = string.Join("\r\n", newBCCLines);
                }

                // Adding emails requires the recipient-block setting to contain "e". Removal, by
                // contrast, does not check this setting.
                if (addRecipientEmails && includeContactInformationRecipientBlock.ToLower().Contains("e"))
                {
                    // The attention text is folded into the correspondence, so contacts that were
                    // moved to the attention line are still matched with their blocks.
                    var addedRecipients = Utils.GetAddedRecipientsToRecipientsCorespondence(AddedRecipients, Utils.GetAttentionToRecipientCorrespondence(textBoxRecipients.Text, textBoxAttention.Text, AddedRecipients));
                    var newRecipientLines = new List<string>();
                    foreach (var pair in addedRecipients)
                    {
                        // A block is left as it is when it has no contact, the contact has no
                        // email, or the block already contains that email, which prevents
                        // duplicates when the delivery changes repeatedly.
                        if (pair.Key == null || string.IsNullOrWhiteSpace(pair.Key.Email) || pair.Value.Contains(pair.Key.Email))
                        {
                            newRecipientLines.Add(pair.Value);
                        }
                        else
                        {
                            String newRecipientLine = null;
                            var recipientEmail = pair.Key.Email;
                            if (!string.IsNullOrWhiteSpace(recipientBlocksEmailLabel))
                            {
                                // The leading "\v \v" puts a line holding a single space between
                                // the block and the email line.
                                newRecipientLine = "\v \v" + recipientBlocksEmailLabel.Replace(' ', '\xa0') + " " + recipientEmail;
                            }
                            else
                            {
                                newRecipientLine = "\v \v" + recipientEmail;
                            }
                            newRecipientLines.Add(pair.Value + newRecipientLine);
                        }
                    }
                    // The blocks are rebuilt and joined with blank lines, which replaces the whole
                    // recipient text.
                    textBoxRecipients.Text = string.Join("\r\n\r\n", newRecipientLines);

                    var addedCCRecipients = Utils.GetAddedRecipientsToBCCOrCCCorespondence(AddedCCRecipients, textBoxCC.Text);
                    var addedBCCRecipients = Utils.GetAddedRecipientsToBCCOrCCCorespondence(AddedBCCRecipients, textBoxBCC.Text);
                    List<string> newCCLines = new List<string>();
                    foreach (var pair in addedCCRecipients)
                    {
                        if (pair.Key != null)
                        {
                            newCCLines.Add(Utils.AddEmailToCCOrBCCRecipient(pair.Value, pair.Key, recipientBlocksEmailLabel));
                        }
                        else
                        {
                            newCCLines.Add(pair.Value);
                        }
                    }
                    this.textBoxCC.Text = string.Join("\r\n", newCCLines);

                    List<string> newBCCLines = new List<string>();
                    foreach (var pair in addedBCCRecipients)
                    {
                        if (pair.Key != null)
                        {
                            newBCCLines.Add(Utils.AddEmailToCCOrBCCRecipient(pair.Value, pair.Key, recipientBlocksEmailLabel));
                        }
                        else
                        {
                            newBCCLines.Add(pair.Value);
                        }
                    }
                    this.textBoxBCC.Text = string.Join("\r\n", newBCCLines);
                }
            }
        }

        /// <summary>
        /// Moves the dragged author to the drop target's position. The source index is removed
        /// first and then inserted at the target's original index. For example, with rows A, B and
        /// C, dragging A onto C gives B, C, A.
        /// </summary>
        private void Grid_Drop(object sender, DragEventArgs e)
        {
            int? param = e.Data.GetData("Source") as int?;
            if (param != null)
            {
                int targetIdx = this.Authors.IndexOf((sender as Grid).DataContext as AuthorDTO);
                int sourceIdx = param.Value;
                AuthorDTO sourceItem = this.Authors[sourceIdx];
                this.Authors.RemoveAt(sourceIdx);
                this.Authors.Insert(targetIdx, sourceItem);
            }
        }

        /// <summary>
        /// Inserts a blank author right after the row whose button was clicked, or at the end when
        /// that row cannot be found.
        /// </summary>
        private void MainContAdd_Click(object sender, RoutedEventArgs e)
        {
            var selectedItem = (sender as Button).DataContext as AuthorDTO;
            var newItem = new AuthorDTO();
            if (selectedItem != null)
            {
                int idx = Authors.IndexOf(selectedItem);
                if (idx >= 0)
                {
                    Authors.Insert(idx + 1, newItem);
                    return;
                }
            }
            Authors.Add(newItem);
        }

        /// <summary>
        /// Removes the clicked row and adds a blank one back when none remain, so at least one
        /// author row stays.
        /// </summary>
        private void MainContRem_Click(object sender, RoutedEventArgs e)
        {
            var delItem = ((sender as Button).DataContext as AuthorDTO);
            if (delItem != null)
            {
                Authors.Remove(delItem);
                if (Authors.Count == 0)
                {
                    Authors.Add(new AuthorDTO());
                }
            }
        }

        /// <summary>
        /// The chosen author replaces the clicked row at the same index, which keeps the order of
        /// the rows. Cancelling changes nothing.
        /// </summary>
        private void buttonFindAuthor_Click(object sender, RoutedEventArgs e)
        {
            var selectAuthor = new SelectAuthor_WPF();
            selectAuthor.ShowDialog();
            if (selectAuthor.ResultOk)
            {
                var idx = (sender as Button).DataContext as AuthorDTO;
                if (idx != null)
                {
                    int newAuthorIndex = Authors.IndexOf(idx);
                    if (newAuthorIndex >= 0)
                    {
                        Authors.RemoveAt(newAuthorIndex);
                        Authors.Insert(newAuthorIndex, selectAuthor.SelectedAuthor);
                    }
                }
            }
        }

        /// <summary>
        /// Holding the left button starts a background wait of 500 ms. The button state is then
        /// checked again on the UI thread through the captured dispatcher before a move drag
        /// starts, carrying the author's index under "Source" for Grid_Drop.
        /// </summary>
        private void dragButton_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(500);
                    dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        if (e.LeftButton == MouseButtonState.Pressed)
                        {
                            var data = new DataObject();
                            data.SetData("Source", this.Authors.IndexOf((sender as Button).DataContext as AuthorDTO));
                            try
                            {
                                // Any exception from starting the drag is ignored, and the event
                                // is still marked as handled.
                                DragDrop.DoDragDrop(sender as DependencyObject, data, DragDropEffects.Move);
                            }
                            catch (Exception) { }
                            e.Handled = true;
                        }
                    }), null);
                }, CancellationToken.None);
            }
        }

        /// <summary>
        /// Forwards to the inner data-fill control, if there is one.
        /// </summary>
        public void UpdateCustomFields()
        {
            (MainContentControl.Content as DataFillInnerUserControl)?.UpdateCustomFields();
        }
    }
}
