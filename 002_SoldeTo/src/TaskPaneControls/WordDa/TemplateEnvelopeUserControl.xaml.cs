/*
 * Collects envelope details in a Word task pane (recipients, attention, file numbers, delivery,
 * handling, salutation, closing, enclosures, authors, assistant, office location) and writes them
 * into the active document. The constructor fills the combo boxes from settings, picks a default
 * office location, then calls LoadAnswers to prefill from saved answers or data source values; an
 * embedded DataFillInnerUserControl carries the custom fields. On OK, GetPaneDTO snapshots the
 * form into a PaneDTO, the letterhead is switched if the location changed, and
 * PaneUtils.InsertGeneralTemplateDTO inserts the result before the answers are saved. Recipient
 * edits drive the salutation suggestions, and shared flags keep the enclosure count and enclosure
 * wording in step.
 */
using SoldeTo.Common;
using SoldeTo.Common.Language;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Models;
using SoldeTo.Common.Models.ViewModels;
using SoldeTo.DataSource;
using SoldeTo.Letterhead;
using SoldeTo.MultiLanguage;
using SoldeTo.TaskPaneControls.WordDa.AnswersLoadSave;
using SoldeTo.Util;
using SoldeTo.Windows;
using Office = Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading.Tasks;
using BaseUtils = SoldeTo.Common.BaseUtils;
using System.Linq;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using SoldeTo.VSTOAuthor;
using System.Text.RegularExpressions;
using SoldeTo.Common.General;
using Microsoft.Office.Core;

namespace SoldeTo.TaskPaneControls.WordDa
{
    /// <summary>
    /// Interaction logic for TemplateEnvelopeUserControl.xaml
    /// </summary>
    public partial class TemplateEnvelopeUserControl : UserControl, IRefreshData
    {
        /// <summary>
        /// Captured on the UI thread in the constructor so dragButton_PreviewMouseMove can marshal
        /// back from its background task.
        /// </summary>
        private Dispatcher dispatcher;
        /// <summary>
        /// Set by the default path of LoadAnswers and read by its fromDS path, so the data-source
        /// reload depends on the constructor's earlier call.
        /// </summary>
        private DataSourceValues dataSourceValues;
        /// <summary>
        /// Location the letterhead was last applied for; buttonOK_Click switches the letterhead
        /// only when this is non-null and differs from the current selection.
        /// </summary>
        private int? previousOfficeLocationId = null;
        /// <summary>
        /// Closing punctuation from the ClosingEndChar setting, "," when unset; passed to insertion
        /// through PaneDTO.ClosingEndChar.
        /// </summary>
        private string closingEndChar;
        /// <summary>
        /// Whether the enclosure count was above 1 when last checked, so ChangeEnclosuresIfNeeded
        /// can react only when the count crosses between singular and plural.
        /// </summary>
        private bool enclosureIsPlural;
        private EnclosureSettings enclosures;
        /// <summary>
        /// Guard raised while comboBoxEnclosures_SelectionChanged writes the count, so
        /// ChangeEnclosuresIfNeeded does not swap the enclosure selection back.
        /// </summary>
        private bool doNotChangeSelectedEnclosure = false;
        /// <summary>
        /// True between a mouse press on the count box and the next value change or mouse up, so
        /// spinner clicks update enclosures immediately while typed values wait for lost focus.
        /// </summary>
        private bool enclosureIsClicking = false;
        /// <summary>
        /// Location selected when the pane was marked as just created, or the one loaded from
        /// answers; GetPaneDTO reports it as OriginalOfficeLocationId only while the selection
        /// still matches it, otherwise -1.
        /// </summary>
        private int? originalLocationDropdownSelection;
        /// <summary>
        /// Contacts behind the recipient text: CreateRecipientText appends to it, and
        /// TextBoxRecipients_TextChanged prunes entries whose text is gone.
        /// </summary>
        private List<SelectedContact> AddedRecipients { get; set; }
        private bool justCreated = false;
        /// <summary>
        /// Raised at the end of the constructor and cleared by the first OK that restores the
        /// selection while JustCreated is true, so that restore happens once.
        /// </summary>
        public bool firstTimePressedOK = false;
        
        
        /// <summary>
        /// Observable so the bound author rows redraw on insert, remove and reorder; the
        /// constructor and MainContRem_Click keep at least one entry in it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<AuthorDTO> Authors { get; set; }

        private AuthorDTO Assistant { get; set; }
        public Office.Range Selection { get; set; }
        private List<string> DefaultSalutations { get; set; }
        private List<string> DefaultExcludedSalutations { get; set; }
        private List<string> Salutations { get; set; }
        public List<string> ClosingStatements { get; private set; }
        public int DefaultClosingIndex { get; private set; }
        /// <summary>
        /// Pairs of control and rule name built by InitFieldValidation; the rule name is handed to
        /// Utils.ValidateField when the control loses focus.
        /// </summary>
        public List<KeyValuePair<Control, string>> FieldFunctionList { get; private set; }
        /// <summary>
        /// Last answers file loaded by LoadAnswersFile_Click; RetainAnswers_Click copies it into
        /// the static DataFillAnswers.RetainedAnswers.
        /// </summary>
        private DataFillAnswers LoadedAnswers { get; set; }

        public bool HasAuthorRepeatBlock { get; set; }

        #region Data Fill members

        /// <summary>
        /// Delegates to the inner data-fill control and yields 0 when the content is not one.
        /// </summary>
        public int ControlsFound
        {
            get { return (MainContentControl.Content as DataFillInnerUserControl)?.ControlsFound ?? 0; ; }
        }

        public bool ShowingQuestions
        {
            get { return ((MainContentControl.Content as DataFillInnerUserControl)?.DataContext as DataFillViewModel)?.ShowingQuestions ?? false; }
        }

        public bool AnyFieldFound { get; set; }
        public bool OfficeLocationFound { get; set; }

        #endregion

        public Panel ParentControl
        {
            get { return this.FieldContainer; }
        }

        /// <summary>
        /// Setting this to true also snapshots the current office location as the original, which
        /// GetPaneDTO compares against.
        /// </summary>
        public bool JustCreated
        {
            get { return justCreated; }
            set
            {
                justCreated = value;
                if (value)
                    originalLocationDropdownSelection = comboBoxOfficeLocation.SelectedValue as int?;
            }
        }

        /// <summary>
        /// Order matters here: the inner control must exist before LoadAnswers applies data-source
        /// values to it, closing statements must be loaded before the default index is looked up in
        /// them, and Salutations must be set before LoadAnswers writes recipient text, because that
        /// fires TextBoxRecipients_TextChanged, which reads Salutations.
        /// </summary>
        public TemplateEnvelopeUserControl()
        {
            InitializeComponent();

            // Routes pastes into the recipients box through OnRecipientsPaste, which reformats
            // rich text into blank-line-separated blocks.
            DataObject.AddPastingHandler(textBoxRecipients, OnRecipientsPaste);

            MainContentControl.Content = new DataFillInnerUserControl(false, true, false, false, false, this);

            AddedRecipients = new List<SelectedContact>();

            // Computed once from whichever document is active when the pane is built.
            this.HasAuthorRepeatBlock = SoldeTo.Util.Utils.DocumentHasAuthorRepeatBlock(ThisAddIn.Instance.Application.ActiveDocument);
            // The control is its own binding source, so XAML bindings such as the author list
            // resolve against Authors here.
            this.DataContext = this;

            SettingsManager.PopulateComboboxWithHandlingOptions(this.comboBoxHandling);
            SettingsManager.PopulateComboboxWithDeliveryOptions(this.comboBoxDelivery);
            Utils.UpdateCurrentCultureShortDateFormat();
            // Default only; LoadAnswers overwrites it with the stored date when answers exist.
            this.dateTimePickerDate.SelectedDate = DateTime.Today;
            this.dispatcher = Dispatcher.CurrentDispatcher;

            Authors = new System.Collections.ObjectModel.ObservableCollection<AuthorDTO>();
            var CurrentAuthor = ManageUsers.CurrentAuthor;
            // Starts with the current author, or an empty placeholder row when there is none, so
            // the author list is never empty.
            Authors.Add(CurrentAuthor?.ToAuthorDTO() ?? new AuthorDTO());
            // An assistant is looked up only for a positive id; otherwise Assistant stays null and
            // GetPaneDTO sends an empty AuthorWithPathsDTO.
            var AssistantId = AdminPanelWebApi.GetCurrentAsistantId();
            if (AssistantId > 0)
            {
                var asistant = AdminPanelWebApi.GetAuthor(AssistantId);
                if (asistant != null)
                {
                    Assistant = asistant.ToAuthorDTO();
                    textBoxAssistant.Text = Assistant?.FirstName + " " + Assistant?.LastName;
                }
            }    

            this.comboBoxOfficeLocation.ItemsSource = Utils.GetLocationsForCombobox();
            // UpdateDefaultClosingIndex searches ClosingStatements, so UpdateClosingStatements has
            // to run first.
            UpdateClosingStatements();
            UpdateDefaultClosingIndex();
            UpdateClosingEndChar();
            InitFieldValidation();
            // When the enclosure list is null, the combo stays empty and ChangeEnclosuresIfNeeded
            // does nothing.
            enclosures = Utils.GetEnclosureList();
            if (enclosures != null)
            {
                comboBoxEnclosures.ItemsSource = enclosures.AllWithNone;
                // Index 0 is the "none" entry of AllWithNone; GetPaneDTO turns that index into a
                // null Enclosures value.
                comboBoxEnclosures.SelectedIndex = 0;
            }
            // The author's own location wins; otherwise the office of the company from the author
            // settings or the template property is used. A company id of 0 counts as none, and -1
            // leaves the combo unselected.
            int officeLocationId = -1;
            var defaultsec = ManageUsers.CurrentAuthorSettings;


            if (defaultsec.LocationId != null)
            {
                officeLocationId = defaultsec.LocationId.Value;
            } else {
                int? companyID = defaultsec.CompanyId ?? DocumentPropertyUtil.GetTemplateCompanyID();
                if (companyID != null && companyID != 0)
                    officeLocationId = BaseUtils.GetCompanyOfficeId(AdminPanelWebApi.GetCompanyDetails(companyID.Value));
            }

            if (officeLocationId >= 0)
            {
                comboBoxOfficeLocation.SelectedValue = officeLocationId;
            }

            // Fallbacks used when the Salutations and SalutationsToExclude settings are empty;
            // excluded titles are offered on their own, without a name appended.
            DefaultSalutations = new List<string>() { "Counsel", "Mr.", "Ms.", "Mrs.", "Mr/Ms.", "Mr/Mrs.", "Mx.", "Madame", "Mesdames", "Sir", "Sirs", "Sir/Madame", "Sirs/Mesdames" };
            DefaultExcludedSalutations = new List<string>() { "Counsel", "Sir", "Madame", "Sir/Madame", "Sirs/Mesdames", "Sirs", "Mesdames"};
            Salutations = GetSalutations();
            this.comboBoxSalutation.ItemsSource = Salutations;

            // Restored from the last run; buttonOK_Click saves it again under the same keys.
            checkBoxIncludeAuthorFax.IsChecked = SoldeTo.Util.CheckboxStatePreserver.LoadValue("IncludeAuthorFax", "IncludeAuthorFax", true);

            OrderFields();
            // Runs after the location default above, so a location stored in the answers overrides
            // it.
            LoadAnswers();

            // Answers retained by an earlier pane are static, so a newly built pane reapplies them
            // to the custom fields and offers the drop button.
            if (DataFillAnswers.RetainedAnswers != null)
            {
                DropRetainedAnswers.Visibility = System.Windows.Visibility.Visible;
                (MainContentControl.Content as DataFillInnerUserControl)?.ApplyValues(DataFillAnswers.RetainedAnswers);
            }

            this.SizeChanged += new SizeChangedEventHandler(TemplateEnvelopeUserControl_SizeChanged);


            // Seeds the plural flag from the loaded count, e.g. a stored Number of 3 makes it
            // true, so the first change back to 1 is seen as a crossing.
            enclosureIsPlural = numericUpDownNumber.Value.HasValue && numericUpDownNumber.Value.Value > 1;
            firstTimePressedOK = true;
        }

        void TemplateEnvelopeUserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CustomTaskPaneUtil.SaveTaskpaneWidthIfNeeded(e);
        }

        public void OrderFields()
        {
            // Field order comes from a per-language setting; a missing setting is passed on as
            // null to the orderer.
            string Order = SettingsManager.GetSetting("TaskPaneFieldOrder", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            TaskpaneFieldOrderer orderer = new TaskpaneFieldOrderer();
            orderer.OrderFields(Order, FieldContainer);
        }

        private void InitFieldValidation()
        {
            // The setting is a semicolon-separated list of "field,rule" pairs, e.g. "Our File
            // Number,R1; Re Line,R2" gives two entries; an item without a comma or with an unknown
            // field name is skipped. It is read without a language, so one value covers all
            // languages.
            string fieldValidationValue = SettingsManager.GetSetting("FieldsRequiringValidation", "Letters", null, MsoLanguageID.msoLanguageIDNone);
            var list = new List<KeyValuePair<Control, string>>();
            if (fieldValidationValue != null)
            {
                var fieldValidations = fieldValidationValue.Split(';').Select(x => x.Trim()).ToList();
                foreach (var item in fieldValidations)
                {

                    var splitItem = item.Split(',').Select(x => x.Trim()).ToList();

                    if (splitItem.Count > 1)
                    {
                        var foundControl = TranslateFieldToControl(splitItem[0]);
                        if (foundControl != null)
                        {
                            list.Add(new KeyValuePair<Control, string>(foundControl, splitItem[1]));
                            // A field listed twice gets the handler twice and two list entries;
                            // Control_LostKeyboardFocus uses the first entry's rule.
                            foundControl.LostKeyboardFocus += Control_LostKeyboardFocus;
                        }
                    }
                }
            }
            FieldFunctionList = list;
        }

        private void Control_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // FirstOrDefault on a KeyValuePair list returns a default pair whose Value is null, so
            // an unregistered control falls through without validation.
            var found = FieldFunctionList.Where(x => x.Key == sender as Control).FirstOrDefault().Value;
            if (found != null)
            {
                string valueToCheck = null;
                if (sender is TextBox)
                    valueToCheck = (sender as TextBox).Text;
                else if (sender is ComboBox)
                    valueToCheck = (sender as ComboBox).Text;
                // Empty input is never validated, so clearing a field is always accepted.
                if (!String.IsNullOrEmpty(valueToCheck) && !Utils.ValidateField(found, valueToCheck))
                {
                    var infoWindow = new VelvirenInformationWindow(LanguageManager.GetTranslation(912, "Input is invalid, please re-enter."), LanguageManager.GetTranslation(913, "Invalid Input"), WordDefaultIconType.Information, false);

                    infoWindow.ShowDialog();

                    // After the modal message the offending value is wiped; a combo box also loses
                    // its selection so free text and selected item are both cleared.
                    if (sender is TextBox)
                        (sender as TextBox).Text = string.Empty;
                    else if (sender is ComboBox)
                    {
                        (sender as ComboBox).SelectedIndex = -1;
                        (sender as ComboBox).Text = string.Empty;
                    }
                    return;
                }
            }
        }

        private Control TranslateFieldToControl(string fieldName)
        {
            // Matches the field names used in the FieldsRequiringValidation setting; any other
            // name returns null and is ignored by InitFieldValidation.
            switch(fieldName) {
                case "Recipient(s)":
                    return this.textBoxRecipients;
                case "Salutation":
                    return this.comboBoxSalutation;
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

        private void UpdateClosingStatements()
        {
            // With no setting, a fixed list of plain strings is bound without display or value
            // paths; GetPaneDTO copes with both shapes by falling back to the combo text.
            string strClosings = SoldeTo.Util.SettingsManager.GetSetting("Closings", "Glossary", null, MLanguageUtil.ActiveDocumentLanguage);
            if (strClosings == null)
            {
                ClosingStatements = new List<string>() { "Yours truly", "Yours very truly", "Sincerely", "Regards", "Best regards", "Kindest regards" };
                this.comboBoxClosing.ItemsSource = ClosingStatements;
                return;
            }
            char splitChar;
            // A pipe anywhere in the setting makes it the separator; otherwise commas separate,
            // with escaped commas restored by UnescapeCommaCharacter before trimming.
            if (strClosings.Contains('|'))
                splitChar = '|';
            else
                splitChar = ',';

            ClosingStatements = SettingsManager.UnescapeCommaCharacter(strClosings.Split(splitChar)).Select(it => it.Trim()).ToList();
            // Display replaces "###" with a bullet while the stored key stays raw, e.g. "Best ###
            // regards" shows as "Best ⚫ regards" but is inserted as "Best ### regards".
            var kvpList = ClosingStatements.Select(x => new KeyValuePair<string, string>(x, x.Replace("###", "⚫"))).ToList();
            this.comboBoxClosing.ItemsSource = kvpList;
            this.comboBoxClosing.DisplayMemberPath = "Value";
            this.comboBoxClosing.SelectedValuePath = "Key";
        }

        private void UpdateDefaultClosingIndex()
        {
            // Tries the author's DefaultClosing within ClosingStatements first, then the
            // ClosingsDefaultIdx setting; an index past the end becomes -1. E.g. with six closings
            // and a default of "Regards", the index is 3, while a setting value of 9 becomes -1.
            AuthorWithPathsDTO author = ManageUsers.CurrentAuthor;
            if (!string.IsNullOrEmpty(author?.DefaultClosing))
                DefaultClosingIndex = ClosingStatements.IndexOf(author.DefaultClosing);
            else DefaultClosingIndex = -1;

            if (DefaultClosingIndex < 0)
                DefaultClosingIndex = SettingsManager.GetSettingAsInt("ClosingsDefaultIdx", "Glossary", -1, MLanguageUtil.ActiveDocumentLanguage);

            if (DefaultClosingIndex > ClosingStatements.Count - 1)
                DefaultClosingIndex = -1;

            comboBoxClosing.SelectedIndex = DefaultClosingIndex;
        }

        private void UpdateClosingEndChar()
        {
            closingEndChar = SoldeTo.Util.SettingsManager.GetSetting("ClosingEndChar", "Glossary", null, MLanguageUtil.ActiveDocumentLanguage);
            if (closingEndChar == null)
                closingEndChar = ",";
        }

        /// <summary>
        /// Three modes: a supplied DTO is applied as is; fromDS rebuilds from the data source
        /// answers; otherwise a new DTO built from data-source values is overlaid with saved
        /// answers.
        /// </summary>
        public void LoadAnswers(PaneDTO envelopeDTO = null, bool fromDS = false)
        {
            if (envelopeDTO == null)
            {
                if (fromDS)
                {
                    envelopeDTO = TaskPaneUtil.GetDataSourceAnsweresDTO(TaskPaneUtil.LoadAnswers()).PaneDTO;
                    (MainContentControl.Content as DataFillInnerUserControl)?.ApplyDataSourceValues(dataSourceValues?.CustomFields);
                }
                else
                {
                    // Kept in the field so a later fromDS reload can reapply its custom fields.
                    dataSourceValues = TaskPaneUtil.GetDataSourceAnsweresDTO(null);
                    envelopeDTO = TaskPaneUtil.GetNewPaneDTO(dataSourceValues);
                    envelopeDTO = TaskPaneUtil.LoadAnswers(envelopeDTO);

                    // When both data-source values and saved answers exist, saved answers win and
                    // the LoadDS button lets the user switch; otherwise data-source custom fields
                    // are applied right away.
                    if (dataSourceValues?.PaneDTO != null && TaskPaneUtil.AnswersFound)
                        LoadDS.Visibility = System.Windows.Visibility.Visible;
                    else
                        (MainContentControl.Content as DataFillInnerUserControl)?.ApplyDataSourceValues(dataSourceValues?.CustomFields);
                }
            }

            if (envelopeDTO != null)
            {
                this.textBoxFileNumber.Text = envelopeDTO.FileNumber;
                this.textBoxClientFileNumber.Text = envelopeDTO.ClientFileNumber;
                this.textBoxAttention.Text = envelopeDTO.Attention;
                this.textBoxReLine.Text = envelopeDTO.ReLine;
                this.numericUpDownNumber.Text = envelopeDTO.Number.ToString();
                // When no recipient text was stored but contacts were, the text is rebuilt from
                // the contacts, one block each, separated by a blank line.
                if (envelopeDTO.Recipients == null && envelopeDTO.AddedRecipients != null)
                {
                    List<string> recipients = new List<string>();
                    CreateRecipientText(envelopeDTO.AddedRecipients, recipients);
                    // Writing the text raises TextBoxRecipients_TextChanged, so the salutation
                    // list is rebuilt before the stored salutation is selected below.
                    this.textBoxRecipients.Text = string.Join("\r\n\r\n", recipients);
                }
                else
                {
                    TaskPaneUtil.TrimEmails(envelopeDTO);
                    this.textBoxRecipients.Text = envelopeDTO.Recipients;
                }
                AddedRecipients = envelopeDTO.AddedRecipients;
                this.dateTimePickerDate.SelectedDate = envelopeDTO.Date;


                Utils.SetComboBoxValue(this.comboBoxDelivery, envelopeDTO.Delivery);
                Utils.SetComboBoxValue(this.comboBoxHandling, envelopeDTO.Handling);
                Utils.SetComboBoxValue(this.comboBoxSalutation, envelopeDTO.Salutation);
                Utils.SetComboBoxValue(this.comboBoxClosing, envelopeDTO.Closing);
                Utils.SetComboBoxValue(this.comboBoxEnclosures, envelopeDTO.Enclosures);

                // A stored author list replaces the current rows; failing that, a single stored
                // Author does; with neither, the existing rows stay.
                if (envelopeDTO.Authors?.Count > 0)
                {
                    Authors.Clear();

                    foreach (var author in envelopeDTO.Authors.Select(x=> x.ToAuthorDTO()))
                    {
                        Authors.Add(author);
                    }
                }
                else
                {
                    var author = envelopeDTO.Author?.ToAuthorDTO();
                    if (author != null)
                    {
                        Authors.Clear();
                        Authors.Add(author);
                    }
                }

                // The assistant box is filled only when the stored assistant yields a non-blank
                // name.
                var assistant = envelopeDTO.Assistant?.ToAuthorDTO();
                if (assistant != null)
                {
                    Assistant = assistant;
                    string assistantName = assistant?.FirstName + " " + assistant?.LastName;
                    if (!String.IsNullOrWhiteSpace(assistantName))
                    {
                        textBoxAssistant.Text = assistantName;
                    }
                }    


                // Selects by stored name first, then by id when one is stored; the id also becomes
                // the baseline buttonOK_Click compares against.
                Utils.SetComboBoxValue(this.comboBoxOfficeLocation, envelopeDTO.OfficeLocation);

                originalLocationDropdownSelection = envelopeDTO.OriginalOfficeLocationId;

                if (envelopeDTO.OfficeLocationId != null)
                {
                    this.comboBoxOfficeLocation.SelectedValue = envelopeDTO.OfficeLocationId.Value;
                    previousOfficeLocationId = envelopeDTO.OfficeLocationId;
                }

                // The default closing follows the first author row, or the current author when the
                // rows are empty.
                if (Authors.FirstOrDefault() != null)
                    Utils.SetDefaultClosing(Authors.FirstOrDefault(), this.comboBoxClosing);
                else if (ManageUsers.CurrentAuthor?.Id > 0)
                {
                    Utils.SetDefaultClosing(ManageUsers.CurrentAuthor.ToAuthorDTO(), this.comboBoxClosing);
                }
            }
        }

        /// <summary>
        /// Insertion sequence: snapshot the form, switch the letterhead if the location changed,
        /// read data-fill answers, let the inner control push its values, insert the envelope, add
        /// the closing prompt, then save answers and return focus to the document.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            PaneDTO paneDTO = GetPaneDTO();
            bool locationChanged = false;
            // Both values must be known and differ, e.g. previous 4 and selected 7 calls
            // ChangeLetterhead(7); the first OK after creation has no previous value unless
            // answers supplied one.
            if (comboBoxOfficeLocation.SelectedValue as int? != null && previousOfficeLocationId != null
                && comboBoxOfficeLocation.SelectedValue as int? != previousOfficeLocationId)
            {
                ExistingLetterhead existingLetterhead = new ExistingLetterhead();
                locationChanged = existingLetterhead.ChangeLetterhead(comboBoxOfficeLocation.SelectedValue as int? ?? default);
            }

            // Updating the baseline means a second OK with the same location does not switch the
            // letterhead again.
            previousOfficeLocationId = comboBoxOfficeLocation.SelectedValue as int?;

            // Read before the inner control's update runs, and handed to insertion and
            // closing-prompt logic together with the pane values.
            PaneDTO dataFillAnswers = TaskPaneUtil.LoadAnswers(null, null, true);
            (MainContentControl.Content as DataFillInnerUserControl)?.OnUpdateButtonClick();

            PaneUtils.InsertGeneralTemplateDTO(ThisAddIn.Instance.Application.ActiveDocument, paneDTO, TemplateType.Envelope, null, null, dataFillAnswers, locationChanged);
            Utils.AddPromptInClosing(PaneUtils.ClosingsFound, paneDTO, dataFillAnswers);

            // Only the first OK after a newly created document restores the selection; later OKs
            // leave it alone.
            if (JustCreated && firstTimePressedOK)
            {
                CustomTaskPaneUtil.TryRestoreSelection(this);
                firstTimePressedOK = false;
            }

            TaskPaneUtil.SaveAnswers(paneDTO);
            SoldeTo.Util.CheckboxStatePreserver.SaveValue("IncludeAuthorFax", "IncludeAuthorFax", checkBoxIncludeAuthorFax.IsChecked.GetValueOrDefault());

            // Puts keyboard focus back into the document window rather than the pane.
            ThisAddIn.Instance.Application.ActiveDocument.Activate();
            ThisAddIn.Instance.Application.ActiveDocument.ActiveWindow.SetFocus();
        }

        /// <summary>
        /// Builds the full PaneDTO from the current form state; used by OK, by saving an answers
        /// file and as the base that a loaded file is merged into.
        /// </summary>
        private PaneDTO GetPaneDTO()
        {
            int number;
            // A blank or non-numeric count leaves number at 0.
            int.TryParse(numericUpDownNumber.Text, out number);
            // Each combo value takes SelectedValue when it is a string and otherwise the typed
            // text, so free-typed entries are kept.
            var paneDTO = new PaneDTO
            {
                Type = TemplateType.Envelope,
                FileNumber = textBoxFileNumber.Text,
                ClientFileNumber = textBoxClientFileNumber.Text,

                CompanyId = DocumentPropertyUtil.GetTemplateCompanyID(),

                Delivery = comboBoxDelivery.SelectedValue is string ? comboBoxDelivery.SelectedValue as string : comboBoxDelivery.Text,
                Handling = comboBoxHandling.SelectedValue is string ? comboBoxHandling.SelectedValue as string : comboBoxHandling.Text,

                Attention = textBoxAttention.Text,

                Enclosures = comboBoxEnclosures.SelectedIndex == 0 ? null :
                    comboBoxEnclosures.SelectedValue is string ? comboBoxEnclosures.SelectedValue as string : comboBoxEnclosures.Text,

                Number = number,
                Recipients = textBoxRecipients.Text.Replace("\r\n", "\u000B").Replace("\u000C", ""),
                AddedRecipients = AddedRecipients,
                ReLine = textBoxReLine.Text,
                IncludeAuthorFax = checkBoxIncludeAuthorFax.IsChecked ?? default,
                Salutation = comboBoxSalutation.Text,
                FileNumberTagSetting = SettingsManager.GetSetting("FileNoTag", "Letters", null, MLanguageUtil.ActiveDocumentLanguage),
                Date = dateTimePickerDate.SelectedDate ?? DateTime.Today,
                OrdinalFirstDayOfMonth = SettingsManager.GetSetting("OrdinalFirstDayOfMonth", "Letters", "", MLanguageUtil.ActiveDocumentLanguage),
                Closing = comboBoxClosing.SelectedValue is string ? comboBoxClosing.SelectedValue as string : comboBoxClosing.Text,
                ClosingEndChar = closingEndChar,
                OriginalOfficeLocationId = comboBoxOfficeLocation.SelectedValue as int? == originalLocationDropdownSelection
                            ? originalLocationDropdownSelection : -1, 
                OfficeLocationId = comboBoxOfficeLocation.SelectedValue as int?
            };
            {
                paneDTO.IncludeContactInformationDeliverySetting = SettingsManager.GetSetting("IncludeContactInformationDelivery", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
                paneDTO.AttentionTranslation = MLanguageUtil.GetResource(MLanguageResourceEnum.Attention);

                var mlanguage = MLanguageUtil.ActiveDocumentLanguage;

                // Blank placeholder rows are dropped; each real author is fetched again by id in
                // the document language.
                var paneAuthors = new List<AuthorWithPathsDTO>();
                foreach (var author in Authors)
                {
                    if (!String.IsNullOrWhiteSpace(author.DisplayName))
                        paneAuthors.Add(AdminPanelWebApi.GetAuthor(author.Id, mlanguage));
                }
                var paneAssistant = (Assistant == null) ? new AuthorWithPathsDTO() : AdminPanelWebApi.GetAuthor(Assistant.Id, mlanguage);

                paneDTO.Authors = paneAuthors;
                paneDTO.Assistant = paneAssistant;
                
            }
            // Date settings are applied to the built DTO before it is returned.
            paneDTO = MLanguageUtil.ApplyDateSettings(paneDTO);

            // After the line-break conversion, a blank line between recipients reads as "\v\v", so
            // e.g. "A\r\nX\r\n\r\nB" becomes "A\vX\v\vB", splits into two blocks, and the
            // AttentionLineLabel setting replaces the attention label.
            if (paneDTO.Recipients.Trim().Split(new string[] { "\r\n\r\n", "\r\r", "\n\n", "\v\v" }, StringSplitOptions.RemoveEmptyEntries).ToList().Count > 1)
            {
                paneDTO.AttentionTranslation = SettingsManager.GetSetting("AttentionLineLabel", "Letters", paneDTO.AttentionTranslation, MLanguageUtil.ActiveDocumentLanguage);
            }
            
            return paneDTO;
        }

        private void numericUpDownNumber_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Each text composition must be digits only; anything else is swallowed before
            // reaching the count box.
            Regex regex = new Regex("^[0-9]*$");
            if (!regex.IsMatch(e.Text))
                e.Handled = true;
        }

        private void buttonToday_Click(object sender, EventArgs e)
        {
            dateTimePickerDate.SelectedDate = DateTime.Today;
        }

        /// <summary>
        /// Replaces the assistant only when the dialog confirms; cancelling keeps the previous one.
        /// </summary>
        private void buttonFindAssistant_Click(object sender, EventArgs e)
        {
            SelectAuthor_WPF selectAuthor = new SelectAuthor_WPF();
            selectAuthor.ShowDialog();
            if (selectAuthor.ResultOk)
            {
                Assistant = selectAuthor.SelectedAuthor;
                textBoxAssistant.Text = Assistant.FirstName + " " + Assistant.LastName;
            }
        }

        private void buttonFindRecipients_Click(object sender, EventArgs e)
        {
            // The dialog is seeded with the contacts already added, so it can report which of them
            // were removed as well as which were newly chosen.
            ImportContacts_WPF importContacts = new ImportContacts_WPF(RecipientType.ExternalRecipients, true, selectionMode: DataGridSelectionMode.Extended, selectedRecipientsDTO: AddedRecipients, excludedRecipients: true, checkPopularListContacts: true, allowMultiSelect: true, allowNewContact: true, fullNameShouldNotBeInBrackets: false);
            importContacts.ShowDialog();

            var selectedContacts = new List<string>();

            if (importContacts.ResultOk)
            {
                // Removed contacts are stripped from both the recipients and attention boxes
                // before the new ones are formatted.
                BaseUtils.RemoveContactsFromTextBoxes(importContacts.RemovedContacts, textBoxRecipients, textBoxAttention, AddedRecipients, true);
                CreateRecipientText(importContacts.SelectedContacts, selectedContacts, importContacts.JobTitleVisibility, importContacts.CompanyNameVisibility, importContacts.DepartmentVisibility);
            }

            string newContactText = string.Join("\r\n\r\n", selectedContacts);

            // New blocks are appended after a blank line, or replace the box when it holds only
            // whitespace; a cancelled dialog adds nothing.
            if (!String.IsNullOrEmpty(newContactText))
            {
                if (String.IsNullOrWhiteSpace(textBoxRecipients.Text.Trim()))
                    textBoxRecipients.Text = newContactText;
                else
                    textBoxRecipients.Text = $"{textBoxRecipients.Text}\r\n\r\n{newContactText}";
            }
        }

        /// <summary>
        /// Turns each contact into one recipient block of CRLF-joined lines. A contact flagged
        /// IsSelected goes to the attention line when its block has company or address lines;
        /// otherwise its name lines form the block. Only contacts that yield a block are appended
        /// to AddedRecipients.
        /// </summary>
        private void CreateRecipientText(List<SelectedContact> selectedContacts, List<string> recipients, JobTitleVisibility jobTitleVisibility = JobTitleVisibility.Unset, bool companyNameVisibility = true, bool departmentVisibility = false)
        {
            foreach (var selectedContact in selectedContacts)
            {
                var recipientsLines = new List<string>();
                List<string> names = new List<string>();
                // Chooses where the department goes: after the company when true, after the name
                // and title when false.
                bool includeDepartmentNameAfterCompanyName = SettingsManager.GetSettingAsBool("RecipientDepartmentAfterCompany", "Letters", false, MsoLanguageID.msoLanguageIDNone);

                if (!string.IsNullOrEmpty(selectedContact.Prefix))
                {
                    names.Add(selectedContact.Prefix);
                }

                if (!string.IsNullOrEmpty(selectedContact.FirstName))
                {
                    names.Add(selectedContact.FirstName);
                }

                if (!string.IsNullOrEmpty(selectedContact.LastName))
                {
                    names.Add(selectedContact.LastName);
                }

                if (!string.IsNullOrEmpty(selectedContact.Suffix))
                {
                    names.Add(selectedContact.Suffix);
                }
                // Prefix, first, last and suffix are joined with single spaces, skipping empty
                // parts, e.g. "Ms. Ana Lee Jr.".
                var name = string.Join(" ", names.ToArray());
                if (jobTitleVisibility == JobTitleVisibility.JobTitleNextToName && !string.IsNullOrEmpty(selectedContact.JobTitle))
                {
                    name = $"{name}, {selectedContact.JobTitle}";
                }

                // Unflagged contacts carry their name, title and department in the block; flagged
                // ones carry them on the attention line instead.
                if (!selectedContact.IsSelected && names.Count > 0)
                {
                    recipientsLines.Add(name);
                }

                if (!selectedContact.IsSelected && !string.IsNullOrEmpty(selectedContact.JobTitle) && jobTitleVisibility == JobTitleVisibility.JobTitleInNewLine)
                {
                    recipientsLines.Add($"{selectedContact.JobTitle}");
                }

                if (!selectedContact.IsSelected && !string.IsNullOrEmpty(selectedContact.Department) && departmentVisibility && !includeDepartmentNameAfterCompanyName)
                {
                    recipientsLines.Add($"{selectedContact.Department}");
                }

                if (companyNameVisibility == true)
                {
                    if (selectedContact.Companies != null && selectedContact.Companies.Count > 0)
                    {
                        // OrderByDescending on a bool puts true first, so FirstOrDefault returns the
                        // company whose IsDefault is true whenever one exists.
                        var defaultComp = selectedContact.Companies.OrderByDescending(x => x.IsDefault).FirstOrDefault();
                        if (defaultComp != null && !String.IsNullOrEmpty(defaultComp.Name))
                            recipientsLines.Add($"{defaultComp.Name}");
                    }
                    else if (!string.IsNullOrWhiteSpace(selectedContact.CompanyName))
                    {
                        recipientsLines.Add($"{selectedContact.CompanyName}");
                    }
                }

                if(!string.IsNullOrEmpty(selectedContact.Department) && departmentVisibility && includeDepartmentNameAfterCompanyName)
                {
                    recipientsLines.Add($"{selectedContact.Department}");
                }
                // The address is added only when its first line is non-blank, as one CRLF-joined
                // group inside the block.
                var address = BaseUtils.GetAuthorAddress(selectedContact);
                if (address != null && !String.IsNullOrWhiteSpace(address.Address1))
                    recipientsLines.Add(string.Join("\r\n", address.LinesFormat));

                // E.g. a flagged contact with company "C" gets the block "C" plus any address,
                // while its name goes to the attention line; a flagged contact with no company or
                // address keeps its name, title and department in the block.
                if (selectedContact.IsSelected)
                {
                    if (recipientsLines.Count > 0)
                    {
                        textBoxAttention.Text += BaseUtils.GetTextToAddToAttentionLine($"{BaseUtils.GetAttentionLine(selectedContact, jobTitleVisibility, departmentVisibility && !includeDepartmentNameAfterCompanyName)}\n", textBoxAttention.Text);
                    }
                    else
                    {
                        if (names.Count > 0)
                        {
                            recipientsLines.Add(name);
                        }

                        if (!string.IsNullOrEmpty(selectedContact.JobTitle) && jobTitleVisibility == JobTitleVisibility.JobTitleInNewLine)
                        {
                            recipientsLines.Add($"{selectedContact.JobTitle}");
                        }

                        if (!string.IsNullOrEmpty(selectedContact.Department) && departmentVisibility)
                        {
                            recipientsLines.Add($"{selectedContact.Department}");
                        }

                    }
                }

                if (recipientsLines.Count > 0)
                {
                    recipients.Add(string.Join("\r\n", recipientsLines));
                    AddedRecipients.Add(selectedContact);
                }
            }
        }

        /// <summary>
        /// Rebuilds the salutation choices from the first recipient: the attention text is used
        /// when non-blank, otherwise the recipients text, with every line break normalised to
        /// U+000B first.
        /// </summary>
        private void TextBoxRecipients_TextChanged(object sender, TextChangedEventArgs e)
        {
            BaseUtils.RemoveRecipientsNotInTextBox(AddedRecipients, textBoxRecipients.Text, textBoxAttention.Text);
            var firstRecipient = BaseUtils.GetRecipientTextFirstRow(textBoxAttention.Text.Trim().Length > 0 ? textBoxAttention.Text.Replace("\r\n", "\u000B").Replace("\r", "\u000B").Replace("\n", "\u000B") : textBoxRecipients.Text.Replace("\r\n", "\u000B").Replace("\r", "\u000B").Replace("\n", "\u000B"));
            if (!string.IsNullOrEmpty(firstRecipient))
            {
                if (Salutations != null && Salutations.Count > 0)
                {
                    var matched = BaseUtils.GetFirstRecipientFirstAndLastName(firstRecipient);
                    if (matched != null)
                    {
                        var finalSalutations = new List<string>();
                        if(!String.IsNullOrEmpty(matched.FirstName)) {
                            finalSalutations.Add(matched.FirstName);
                        }
                        // Excluded titles are read from settings on every text change.
                        var salutationsToExclude = GetSalutationsToExclude();
                        // A title found on the recipient narrows the choices to that title alone;
                        // otherwise every configured salutation is combined with the name.
                        var salutations = !matched.Title.IsEmpty() ? new List<string>() { matched.Title } : Salutations;
                        string fullName = $"{matched.FirstName} {matched.LastName}".Trim();

                        if (!string.IsNullOrEmpty(fullName))
                            finalSalutations.Add(fullName);

                        // E.g. "Jean de Smet" with salutations "Mr." and "Sir", Sir excluded,
                        // gives Jean, Jean de Smet, Mr. Smet, Mr. de Smet, Mr. Jean de Smet, Sir.
                        foreach (var salutation in salutations)
                        {
                            // if there are excluded salutations and current salutation is among them, just add it and skip next actions
                            if (salutationsToExclude.Count > 0 && salutationsToExclude.Contains(salutation))
                            {
                                finalSalutations.Add(salutation);
                                continue;
                            }
                            
                            if (!string.IsNullOrEmpty(matched.LastName))
                            {
                                // The last whitespace-separated token is offered on its own, and
                                // the full surname is offered too only when it has more than one
                                // token.
                                var lastNames = matched.LastName.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                                if (lastNames != null && lastNames.Length > 0)
                                {
                                    finalSalutations.Add($"{salutation} {lastNames.LastOrDefault()}");

                                    if (lastNames.Length > 1)
                                    {
                                        finalSalutations.Add($"{salutation} {matched.LastName}");
                                    }
                                }
                            }


                            if (!string.IsNullOrEmpty(fullName))
                            {
                                finalSalutations.Add($"{salutation} {fullName}");
                            }
                        }
                        // When no name can be parsed from the first row, the previous choices are
                        // left in place.
                        comboBoxSalutation.ItemsSource = finalSalutations;
                    }
                }
            }
            else
            {
                // An empty first row restores the full configured salutation list.
                this.comboBoxSalutation.ItemsSource = Salutations;
            }
        }

        /// <summary>
        /// Reads the comma-separated Salutations setting with escaped commas restored and items
        /// trimmed; an empty setting yields a copy of the defaults.
        /// </summary>
        private List<string> GetSalutations()
        {
            List<string> salutations = new List<string>();
            var salutationsFromSettings = SoldeTo.Util.SettingsManager.GetSetting("Salutations", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            if (!string.IsNullOrEmpty(salutationsFromSettings))
            {
                salutations.AddRange(SettingsManager.UnescapeCommaCharacter(salutationsFromSettings.Split(',')).Select(x => x.Trim()).ToList());
            }
            else
            {
                salutations.AddRange(DefaultSalutations);
            }
            return salutations;
        }

        /// <summary>
        /// Same parsing as GetSalutations for the SalutationsToExclude setting, falling back to a
        /// copy of the default exclusions.
        /// </summary>
        private List<string> GetSalutationsToExclude()
        {
            List<string> excludedSalutations = new List<string>();
            var excludedSalutatoinsFromSettings = SoldeTo.Util.SettingsManager.GetSetting("SalutationsToExclude", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            if (!string.IsNullOrEmpty(excludedSalutatoinsFromSettings))
            {
                excludedSalutations.AddRange(SettingsManager.UnescapeCommaCharacter(excludedSalutatoinsFromSettings.Split(',')).Select(x => x.Trim()).ToList());
            }
            else
            {
                excludedSalutations.AddRange(DefaultExcludedSalutations);
            }
            return excludedSalutations;
        }

        private void LoadDS_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the form from data-source answers, replacing the saved answers loaded at
            // start-up.
            LoadAnswers(null, true);
        }

        /// <summary>
        /// Lets callers outside the pane run the OK sequence; the handler ignores its sender and
        /// event arguments.
        /// </summary>
        public void OKHandler()
        {
            buttonOK_Click(null, null);
        }

        private void SaveAnswersFile_Click(object sender, RoutedEventArgs e)
        {
            // Saves the form snapshot together with the inner control's result, selected entities
            // and every custom field value as key/value answers.
            var loadSave = LoadSaveManager.CreateLoadSave();
            DataFillAnswers answers = new DataFillAnswers();
            answers.PaneDTO = GetPaneDTO();
            var uc = MainContentControl.Content as DataFillInnerUserControl;
            answers.AOSResult = uc.AOSResult; ;
            answers.SelectedEntities = uc.SelectedEntities;
            foreach (var item in uc.FieldValues)
            {
                answers.Answers.Add(new DataFillAnswer() { Key = item.Key, Value = item.Value });
            }

            loadSave.SaveAnswers(answers);
        }

        private async void LoadAnswersFile_Click(object sender, RoutedEventArgs e)
        {
            // Custom field values are applied first; the file's pane values are then combined with
            // the current form snapshot via Merge and loaded through LoadAnswers' supplied-DTO
            // path.
            var answers = await LoadSaveManager.CreateLoadSave().LoadAnswers();
            if (answers?.Answers != null)
            {
                LoadedAnswers = answers;
                (MainContentControl.Content as DataFillInnerUserControl).ApplyValues(answers);
                if (answers.PaneDTO != null)
                    LoadAnswers(GetPaneDTO().Merge(answers.PaneDTO));
                // The retain button appears only after a file containing answers has been loaded.
                RetainAnswers.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void RetainAnswers_Click(object sender, RoutedEventArgs e)
        {
            // The static slot outlives this pane, so the next pane built reapplies these answers
            // in its constructor.
            DataFillAnswers.RetainedAnswers = LoadedAnswers;
            RetainAnswers.Visibility = System.Windows.Visibility.Collapsed;
            DropRetainedAnswers.Visibility = System.Windows.Visibility.Visible;
        }

        private void DropRetainedAnswers_Click(object sender, RoutedEventArgs e)
        {
            // The retain button returns only when there is a loaded file to retain again.
            DropRetainedAnswers.Visibility = System.Windows.Visibility.Collapsed;
            if (LoadedAnswers != null)
                RetainAnswers.Visibility = System.Windows.Visibility.Visible;
            DataFillAnswers.RetainedAnswers = null;
        }

        private void OnRecipientsPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Only rich-text pastes are reformatted; plain-text pastes proceed normally.
            if (e.SourceDataObject.GetDataPresent(DataFormats.Rtf, true))
            {
                string text = Utils.StripRichTextFormat(e.SourceDataObject.GetData(DataFormats.Rtf) as string);
                // Empty stripped text returns before the default paste is cancelled, so the paste
                // still goes through.
                if (string.IsNullOrEmpty(text)) return;
                // Splits on CRLF and on CR followed by U+0007, dropping empty pieces, then rejoins
                // with blank lines, e.g. rows "A" and "B" become "A\r\n\r\nB".
                string[] blocks = text.Trim()?.Split(new string[] { "\r\n", "\r\u0007" }, StringSplitOptions.RemoveEmptyEntries);
                var control = (TextBox)sender;
                // The default paste is cancelled and the reformatted text replaces the current
                // selection instead.
                e.CancelCommand();
                control.SelectedText = string.Join("\r\n\r\n", blocks);
            }
        }

        private void numericUpDownNumber_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Typed counts are only acted on once focus leaves the box.
            ChangeEnclosuresIfNeeded();
        }

        private void numericUpDownNumber_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Only value changes caused by a mouse click on the spinner act immediately; the flag
            // is cleared after one change.
            if (enclosureIsClicking)
            {
                ChangeEnclosuresIfNeeded();
                enclosureIsClicking = false;
            }
        }

        /// <summary>
        /// Keeps enclosure wording in step with the count: 1 with "none" selected picks the default
        /// singular; going from singular to plural picks the default plural unless the current item
        /// is already plural; going back picks the default singular unless the item is already
        /// singular.
        /// </summary>
        private void ChangeEnclosuresIfNeeded()
        {
            if (!doNotChangeSelectedEnclosure && enclosures != null)
            {
                // E.g. a count of 0 or empty is not plural, so moving from 3 to 0 with a
                // plural-only item selected picks the default singular.
                bool numberIsPlural = numericUpDownNumber.Value != null && numericUpDownNumber.Value > 1;
                if (numericUpDownNumber.Value == 1 && comboBoxEnclosures.SelectedIndex == 0)
                    comboBoxEnclosures.SelectedItem = enclosures.DefaultSingular;
                else if (numberIsPlural && !enclosureIsPlural &&
                    !enclosures.PluralValues.Contains(comboBoxEnclosures.SelectedItem))
                    comboBoxEnclosures.SelectedItem = enclosures.DefaultPlural;
                else if (enclosureIsPlural && !numberIsPlural &&
                    !enclosures.SingularValues.Contains(comboBoxEnclosures.SelectedItem))
                    comboBoxEnclosures.SelectedItem = enclosures.DefaultSingular;
                // The flag is updated even when no selection changes, so the next check compares
                // against this count.
                enclosureIsPlural = numberIsPlural;
            }
        }

        private void comboBoxEnclosures_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Picking a singular-only entry while the count is plural sets the count to 1; picking
            // an entry in neither list sets it to 0. The guard stops the resulting value change
            // from reselecting an enclosure.
            if (enclosureIsPlural && e.AddedItems.Count > 0 && enclosures.SingularValues.Contains(e.AddedItems[0] as string) &&
                !enclosures.PluralValues.Contains(e.AddedItems[0]))
            {
                doNotChangeSelectedEnclosure = true;
                numericUpDownNumber.Value = 1;
                enclosureIsPlural = false;
                doNotChangeSelectedEnclosure = false;
            }
            else if (e.AddedItems.Count > 0 && !enclosures.SingularValues.Contains(e.AddedItems[0] as string) &&
                !enclosures.PluralValues.Contains(e.AddedItems[0]))
            {
                doNotChangeSelectedEnclosure = true;
                numericUpDownNumber.Value = 0;
                enclosureIsPlural = false;
                doNotChangeSelectedEnclosure = false;
            }
        }

        /// <summary>
        /// A click that ends without changing the value must not leave the flag set for a later
        /// typed change.
        /// </summary>
        private void numericUpDownNumber_MouseUp(object sender, MouseButtonEventArgs e)
        {
            enclosureIsClicking = false;
        }

        private void numericUpDownNumber_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            enclosureIsClicking = true;
        }

        /// <summary>
        /// Moves the dragged author row to the position of the row dropped on, e.g. rows A,B,C with
        /// C dropped on A gives C,A,B, and A dropped on C gives B,C,A.
        /// </summary>
        private void Grid_Drop(object sender, DragEventArgs e)
        {
            int? idx = e.Data.GetData("Source") as int?;
            if (idx != null)
            {
                var oldpos = this.Authors.IndexOf((sender as Grid).DataContext as AuthorDTO);
                var item = this.Authors[idx.Value];
                this.Authors.RemoveAt(idx.Value);
                this.Authors.Insert(oldpos, item);
            }
        }

        private void MainContAdd_Click(object sender, RoutedEventArgs e)
        {
            // Adds an empty row directly after the row whose button was pressed, or at the end
            // when that row is not found.
            var author = (sender as Button).DataContext as AuthorDTO;
            var toadd = new AuthorDTO();
            if (author != null)
            {
                var idx = this.Authors.IndexOf(author);
                if (idx >= 0)
                    this.Authors.Insert((idx + 1), toadd);
                else
                    this.Authors.Add(toadd);
            }
            else
                this.Authors.Add(toadd);
        }

        /// <summary>
        /// Removing the last row puts back an empty placeholder so the list always has one entry.
        /// </summary>
        private void MainContRem_Click(object sender, RoutedEventArgs e)
        {
            var author = (sender as Button).DataContext as AuthorDTO;
            if (author != null)
            {
                this.Authors.Remove(author);
                if (this.Authors.Count == 0)
                    this.Authors.Add(new AuthorDTO());
            }
        }

        /// <summary>
        /// Replaces the pressed row's author in place, keeping its position in the list.
        /// </summary>
        private void buttonFindAuthor_Click(object sender, RoutedEventArgs e)
        {
            SelectAuthor_WPF selectAuthor = new SelectAuthor_WPF();
            selectAuthor.ShowDialog();
            if (selectAuthor.ResultOk)
            {
                var author = (sender as Button).DataContext as AuthorDTO;
                if (author != null)
                {
                    var toremove = this.Authors.IndexOf(author);
                    if (toremove >= 0)
                    {
                        this.Authors.RemoveAt(toremove);
                        this.Authors.Insert(toremove, selectAuthor.SelectedAuthor);
                    }
                }
            }
        }

        /// <summary>
        /// Waits 500 ms on a background thread, then on the UI thread starts a drag carrying the
        /// row's index only if the left button is still held, so a plain click does not begin a
        /// drag.
        /// </summary>
        private void dragButton_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(500);
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        // peculiarity to start dragging properly
                        if (e.LeftButton == MouseButtonState.Pressed)
                        {
                            DataObject data = new DataObject();
                            data.SetData("Source", this.Authors.IndexOf((sender as Button).DataContext as AuthorDTO));
                            try
                            {
                                DragDrop.DoDragDrop(sender as DependencyObject, data, DragDropEffects.Move);
                            }
                            catch (Exception)
                            {
                            }
                            e.Handled = true;
                        }
                    }));
                });
            }
        }

        /// <summary>
        /// Forwards to the inner data-fill control when one is hosted.
        /// </summary>
        public void UpdateCustomFields()
        {
            (MainContentControl.Content as DataFillInnerUserControl)?.UpdateCustomFields();
        }
    }
}
