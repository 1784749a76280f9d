/*
 * Builds the task pane for filling in a label document. The constructor reads the label grid size
 * from the active Word document, loads settings (closings, salutations, enclosures, office
 * locations, field validation rules) and prefills the fields through LoadAnswers. The user then
 * edits recipients, authors, the assistant and the letter fields. CreateRecipientText builds
 * recipient text from picked contacts, and the first recipient row drives the salutation
 * suggestions. OK checks the start label against the grid, gathers every input into a PaneDTO
 * through GetPaneDTO, changes the letterhead when the office location changed, inserts the labels
 * and saves the answers. AddedRecipients, Authors and the enclosure flags are shared by several
 * handlers, and answers loaded from a file can be kept for later panes through the static
 * DataFillAnswers.RetainedAnswers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SoldeTo.Common;
using SoldeTo.Common.General;
using SoldeTo.Common.Language;
using SoldeTo.VSTOAuthor;
using SoldeTo.Windows;
using SoldeTo.Util;
using System.Threading;
using SoldeTo.DataSource;
using SoldeTo.MultiLanguage;
using System.Windows.Threading;
using SoldeTo.Common.Models;
using SoldeTo.Common.DTOs;
using SoldeTo.TaskPaneControls.WordDa.AnswersLoadSave;
namespace SoldeTo.TaskPaneControls.WordDa
{
    public partial class TemplateLabelUserControl : UserControl, IRefreshData, INotifyPropertyChanged
    {
        #region Members
        /// <summary>
        /// Captured in the constructor so the delayed drag start in dragButton_PreviewMouseMove can
        /// get back onto the UI thread from its background task.
        /// </summary>
        private Dispatcher dispatcher;
        private DataSourceValues dataSourceValues;
        /// <summary>
        /// Office location that was last applied. buttonOK_Click changes the letterhead only when
        /// this and the current selection are both set and differ, so while it is null no
        /// letterhead change happens.
        /// </summary>
        private int? previousOfficeLocationId;
        public ObservableCollection<AuthorDTO> Authors { get; set; }
        private AuthorDTO Assistant;
        /// <summary>
        /// Contacts whose text was put into the recipients box. CreateRecipientText appends to it,
        /// the recipients TextChanged handler prunes it, LoadAnswers replaces it, and it goes to
        /// the contact picker and into the PaneDTO.
        /// </summary>
        private List<SelectedContact> AddedRecipients { get; set; }
        /// <summary>
        /// The two label grid dimensions. Their product is the number of labels, so with 3 and 10
        /// the start label must be 1 to 30.
        /// </summary>
        public KeyValuePair<int, int> Cells { get; set; }
        public Microsoft.Office.Interop.Word.Range Selection { get; set; }
        private List<string> DefaultSalutations { get; set; }
        private List<string> DefaultExcludedSalutations { get; set; }
        private List<string> Salutations { get; set; }
        public List<string> ClosingStatements { get; private set; }
        public int DefaultClosingIndex { get; private set; }
        /// <summary>
        /// Text placed after the closing. It comes from the ClosingEndChar setting, or "," when
        /// that setting is missing.
        /// </summary>
        private string closingEndChar;
        /// <summary>
        /// Whether the enclosure count was above one at the last check. ChangeEnclosuresIfNeeded
        /// compares against it to see the count cross between singular and plural.
        /// </summary>
        private bool enclosureIsPlural = false;
        private EnclosureSettings enclosures;
        /// <summary>
        /// Raised while comboBoxEnclosures_SelectionChanged sets the number itself, so
        /// ChangeEnclosuresIfNeeded does not pick the enclosure again in response.
        /// </summary>
        private bool doNotChangeSelectedEnclosure = false;
        /// <summary>
        /// True from a left mouse press on the number control until its next value change or mouse
        /// up. Clicked changes update the enclosure at once, while typed values wait for focus
        /// loss.
        /// </summary>
        private bool enclosureIsClicking = false;
        /// <summary>
        /// Pairs each validated control with the validation function name taken from the
        /// FieldsRequiringValidation setting. Control_LostKeyboardFocus looks up the sender here.
        /// </summary>
        public List<KeyValuePair<Control, string>> FieldFunctionList { get; private set; }
        /// <summary>
        /// Answers last loaded from a file. RetainAnswers_Click copies them into the static
        /// retained slot.
        /// </summary>
        private DataFillAnswers LoadedAnswers { get; set; }
        #endregion
        #region Properties
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool HasAuthorRepeatBlock { get; set; } = false;
        public bool AnswersFound { get; set; }
        public int ControlsFound
        {
            // Forwards to the hosted data-fill control. Gives 0 when the content is not that
            // control.
            get { return (MainContentControl.Content as DataFillInnerUserControl)?.ControlsFound ?? 0; }
        }
        public bool ShowingQuestions
        {
            get
            {
                // False when the content or its view model is not the expected type.
                return (((MainContentControl.Content as DataFillInnerUserControl)?.DataContext as Common.Models.ViewModels.DataFillViewModel)?.ShowingQuestions) ?? false;
            }
        }
        private bool hasNrOfLabelCopiesUDKeyboardFocus = false;
        public bool AnyFieldFound { get; set; }
        public bool OfficeLocationFound { get; set; }
        /// <summary>
        /// The panel whose children OrderFields reorders.
        /// </summary>
        public Panel ParentControl => FieldContainer;

        /// <summary>
        /// Raises PropertyChanged so bindings can react. The got-focus and lost-focus handlers of
        /// NrOfLabelCopiesUD set it.
        /// </summary>
        public bool HasNrOfLabelCopiesUDKeyboardFocus
        {
            get { return hasNrOfLabelCopiesUDKeyboardFocus; }
            set
            {
                hasNrOfLabelCopiesUDKeyboardFocus = value;
                OnPropertyChanged(nameof(HasNrOfLabelCopiesUDKeyboardFocus));
            }
        }
        private bool justCreated = false;
        /// <summary>
        /// Setting this to true snapshots the office location currently selected as the original.
        /// GetPaneDTO later compares the current selection with that snapshot.
        /// </summary>
        public bool JustCreated
        {
            get => justCreated;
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
        /// Office location treated as original. GetPaneDTO sends it only while the selection still
        /// equals it, and sends -1 otherwise.
        /// </summary>
        private int? originalLocationDropdownSelection = null;
        /// <summary>
        /// Set at the end of the constructor and cleared after the first OK of a just-created pane,
        /// so the selection is restored only once.
        /// </summary>
        private bool firstTimePressedOK = false;
        #endregion
        #region Constructors
        /// <summary>
        /// The order of steps matters here. The inner data-fill control must exist before
        /// LoadAnswers and ApplyValues reach it. The closing list must be built before the default
        /// index is looked up in it. The default salutations must be set before GetSalutations
        /// falls back to them. All combo boxes are filled before LoadAnswers selects values in
        /// them.
        /// </summary>
        public TemplateLabelUserControl()
        {
            InitializeComponent();
            // Lets RTF pastes into the recipients box be reshaped by OnRecipientsPaste.
            DataObject.AddPastingHandler(textBoxRecipients, OnRecipientsPaste);
            // Hosts the custom fields. LoadAnswers, SaveAnswersFile_Click and the retained-answer
            // step reach it through MainContentControl.Content.
            var fillInnerUserControl = new DataFillInnerUserControl(false, true, false, false, false, this, 0, null);
            MainContentControl.Content = fillInnerUserControl;
            // When both dimensions are at most 1, a second lookup that ignores the recipient is
            // tried. In that case the "use first recipient" field is hidden and the label-copies
            // field is shown.
            Cells = DocumentUtils.GetLabelTemplatePositions(ThisAddIn.Instance.Application.ActiveDocument);
            if (Cells.Key <= 1 && Cells.Value <= 1)
            {
                Cells = DocumentUtils.GetLabelTemplatePositionsWithoutRecipient(ThisAddIn.Instance.Application.ActiveDocument);
                UseFirstField.Visibility = Visibility.Collapsed;
                NrOfLabelsField.Visibility = Visibility.Visible;
            }
            // Checked again after the fallback lookup. A grid of at most one cell leaves no start
            // position to choose, so the start-at field is hidden.
            if (Cells.Key <= 1 && Cells.Value <= 1)
            {
                StartAtField.Visibility = Visibility.Collapsed;
                NrOfLabelsField.Visibility = Visibility.Visible;
            }
            AddedRecipients = new List<SelectedContact>();
            // Makes Authors and HasNrOfLabelCopiesUDKeyboardFocus available to the XAML bindings.
            this.DataContext = this;
            SettingsManager.PopulateComboboxWithHandlingOptions(comboBoxHandling);
            SettingsManager.PopulateComboboxWithDeliveryOptions(comboBoxDelivery);
            Utils.UpdateCurrentCultureShortDateFormat();
            dateTimePickerDate.SelectedDate = DateTime.Today;
            dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            HasAuthorRepeatBlock = Utils.DocumentHasAuthorRepeatBlock(ThisAddIn.Instance.Application.ActiveDocument);
            Authors = new ObservableCollection<AuthorDTO>();
            var currentAuthor = ManageUsers.CurrentAuthor;
            // The list always starts with one entry, an empty AuthorDTO when there is no current
            // author, so the author rows are never empty.
            Authors.Add(currentAuthor?.ToAuthorDTO() ?? new AuthorDTO());
            // UpdateDefaultClosingIndex searches ClosingStatements, so these three calls must run
            // in this order.
            UpdateClosingStatements();
            UpdateDefaultClosingIndex();
            UpdateClosingEndChar();
            InitFieldValidation();
            var assistantId = AdminPanelWebApi.GetCurrentAsistantId();
            // The assistant is prefilled only for a positive id that resolves to an author.
            if (assistantId > 0)
            {
                var currentAssistant = AdminPanelWebApi.GetAuthor(assistantId, Microsoft.Office.Core.MsoLanguageID.msoLanguageIDNone);
                if (currentAssistant != null)
                {
                    Assistant = currentAssistant.ToAuthorDTO();
                    textBoxAssistant.Text = Assistant?.FirstName + " " + Assistant?.LastName;
                }
            }
            comboBoxOfficeLocation.ItemsSource = Utils.GetLocationsForCombobox();
            // Fallback lists used by GetSalutations and GetSalutationsToExclude when their
            // settings are empty.
            DefaultSalutations = new List<string> { "Counsel", "Mr.", "Ms.", "Mrs.", "Mr/Ms.", "Mr/Mrs.", "Mx.", "Madame", "Mesdames", "Sir", "Sirs", "Sir/Madame", "Sirs/Mesdames" };
            DefaultExcludedSalutations = new List<string> { "Counsel", "Sir", "Madame", "Sir/Madame", "Sirs/Mesdames", "Sirs", "Mesdames" };
            Salutations = GetSalutations();
            comboBoxSalutation.ItemsSource = Salutations;
            // The office location comes from the author's setting. Otherwise it is the office of
            // the company from the author's settings or from the template. A missing or zero
            // company leaves -1, and then nothing is selected.
            var locationId = -1;
            var currentAuthorSettings = ManageUsers.CurrentAuthorSettings;
            if (currentAuthorSettings.LocationId.HasValue)
            {
                locationId = currentAuthorSettings.LocationId.Value;
            }
            else
            {
                var companyId = currentAuthorSettings.CompanyId ?? DocumentPropertyUtil.GetTemplateCompanyID();
                if (companyId.HasValue && companyId != 0)
                {
                    locationId = BaseUtils.GetCompanyOfficeId(AdminPanelWebApi.GetCompanyDetails(companyId.Value, Microsoft.Office.Core.MsoLanguageID.msoLanguageIDNone));
                }
            }
            if (locationId >= 0)
            {
                comboBoxOfficeLocation.SelectedValue = locationId;
            }
            // In AllWithNone, index 0 is the entry that GetPaneDTO sends as no enclosure.
            enclosures = Utils.GetEnclosureList();
            if (enclosures != null)
            {
                comboBoxEnclosures.ItemsSource = enclosures.AllWithNone;
                comboBoxEnclosures.SelectedIndex = 0;
            }
            // Restores the last saved checkbox state, true by default. buttonOK_Click saves it
            // under the same keys.
            checkBoxIncludeAuthorFax.IsChecked = CheckboxStatePreserver.LoadValue("IncludeAuthorFax", "IncludeAuthorFax", true);
            OrderFields();
            // Runs after every combo box has its items, so the saved values can be selected.
            LoadAnswers(null, false);
            // Answers retained from an earlier file load are applied to every new pane, and the
            // button to drop them is shown.
            if (DataFillAnswers.RetainedAnswers != null)
            {
                DropRetainedAnswers.Visibility = Visibility.Visible;
                (MainContentControl.Content as DataFillInnerUserControl)?.ApplyValues(DataFillAnswers.RetainedAnswers);
            }
            this.SizeChanged += TemplateLabelUserControl_SizeChanged;
            // Taken after LoadAnswers, so a loaded enclosure number of 3 starts the plural flag as
            // true.
            enclosureIsPlural = numericUpDownNumber.Value.HasValue && numericUpDownNumber.Value.Value > 1;
            firstTimePressedOK = true;
        }

        private void TemplateLabelUserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Lets the width the user chose for the pane be stored.
            CustomTaskPaneUtil.SaveTaskpaneWidthIfNeeded(e);
        }

        /// <summary>
        /// Reads the TaskPaneFieldOrder setting from the Letters group in the document's language
        /// and reorders the children of FieldContainer.
        /// </summary>
        public void OrderFields()
        {
            var fieldOrder = SettingsManager.GetSetting("TaskPaneFieldOrder", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            var orderer = new Util.TaskpaneFieldOrderer();
            orderer.OrderFields(fieldOrder, FieldContainer);
        }
        #endregion
        #region Methods
        /// <summary>
        /// The setting holds entries split by ';', each one a field name and a function name split
        /// by ','. Entries with fewer than two parts or an unknown field name are skipped, and
        /// parts after the second are ignored. Each matched control gets a lost-focus check.
        /// </summary>
        private void InitFieldValidation()
        {
            var fieldValidations = SettingsManager.GetSetting("FieldsRequiringValidation", "Letters", null, Microsoft.Office.Core.MsoLanguageID.msoLanguageIDNone);
            var validatedTaskpaneFiels = new List<KeyValuePair<Control, string>>();
            if (fieldValidations != null)
            {
                var fieldValidationEntries = fieldValidations.Split(';').Select(x => x.Trim()).ToList();
                foreach (var fieldValidationEntry in fieldValidationEntries)
                {
                    var keyValuePairFields = fieldValidationEntry.Split(',').Select(x => x.Trim()).ToList();
                    if (keyValuePairFields.Count > 1)
                    {
                        var control = TranslateFieldToControl(keyValuePairFields[0]);
                        if (control != null)
                        {
                            validatedTaskpaneFiels.Add(new KeyValuePair<Control, string>(control, keyValuePairFields[1]));
                            control.LostKeyboardFocus += Control_LostKeyboardFocus;
                        }
                    }
                }
            }

            FieldFunctionList = validatedTaskpaneFiels;
        }
        private void Control_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // A missing entry gives a default pair whose Value is null, so the handler does
            // nothing. A control that is neither a TextBox nor a ComboBox gives no value and is
            // not checked.
            var functionName = FieldFunctionList.Where(x => x.Key == sender as Control).FirstOrDefault().Value;
            if (functionName != null)
            {
                string fieldValue = null;
                if (sender is TextBox)
                {
                    fieldValue = (sender as TextBox).Text;
                }
                else if (sender is ComboBox)
                {
                    fieldValue = (sender as ComboBox).Text;
                }
                // Empty input is never validated, so a blank field is allowed.
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    if (!Utils.ValidateField(functionName, fieldValue))
                    {
                        // Translated texts, with the English text used as the fallback.
                        var message = LanguageManager.GetTranslation(912, "Input is invalid, please re-enter.");
                        var wndDialog = new VelvirenInformationWindow(message, LanguageManager.GetTranslation(913,
                            "Invalid Input"), WordDefaultIconType.ERROR, false);
                        wndDialog.ShowDialog();
                        // After the error dialog the bad value is cleared. A combo box also loses
                        // its selection, so the user must enter the value again.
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
        }

        /// <summary>
        /// Maps the field names used in the FieldsRequiringValidation setting to controls. The
        /// match is exact and case-sensitive, and any other name gives null.
        /// </summary>
        private Control TranslateFieldToControl(string fieldName)
        {
            switch (fieldName)
            {
                case "Recipient(s)":
                    return textBoxRecipients;
                case "Salutation":
                    return comboBoxSalutation;
                case "Our File Number":
                    return textBoxFileNumber;
                case "Their File Number":
                    return textBoxClientFileNumber;
                case "Delivery":
                    return comboBoxDelivery;
                case "Handling":
                    return comboBoxHandling;
                case "Attention":
                    return textBoxAttention;
                case "Office Location":
                    return comboBoxOfficeLocation;
                case "Re Line":
                    return textBoxReLine;
                case "Closing":
                    return comboBoxClosing;
                case "Enclosure(s)":
                    return comboBoxEnclosures;
                case "EnclosureNo":
                    return numericUpDownNumber;
                case "Start At":
                    return textBoxStartAtLabelNumber;
                default:
                    return null;
            }
        }
        /// <summary>
        /// With no Closings setting, six built-in strings are bound directly. Otherwise the setting
        /// is split on '|' when it contains one and on ',' when it does not, then unescaped and
        /// trimmed. The result is bound as pairs whose displayed Value shows "###" as a bullet
        /// while SelectedValue keeps the raw text, so "Regards###" shows "Regards⚫" but is stored
        /// as "Regards###".
        /// </summary>
        private void UpdateClosingStatements()
        {
            var closings = SettingsManager.GetSetting("Closings", "Glossary", null, MLanguageUtil.ActiveDocumentLanguage);
            if (closings == null)
            {
                ClosingStatements = new List<string> { "Yours truly", "Yours very truly", "Sincerely", "Regards", "Best regards", "Kindest regards" };
                comboBoxClosing.ItemsSource = ClosingStatements;
                return;
            }
            char splitSymbol;
            if (closings.Contains('|'))
            {
                splitSymbol = '|';
            }
            else
            {
                splitSymbol = ',';
            }
            ClosingStatements = SettingsManager.UnescapeCommaCharacter(closings.Split(splitSymbol)).Select(it => { return it.Trim(); }).ToList();
            var tuples = ClosingStatements.Select(x => new KeyValuePair<string, string>(x, x.Replace("###", "⚫"))).ToList();
            comboBoxClosing.ItemsSource = tuples;
            comboBoxClosing.DisplayMemberPath = "Value";
            comboBoxClosing.SelectedValuePath = "Key";
        }
        /// <summary>
        /// Looks for the author's DefaultClosing by exact match in ClosingStatements. If it is not
        /// found, the ClosingsDefaultIdx setting is used, with -1 as the default. An index past the
        /// end becomes -1, so with six closings a setting of 7 leaves nothing selected.
        /// </summary>
        private void UpdateDefaultClosingIndex()
        {
            var currentUser = ManageUsers.CurrentAuthor;
            if (!string.IsNullOrEmpty(currentUser?.DefaultClosing))
            {
                DefaultClosingIndex = ClosingStatements.IndexOf(currentUser.DefaultClosing);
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
        private void UpdateClosingEndChar()
        {
            closingEndChar = SettingsManager.GetSetting("ClosingEndChar", "Glossary", null, MLanguageUtil.ActiveDocumentLanguage);
            if (closingEndChar == null)
            {
                closingEndChar = ",";
            }
        }
        /// <summary>
        /// Works in one of three ways. When a DTO is given, as after a file load, it is applied
        /// directly. With null and fromDS set, the data-source answers are loaded, and the custom
        /// fields cached by an earlier call are applied. With null alone, a new DTO is built from
        /// the data source and overlaid with saved answers.
        /// </summary>
        public void LoadAnswers(PaneDTO paneDTO = null, bool fromDS=false)
        {
            if (paneDTO == null)
            {
                if (fromDS)
                {
                    paneDTO = TaskPaneUtil.GetDataSourceAnsweresDTO(TaskPaneUtil.LoadAnswers(null, null, false)).PaneDTO;
                    (MainContentControl.Content as DataFillInnerUserControl)?.ApplyDataSourceValues(dataSourceValues?.CustomFields);
                }
                else
                {
                    dataSourceValues = TaskPaneUtil.GetDataSourceAnsweresDTO(null);
                    paneDTO = TaskPaneUtil.GetNewPaneDTO(dataSourceValues);
                    paneDTO = TaskPaneUtil.LoadAnswers(paneDTO, null, false);
                    // When both data-source values and saved answers exist, the saved answers are
                    // kept and the LoadDS button lets the user apply the data source later.
                    // Otherwise the data-source custom fields are applied now.
                    if ((dataSourceValues?.PaneDTO != null) && TaskPaneUtil.AnswersFound)
                    {
                        LoadDS.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        (MainContentControl.Content as DataFillInnerUserControl)?.ApplyDataSourceValues(dataSourceValues?.CustomFields);
                    }
                }
            }
            if (paneDTO != null)
            {
                // With the attention field hidden, attention lines are moved into the recipient
                // text before it is shown.
                if (AttentionField.Visibility != Visibility.Visible)
                {
                    AddAttentionToRecipients(paneDTO);
                }
                AnswersFound = paneDTO.AnswersFound;
                textBoxFileNumber.Text = paneDTO.FileNumber;
                textBoxClientFileNumber.Text = paneDTO.ClientFileNumber;
                textBoxAttention.Text = paneDTO.Attention;
                textBoxReLine.Text = paneDTO.ReLine;
                // Recipient text is rebuilt from contacts only when the DTO has contacts but no
                // text. CreateRecipientText also appends to the current AddedRecipients, which the
                // DTO's list replaces further down.
                if (paneDTO.Recipients == null && paneDTO.AddedRecipients != null)
                {
                    var recipients = new List<string>();
                    CreateRecipientText(paneDTO.AddedRecipients, recipients);
                    textBoxRecipients.Text = string.Join("\r\n\r\n", recipients);
                }
                else
                {
                    TaskPaneUtil.TrimEmails(paneDTO);
                    textBoxRecipients.Text = paneDTO.Recipients;
                }

                dateTimePickerDate.SelectedDate = paneDTO.Date;
                numericUpDownNumber.Text = paneDTO.Number.ToString();
                AddedRecipients = paneDTO.AddedRecipients;
                textBoxStartAtLabelNumber.Text = paneDTO.StartAtLabelNumber.ToString();
                checkBoxUseFirstRecipient.IsChecked = paneDTO.UseFirstRecipient;
                // A list of authors wins over the single Author. When the DTO has neither, the
                // current Authors stay.
                if (paneDTO.Authors?.Count > 0)
                {
                    Authors.Clear();
                    foreach (var author in paneDTO.Authors.Select(x => x.ToAuthorDTO()))
                        Authors.Add(author);
                }
                else
                {
                    var firstAuthor = paneDTO.Author?.ToAuthorDTO();
                    if (firstAuthor != null)
                    {
                        Authors.Clear();
                        Authors.Add(firstAuthor);
                    }
                }

                // The assistant is replaced only when the DTO carries one. With both name parts
                // null, fullName is " ", so the text box is left as it was.
                var assistant = paneDTO.Assistant?.ToAuthorDTO();
                if (assistant != null)
                {
                    Assistant = assistant;
                    var fullName = assistant?.FirstName + " " + assistant?.LastName;
                    if (!string.IsNullOrWhiteSpace(fullName))
                    {
                        textBoxAssistant.Text = fullName;
                    }
                }

                Utils.SetComboBoxValue(comboBoxDelivery, paneDTO.Delivery);
                Utils.SetComboBoxValue(comboBoxHandling, paneDTO.Handling);
                Utils.SetComboBoxValue(comboBoxSalutation, paneDTO.Salutation);
                Utils.SetComboBoxValue(comboBoxClosing, paneDTO.Closing);
                Utils.SetComboBoxValue(comboBoxOfficeLocation, paneDTO.OfficeLocation);
                // When the DTO has an explicit location, it overrides the selection and becomes
                // the previous location, so a later OK changes the letterhead only if the user
                // picks another one.
                originalLocationDropdownSelection = paneDTO.OriginalOfficeLocationId;
                if (paneDTO.OfficeLocationId != null)
                {
                    comboBoxOfficeLocation.SelectedValue = paneDTO.OfficeLocationId.Value;
                    previousOfficeLocationId = paneDTO.OfficeLocationId;
                }
                Utils.SetComboBoxValue(comboBoxEnclosures, paneDTO.Enclosures);
                // The default closing follows the first author. With no author row, it follows the
                // current user, but only when that user has a positive id.
                if (Authors.FirstOrDefault() != null)
                {
                    Utils.SetDefaultClosing(Authors.FirstOrDefault(), comboBoxClosing);
                }
                else
                {
                    var currentUser = ManageUsers.CurrentAuthor;
                    if (currentUser?.Id > 0)
                    {
                        Utils.SetDefaultClosing(currentUser.ToAuthorDTO(), comboBoxClosing);
                    }
                }
                // The label-copies count is restored only when the DTO holds one.
                if (paneDTO.LabelCopies.HasValue)
                {
                    NrOfLabelCopiesUD.Value = paneDTO.LabelCopies.Value;
                }
            }
        }

        /// <summary>
        /// Pairs each recipient block with its attention line, then writes them back as one string.
        /// Each block becomes the attention line, a vertical tab and the recipient, and blocks are
        /// split by a blank line. For example, attention A with recipient R gives "A\vR". Attention
        /// is then cleared because it now lives inside Recipients.
        /// </summary>
        void AddAttentionToRecipients(PaneDTO paneDTO)
        {
            var normalized = Utils.GetAttentionToRecipientCorrespondence(paneDTO.Recipients, paneDTO.Attention, paneDTO.AddedRecipients);
            paneDTO.Recipients = string.Join("\r\n\r\n", normalized.Select(x => (x.Value != null ? x.Value + "\v" : string.Empty) + x.Key));
            paneDTO.Attention = string.Empty;
        }
        #endregion
        #region Events
        /// <summary>
        /// The start label is checked only when the first-recipient box is unchecked and the grid
        /// is non-empty. With a 3 by 10 grid, "31", "0" and "abc" are all rejected. When the check
        /// is skipped and parsing fails, StartAtLabelNumber becomes 0.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            var startAtLabelValid = int.TryParse(textBoxStartAtLabelNumber.Text, out var startAtLabelValue);
            if ((checkBoxUseFirstRecipient.IsChecked==false) && (Cells.Key * Cells.Value > 0) && (!startAtLabelValid || startAtLabelValue <= 0 || startAtLabelValue > Cells.Key * Cells.Value))
            {
                Message_WPF wnd = new Message_WPF(string.Format("Please enter a \"Start at Label Number\" value between 1 and {0}.", Cells.Key * Cells.Value));
                wnd.ShowDialog();
                return;
            }

            var paneDTO = GetPaneDTO();
            paneDTO.StartAtLabelNumber = startAtLabelValue;

            bool documentChanged = false;
            // The letterhead is changed only when the selected location and the previous location
            // are both set and differ. Its result tells the insert step whether the document
            // changed.
            if (comboBoxOfficeLocation.SelectedValue as int? != null && previousOfficeLocationId != null && comboBoxOfficeLocation.SelectedValue as int? != previousOfficeLocationId)
            {
                var letterheadChanger = new Letterhead.ExistingLetterhead();
                documentChanged = letterheadChanger.ChangeLetterhead((int)(comboBoxOfficeLocation.SelectedValue as int?));
            }
            // Updated even when no letterhead change ran, so the next OK compares against this
            // selection.
            previousOfficeLocationId = comboBoxOfficeLocation.SelectedValue as int?;

            (MainContentControl.Content as DataFillInnerUserControl)?.OnUpdateButtonClick();

            // Inserts the labels from the DTO, then adds prompts for any closings the insert
            // found.
            PaneUtils.InsertLabelTemplateDTO(ThisAddIn.Instance.Application.ActiveDocument, paneDTO, documentChanged);
            Utils.AddPromptInClosing(PaneUtils.ClosingsFound, null, null);
            // Only the first OK of a pane flagged as just created restores the earlier document
            // selection.
            if (JustCreated && firstTimePressedOK)
            {
                CustomTaskPaneUtil.TryRestoreSelection(this);
                firstTimePressedOK = false;
            }
            // Saves the answers and the fax checkbox state, then gives focus back to the document
            // window.
            TaskPaneUtil.SaveAnswers(paneDTO);
            CheckboxStatePreserver.SaveValue("IncludeAuthorFax",
                "IncludeAuthorFax", checkBoxIncludeAuthorFax.IsChecked.GetValueOrDefault());
            ThisAddIn.Instance.Application.ActiveDocument.Activate();
            ThisAddIn.Instance.Application.ActiveDocument.ActiveWindow.SetFocus();
        }
        /// <summary>
        /// Reads every control into a new PaneDTO. A Number that does not parse becomes 0. Authors
        /// with a blank DisplayName, such as rows added empty, are skipped, and the others are
        /// fetched again by Id in the document language. With no assistant set, an empty DTO is
        /// sent. Combo values prefer a string SelectedValue and fall back to the typed text, so
        /// free text is kept.
        /// </summary>
        private PaneDTO GetPaneDTO()
        {
            int.TryParse(numericUpDownNumber.Text, out var number);
            var locale = MLanguageUtil.ActiveDocumentLanguage;
            var authors = new List<AuthorWithPathsDTO>();
            foreach (AuthorDTO x in Authors)
            {
                if (!string.IsNullOrWhiteSpace(x.DisplayName))
                {
                    authors.Add(AdminPanelWebApi.GetAuthor(x.Id, locale));
                }
            }
            var assistant = Assistant == null ? new AuthorWithPathsDTO() : AdminPanelWebApi.GetAuthor(Assistant.Id, locale);
            // Recipient line breaks become vertical tabs here. Enclosure index 0 becomes null.
            // OriginalOfficeLocationId is -1 once the selection differs from the original.
            // LabelCopies is sent only while its field is visible.
            var paneDTO = new PaneDTO
            {
                FileNumber = textBoxFileNumber.Text,
                ClientFileNumber = textBoxClientFileNumber.Text,
                Handling = comboBoxHandling.SelectedValue is string ? comboBoxHandling.SelectedValue as string : comboBoxHandling.Text,
                Authors = authors,
                Assistant = assistant,
                Attention = textBoxAttention.Text,
                ReLine = textBoxReLine.Text,
                Closing = comboBoxClosing.SelectedValue is string ? comboBoxClosing.SelectedValue as string : comboBoxClosing.Text,
                ClosingEndChar = closingEndChar,
                CompanyId = DocumentPropertyUtil.GetTemplateCompanyID(),
                Recipients = textBoxRecipients.Text.Replace("\r\n", "\v"),
                Enclosures = comboBoxEnclosures.SelectedIndex == 0 ? null : (comboBoxEnclosures.SelectedValue is string ? comboBoxEnclosures.SelectedValue as string : comboBoxEnclosures.Text),
                Number = number,
                IncludeAuthorFax = checkBoxIncludeAuthorFax.IsChecked.GetValueOrDefault(),
                Salutation = comboBoxSalutation.Text,
                FileNumberTagSetting = SettingsManager.GetSetting("FileNoTag", "Letters", null, MLanguageUtil.ActiveDocumentLanguage),
                Date = dateTimePickerDate.SelectedDate ?? DateTime.Today,
                OrdinalFirstDayOfMonth = SettingsManager.GetSetting("OrdinalFirstDayOfMonth", "Letters", "", MLanguageUtil.ActiveDocumentLanguage),
                OriginalOfficeLocationId = comboBoxOfficeLocation.SelectedValue as int? == originalLocationDropdownSelection ? originalLocationDropdownSelection : -1,
                OfficeLocationId = comboBoxOfficeLocation.SelectedValue as int?,
                UseFirstRecipient = checkBoxUseFirstRecipient.IsChecked.GetValueOrDefault(),
                Delivery = comboBoxDelivery.SelectedValue is string ? comboBoxDelivery.SelectedValue as string : comboBoxDelivery.Text,
                AddedRecipients = AddedRecipients,
                IncludeContactInformationDeliverySetting = SettingsManager.GetSetting("IncludeContactInformationDelivery", "Letters", null, MLanguageUtil.ActiveDocumentLanguage),
                LabelCopies = NrOfLabelsField.Visibility == Visibility.Visible ? (int?)NrOfLabelCopiesUD.Value : null
            };
            paneDTO = MLanguageUtil.ApplyDateSettings(paneDTO);
            // The separators include "\v\v" because line breaks were already turned into vertical
            // tabs. "A\v\vB" splits into two blocks, and with more than one block the attention
            // label setting replaces AttentionTranslation, falling back to its current value.
            var recipientsArr = paneDTO.Recipients.Trim().Split(new[] { "\r\n\r\n", "\r\r", "\n\n", "\v\v" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (recipientsArr.Count > 1)
            {
                paneDTO.AttentionTranslation = SettingsManager.GetSetting("AttentionLineLabel", "Letters", paneDTO.AttentionTranslation, MLanguageUtil.ActiveDocumentLanguage);
            }
            paneDTO.AnswersFound = AnswersFound;
            return paneDTO;
        }
        /// <summary>
        /// Blocks any typed text that contains a non-digit. Empty text matches the pattern.
        /// </summary>
        private void numericUpDownNumber_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var regex = new Regex("^[0-9]*$");
            if (!regex.IsMatch(e.Text))
            { e.Handled = true; }
        }
        private void buttonToday_Click(object sender, EventArgs e)
        {
            dateTimePickerDate.SelectedDate = DateTime.Today;
        }
        private void buttonFindAssistant_Click(object sender, EventArgs e)
        {
            // The assistant and its text box change only when the dialog ends with OK.
            var selectAssistantControl = new SelectAuthor_WPF();
            selectAssistantControl.ShowDialog();
            if (selectAssistantControl.ResultOk)
            {
                Assistant = selectAssistantControl.SelectedAuthor;
                textBoxAssistant.Text = Assistant.FirstName + " " + Assistant.LastName;
            }
        }
        /// <summary>
        /// Opens the contact picker with the current contacts. On OK, contacts the user removed are
        /// taken out of both text boxes and text is built for the chosen ones. New text replaces a
        /// blank box, or is added after a blank line.
        /// </summary>
        private void buttonFindRecipients_Click(object sender, EventArgs e)
        {
            var importContacts = new ImportContacts_WPF(RecipientType.InternalAndExternal, AttentionField.Visibility == Visibility.Visible, DataGridSelectionMode.Extended,
                null, AddedRecipients, true, true, true, true, false);
            importContacts.ShowDialog();
            var recipients = new List<string>();
            if (importContacts.ResultOk)
            {
                BaseUtils.RemoveContactsFromTextBoxes(importContacts.RemovedContacts, textBoxRecipients, textBoxAttention, AddedRecipients, true);
                CreateRecipientText(importContacts.SelectedContacts, recipients, importContacts.JobTitleVisibility, importContacts.CompanyNameVisibility, importContacts.DepartmentVisibility);
            }
            var text = String.Join("\r\n\r\n", recipients.ToArray());
            if (textBoxRecipients.Text.Trim().IsEmpty())
            {
                textBoxRecipients.Text = text;
            }
            else
            {
                textBoxRecipients.Text += "\r\n\r\n" + text;
            }
        }
        /// <summary>
        /// Builds one text block per contact and appends each contact that gives any rows to
        /// AddedRecipients. Contacts marked IsSelected are attention contacts: their name and title
        /// rows are left out of the block. When the contact still has rows, such as a company or
        /// address, its attention line goes to the attention box. With no other rows, its name,
        /// title and department rows become the block instead.
        /// </summary>
        private void CreateRecipientText(List<SelectedContact> selectedContacts, List<string> recipients, JobTitleVisibility jobTitleVisibility = JobTitleVisibility.Non, bool companyNameVisibility = true, bool departmentVisibility = false)
        {
            foreach (var contact in selectedContacts)
            {
                var recipientRows = new List<string>();
                var recipientsRow = new List<string>();
                // Decides whether the department row goes before or after the company row.
                var departmentsAfterCompanyName = SettingsManager.GetSettingAsBool("RecipientDepartmentAfterCompany",
                                "Letters", false, Microsoft.Office.Core.MsoLanguageID.msoLanguageIDNone);
                if (!contact.Prefix.IsEmpty())
                {
                    recipientsRow.Add(contact.Prefix);
                }
                if (!contact.FirstName.IsEmpty())
                {
                    recipientsRow.Add(contact.FirstName);
                }
                if (!contact.LastName.IsEmpty())
                {
                    recipientsRow.Add(contact.LastName);
                }
                if (!contact.Suffix.IsEmpty())
                {
                    recipientsRow.Add(contact.Suffix);
                }
                // Joins the non-empty name parts with spaces. Prefix "Dr.", first "A" and last "B"
                // give "Dr. A B", or "Dr. A B, T" when a job title T goes on the same row.
                var recipientString = String.Join(" ", recipientsRow.ToArray());
                if (jobTitleVisibility == JobTitleVisibility.Same_Row && !String.IsNullOrEmpty(contact.JobTitle))
                {
                    recipientString = recipientString + ", " + contact.JobTitle;
                }
                if (!contact.IsSelected && !String.IsNullOrEmpty(recipientString))
                {
                    recipientRows.Add(recipientString);
                }
                if (!contact.IsSelected && !contact.JobTitle.IsEmpty() && jobTitleVisibility == JobTitleVisibility.First_Row)
                {
                    recipientRows.Add(contact.JobTitle);
                }
                if (!contact.IsSelected && !contact.Department.IsEmpty() && departmentVisibility && !departmentsAfterCompanyName)
                {
                    recipientRows.Add(contact.Department);
                }
                // The company shown is the one flagged default, since true sorts first, or else
                // the first listed. The single CompanyName is used only when the list is empty.
                if (companyNameVisibility)
                {
                    var companies = contact.Companies;
                    if (companies != null && companies.Count > 0)
                    {
                        var companyName = companies.OrderByDescending(x => x.IsDefault).FirstOrDefault();
                        if (companyName != null && !String.IsNullOrEmpty(companyName.Name))
                        {
                            recipientRows.Add(companyName.Name);
                        }
                    }
                    else if (!String.IsNullOrWhiteSpace(contact.CompanyName))
                    {
                        recipientRows.Add(contact.CompanyName);
                    }
                }
                // The department after the company is added for attention contacts too, because
                // there is no IsSelected check here.
                if (!contact.Department.IsEmpty() && departmentVisibility && departmentsAfterCompanyName)
                {
                    recipientRows.Add(contact.Department);
                }
                // Address lines are joined with CRLF inside the block, and only when the first
                // address line is present.
                var address = BaseUtils.GetAuthorAddress(contact);
                if (address != null && !String.IsNullOrWhiteSpace(address.Address1))
                {
                    recipientRows.Add(String.Join("\r\n", address.LinesFormat));
                }
                if (contact.IsSelected)
                {
                    if (recipientRows.Count > 0)
                    {
                        textBoxAttention.Text += BaseUtils.GetTextToAddToAttentionLine(BaseUtils.GetAttentionLine(contact, jobTitleVisibility, departmentVisibility && !departmentsAfterCompanyName) + "\n", textBoxAttention.Text);
                    }
                    else
                    {
                        if (recipientsRow.Count > 0)
                        {
                            recipientRows.Add(recipientString);
                        }
                        if (!contact.JobTitle.IsEmpty() && jobTitleVisibility == JobTitleVisibility.First_Row)
                        {
                            recipientRows.Add(contact.JobTitle);
                        }
                        if (!contact.Department.IsEmpty() && departmentVisibility)
                        {
                            recipientRows.Add(contact.Department);
                        }
                    }
                }
                // Blocks are joined with CRLF here and split by blank lines by the callers.
                if (recipientRows.Count > 0)
                {
                    recipients.Add(string.Join("\r\n", recipientRows));
                    AddedRecipients.Add(contact);
                }
            }
        }
        /// <summary>
        /// TryParse sets the out value to 0 on failure, so the starting value of 1 only holds for
        /// valid text. The grid dialog then opens at position 0.
        /// </summary>
        private void buttonSelectStartAtLabelNumber_Click(object sender, EventArgs e)
        {
            var startPositionNumber = 1;
            Int32.TryParse(textBoxStartAtLabelNumber.Text, out startPositionNumber);
            var startingPosition = new LabelGridStartingPosition_WPF(Cells.Key, Cells.Value, startPositionNumber);
            startingPosition.ShowDialog();
            if (startingPosition.ResultOk)
            {
                textBoxStartAtLabelNumber.Text = startingPosition.SelectedPosition.ToString();
            }
        }

        /// <summary>
        /// Drops contacts whose text left the box, then takes the first row from the attention box
        /// when that is non-blank, or from the recipients box. All line breaks become vertical tabs
        /// first.
        /// </summary>
        private void TextBoxRecipients_TextChanged(object sender, TextChangedEventArgs e)
        {
            BaseUtils.RemoveRecipientsNotInTextBox(AddedRecipients, textBoxRecipients.Text, textBoxAttention.Text);
            var firstRow = BaseUtils.GetRecipientTextFirstRow(textBoxAttention.Text.Trim().Length > 0 ?
                textBoxAttention.Text.Replace("\r\n", "\v").Replace("\r", "\v").Replace("\n", "\v") : textBoxRecipients.Text.Replace("\r\n", "\v").Replace("\r", "\v").Replace("\n", "\v"));
            if (!String.IsNullOrEmpty(firstRow))
            {
                // Builds the suggestions. With first name F and last name "L1 L2", the list is F,
                // "F L1 L2", then "Mr. L2", "Mr. L1 L2" and "Mr. F L1 L2" for each salutation.
                // Excluded salutations such as "Sir" are added alone. A title parsed from the row
                // replaces the whole salutation list. When no recipient is parsed, the items stay
                // as they were.
                if (Salutations != null && Salutations.Count > 0)
                {
                    var recipient = BaseUtils.GetFirstRecipientFirstAndLastName(firstRow);
                    if (recipient != null)
                    {
                        var salutationList = new List<string>();
                        if (!string.IsNullOrEmpty(recipient.FirstName))
                        {
                            salutationList.Add(recipient.FirstName);
                        }
                        var excludedSalutations = GetSalutationsToExclude();
                        var salutations = !recipient.Title.IsEmpty() ? new List<string> { recipient.Title } : Salutations;
                        var fullName = (recipient.FirstName + " " + recipient.LastName).Trim();
                        if (!String.IsNullOrEmpty(fullName))
                        {
                            salutationList.Add(fullName);
                        }
                        foreach (var salutation in salutations)
                        {
                            if (excludedSalutations.Count > 0 && (excludedSalutations.Contains(salutation)))
                            {
                                salutationList.Add(salutation);
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(recipient.LastName))
                                {
                                    var salutes = recipient.LastName.Split(' ', '\t')
                                    .Where(split => !String.IsNullOrEmpty(split)).ToArray();
                                    if (salutes != null && salutes.Length > 0)
                                    {
                                        salutationList.Add(salutation + " " + salutes.LastOrDefault());
                                        if (salutes.Length > 1)
                                        {
                                            salutationList.Add(salutation + " " + recipient.LastName);
                                        }
                                    }
                                }
                                if (!String.IsNullOrEmpty(fullName))
                                {
                                    salutationList.Add(salutation + " " + fullName);
                                }
                            }
                        }
                        comboBoxSalutation.ItemsSource = salutationList;
                    }
                }
            }
            else
            {
                // An empty first row restores the full salutation list.
                comboBoxSalutation.ItemsSource = Salutations;
            }
        }
        /// <summary>
        /// Splits the Salutations setting on commas, unescapes and trims the parts. An empty or
        /// missing setting falls back to DefaultSalutations, which the constructor sets before
        /// calling this.
        /// </summary>
        private List<string> GetSalutations()
        {
            var salutationsList = new List<string>();
            var salutations = SettingsManager.GetSetting("Salutations", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            if (!String.IsNullOrEmpty(salutations))
            {
                salutationsList.AddRange(SettingsManager.UnescapeCommaCharacter(salutations.Split(',')).Select(x => x.Trim()).ToList());
            }
            else
            {
                salutationsList.AddRange(DefaultSalutations);
            }
            return salutationsList;
        }
        /// <summary>
        /// The same as GetSalutations for the SalutationsToExclude setting, with
        /// DefaultExcludedSalutations as the fallback. Salutations in this list are suggested
        /// without a name.
        /// </summary>
        private List<string> GetSalutationsToExclude()
        {
            var salutationsToExcludeList = new List<string>();
            var salutations = SettingsManager.GetSetting("SalutationsToExclude", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            if (!String.IsNullOrEmpty(salutations))
            {
                salutationsToExcludeList.AddRange(SettingsManager.UnescapeCommaCharacter(salutations.Split(',')).Select(x => x.Trim()).ToList());
            }
            else
            {
                salutationsToExcludeList.AddRange(DefaultExcludedSalutations);
            }
            return salutationsToExcludeList;
        }
        /// <summary>
        /// Applies the data-source answers that were held back by the button shown in LoadAnswers.
        /// </summary>
        private void LoadDS_Click(object sender, RoutedEventArgs e)
        {
            LoadAnswers(null, true);
        }
        /// <summary>
        /// Lets outside callers run the OK path. The handler does not use its sender or arguments.
        /// </summary>
        public void OKHandler()
        {
            buttonOK_Click(null, null);
        }
        /// <summary>
        /// Any change of IsEnabled, enabling as well as disabling, unchecks the box.
        /// </summary>
        private void checkBoxUseFirstRecipient_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as CheckBox).IsChecked = false;
        }
        /// <summary>
        /// Saves the pane fields together with the hosted control's AOS result, selected entities
        /// and field values as one answers file.
        /// </summary>
        private void SaveAnswersFile_Click(object sender, RoutedEventArgs e)
        {
            var fileDownloadUpload = AnswersLoadSave.LoadSaveManager.CreateLoadSave();
            var dataFillAnswers = new DataFillAnswers();
            dataFillAnswers.PaneDTO = GetPaneDTO();
            var fillAnswers = MainContentControl.Content as DataFillInnerUserControl;
            dataFillAnswers.AOSResult = fillAnswers.AOSResult;
            dataFillAnswers.SelectedEntities = fillAnswers.SelectedEntities;
            foreach (var item in fillAnswers.FieldValues)
            {
                dataFillAnswers.Answers.Add(new DataFillAnswer
                {
                    Key = item.Key,
                    Value = item.Value
                });
            }
            fileDownloadUpload.SaveAnswers(dataFillAnswers);

        }
        /// <summary>
        /// Acts only when the loaded file has answers. It applies the field values, merges the
        /// file's pane data with the current inputs through Merge, reloads the pane and offers to
        /// retain the answers.
        /// </summary>
        private async void LoadAnswersFile_Click(object sender, RoutedEventArgs e)
        {
            var loadAnswersFile = await AnswersLoadSave.LoadSaveManager.CreateLoadSave().LoadAnswers();
            if (loadAnswersFile?.Answers != null)
            {
                LoadedAnswers = loadAnswersFile;
                (MainContentControl.Content as DataFillInnerUserControl).ApplyValues(loadAnswersFile);
                if (loadAnswersFile.PaneDTO != null)
                {
                    LoadAnswers(GetPaneDTO().Merge(loadAnswersFile.PaneDTO));
                }
                RetainAnswers.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Stored in the static slot, so the constructor of later panes applies these answers.
        /// </summary>
        private void RetainAnswers_Click(object sender, RoutedEventArgs e)
        {
            DataFillAnswers.RetainedAnswers = LoadedAnswers;
            RetainAnswers.Visibility = Visibility.Collapsed;
            DropRetainedAnswers.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// The retain button comes back only when there are loaded answers to retain again.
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
        /// Runs only when RTF is on the clipboard and strips it to plain text. Lines split on CRLF,
        /// or on CR followed by the BEL character, have empty parts removed and are joined with
        /// blank lines, so "A\r\nB" pastes as "A\r\n\r\nB", two recipient blocks. When the stripped
        /// text is empty, the normal paste goes ahead.
        /// </summary>
        private void OnRecipientsPaste(object sender, DataObjectPastingEventArgs e)
        {
            if (e.SourceDataObject.GetDataPresent(System.Windows.DataFormats.Rtf, true))
            {
                var str = Utils.StripRichTextFormat(e.SourceDataObject.GetData(System.Windows.DataFormats.Rtf) as string);
                if (!String.IsNullOrEmpty(str))
                {
                    var lineBreaks = new[] { "\r\n", "\r\u0007" };
                    var newLines = str.Trim()?.Split(lineBreaks, StringSplitOptions.RemoveEmptyEntries);
                    var tb = (TextBox)sender;
                    e.CancelCommand();
                    tb.SelectedText = String.Join("\r\n\r\n", newLines);
                }
            }
        }

        /// <summary>
        /// Typed enclosure numbers are handled when focus leaves, and clicked ones in ValueChanged.
        /// </summary>
        private void numericUpDownNumber_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ChangeEnclosuresIfNeeded();
        }

        private void numericUpDownNumber_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (enclosureIsClicking)
            {
                ChangeEnclosuresIfNeeded();
                enclosureIsClicking = false;
            }
        }

        /// <summary>
        /// A value of exactly 1 with the "none" entry selected picks the default singular
        /// enclosure. Going from one or less to above one with a non-plural item picks the default
        /// plural, and going back down with a non-singular item picks the default singular. For
        /// example, 1 to 3 switches to plural, but 3 to 2 changes nothing. The plural flag is
        /// stored each time.
        /// </summary>
        private void ChangeEnclosuresIfNeeded()
        {
            if (!doNotChangeSelectedEnclosure && enclosures != null)
            {
                bool newValueIsPlural = numericUpDownNumber.Value != null && numericUpDownNumber.Value > 1;
                if (numericUpDownNumber.Value == 1 && comboBoxEnclosures.SelectedIndex == 0)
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
                enclosureIsPlural = newValueIsPlural;
            }
        }

        /// <summary>
        /// Picking a singular-only item while the count is plural sets the number to 1. Picking an
        /// item in neither list sets it to 0. The guard flag stops ChangeEnclosuresIfNeeded from
        /// overriding the user's choice.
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
        /// Ends click tracking, so later value changes wait for focus loss.
        /// </summary>
        private void numericUpDownNumber_MouseUp(object sender, MouseButtonEventArgs e)
        {
            enclosureIsClicking = false;
        }

        private void numericUpDownNumber_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            enclosureIsClicking = true;
        }
        #endregion

        /// <summary>
        /// These two handlers keep HasNrOfLabelCopiesUDKeyboardFocus in step with the real keyboard
        /// focus.
        /// </summary>
        private void NrOfLabelCopiesUD_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            HasNrOfLabelCopiesUDKeyboardFocus = false;
        }

        private void NrOfLabelCopiesUD_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            HasNrOfLabelCopiesUDKeyboardFocus = true;
        }

        /// <summary>
        /// Moves the dragged author to the index of the row it is dropped on. The item is removed
        /// before it is inserted at the target index. With [A,B,C], dragging A onto C gives
        /// [B,C,A], and dragging C onto A gives [C,A,B].
        /// </summary>
        private void Grid_Drop(object sender, DragEventArgs e)
        {
            var sourceDrag = e.Data.GetData("Source") as int?;
            if (sourceDrag != null)
            {
                var targetDropIndex = Authors.IndexOf((sender as Grid).DataContext as AuthorDTO);
                var draggedAuthor = Authors[sourceDrag.Value];
                Authors.RemoveAt(sourceDrag.Value);
                Authors.Insert(targetDropIndex, draggedAuthor);
            }
        }

        /// <summary>
        /// The new empty author goes right after the clicked row, or at the end when that row is
        /// not found.
        /// </summary>
        private void MainContAdd_Click(object sender, RoutedEventArgs e)
        {
            var currentAuthor = (sender as Button).DataContext as AuthorDTO;
            var newAuthor = new AuthorDTO();
            if (currentAuthor != null)
            {
                var index = Authors.IndexOf(currentAuthor);
                if (index >= 0)
                {
                    Authors.Insert(index + 1, newAuthor);
                    return;
                }
            }
            Authors.Add(newAuthor);
        }

        /// <summary>
        /// Removing the last author leaves one empty row, so the list is never empty.
        /// </summary>
        private void MainContRem_Click(object sender, RoutedEventArgs e)
        {

            var author = (sender as Button).DataContext as AuthorDTO;
            if (author != null)
            {
                Authors.Remove(author);
                if (Authors.Count == 0)
                {
                    Authors.Add(new AuthorDTO());
                }
            }
        }

        /// <summary>
        /// The chosen author replaces the clicked row at the same index, so the order is kept.
        /// </summary>
        private void buttonFindAuthor_Click(object sender, RoutedEventArgs e)
        {
            var selectAuthorControl = new SelectAuthor_WPF();
            selectAuthorControl.ShowDialog();
            if (selectAuthorControl.ResultOk)
            {
                var author = (sender as Button).DataContext as AuthorDTO;
                if (author != null)
                {
                    var index = Authors.IndexOf(author);
                    if (index >= 0)
                    {
                        Authors.RemoveAt(index);
                        Authors.Insert(index, selectAuthorControl.SelectedAuthor);
                    }
                }
            }
        }

        /// <summary>
        /// A drag starts only after the button has been held for 500 ms. A background task waits,
        /// then the dispatcher checks the button again on the UI thread. The row index is stored
        /// under "Source" for Grid_Drop, and exceptions from DoDragDrop are swallowed.
        /// </summary>
        private void dragButton_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(500);
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (e.LeftButton == MouseButtonState.Pressed)
                        {
                            var dragdropobj = new DataObject();
                            dragdropobj.SetData("Source", Authors.IndexOf((sender as Button).DataContext as AuthorDTO));

                            try
                            {
                                DragDrop.DoDragDrop(sender as DependencyObject, dragdropobj, DragDropEffects.Move);
                            }
                            catch (Exception) { }
                            e.Handled = true;
                        }
                    }), null);
                }, CancellationToken.None);
            }
        }

        /// <summary>
        /// Forwards the refresh to the hosted data-fill control when one is present.
        /// </summary>
        public void UpdateCustomFields()
        {
            (MainContentControl.Content as DataFillInnerUserControl)?.UpdateCustomFields();
        }
    }
}
