/*
 * Collects letter data in a Word task pane and writes it into the active document: date,
 * recipients, CC/BCC, salutation, closing, enclosures, authors, assistant and office location. The
 * constructor hosts an inner data-fill control. It then sets up either the full set of letter
 * fields (custom template) or only authors and office location. On Update, RefreshDataOK builds a
 * PaneDTO from the controls through GetPaneDTO, switches the letterhead if the location changed,
 * inserts the DTO into the document and saves the answers. The AddedRecipients lists are kept in
 * step with their text boxes, and a group of enclosure flags keeps the count and the enclosure
 * combo box consistent.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Common.Language;
using SoldeTo.Common.Models;
using SoldeTo.Common.Models.ViewModels;
using SoldeTo.DataSource;
using SoldeTo.Letterhead;
using SoldeTo.MultiLanguage;
using SoldeTo.TaskPaneControls.WordDa;
using SoldeTo.TaskPaneControls.WordDa.AnswersLoadSave;
using SoldeTo.Util;
using SoldeTo.VSTOAuthor;
using SoldeTo.Windows;
using SoldeTo.Windows.WordDa;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Window = System.Windows.Window;
using static SoldeTo.Common.BaseUtils;
using ContentControl = System.Windows.Controls.ContentControl;
using Control = System.Windows.Controls.Control;
using DataFormats = System.Windows.DataFormats;
using TextBox = System.Windows.Controls.TextBox;
using Button = System.Windows.Controls.Button;
using ComboBox = System.Windows.Controls.ComboBox;
using Grid = System.Windows.Controls.Grid;
using UserControl = System.Windows.Controls.UserControl;
using Task = System.Threading.Tasks.Task;
using static SoldeTo.Util.CustomTaskPaneUtil;
using System.Windows.Threading;

namespace SoldeTo.TaskPaneControls.WordDa
{
    /// <summary>
    /// Interaction logic for DataFillUserControl.xaml
    /// </summary>
    public partial class DataFillUserControl : UserControl, IRefreshData
    {
        /// <summary>
        /// Data-source answers read at construction and again in LoadAnswers. The LoadDS button is
        /// shown when custom fields or a pane DTO with saved answers are present, and LoadDS_Click
        /// pushes CustomFields into the inner control.
        /// </summary>
        public DataSourceValues dataSourceValues = null;
        /// <summary>
        /// UI dispatcher captured in InitRefreshData. The drag-start timer in
        /// dragButton_PreviewMouseMove uses it to get back onto the UI thread after sleeping on a
        /// worker thread.
        /// </summary>
        private Dispatcher dispatcher;
        /// <summary>
        /// Chooses full versus partial initialisation in the constructor. It also decides whether
        /// Update runs the full RefreshDataOK or only the office-location refresh.
        /// </summary>
        private bool isCustomTemplate;
        /// <summary>
        /// Location last written to the document, set from loaded answers and after each update.
        /// RefreshDataOK changes the letterhead only when this and the current selection are both
        /// ints and differ, so while it is null no letterhead change happens.
        /// </summary>
        private int? previousOfficeLocationId;
        /// <summary>
        /// Set while buttonFindRecipients_Click edits the recipients text. This stops
        /// TextBoxRecipients_TextChanged from pruning AddedRecipients in the middle of that edit.
        /// </summary>
        private bool suppressRemoveAddedRecipient = false;
        /// <summary>
        /// Whether the enclosure count was above 1 at the last check. ChangeEnclosuresIfNeeded
        /// compares the new count against it to detect a move between singular and plural.
        /// </summary>
        private bool enclosureIsPlural;
        /// <summary>
        /// Enclosure lists from Utils.GetEnclosureList. AllWithNone feeds the combo box, and index
        /// 0 is treated as "none" (GetPaneDTO maps it to null).
        /// </summary>
        private EnclosureSettings enclosures;
        /// <summary>
        /// Set while comboBoxEnclosures_SelectionChanged adjusts the count, so that
        /// ChangeEnclosuresIfNeeded does not react by reselecting an item and start a feedback
        /// loop.
        /// </summary>
        private bool doNotChangeSelectedEnclosure;
        /// <summary>
        /// True between a left mouse press on the count control and the next value change or
        /// mouse-up. This lets spin-button clicks update the enclosure item at once, while typed
        /// values wait for focus loss.
        /// </summary>
        private bool enclosureIsClicking;
        /// <summary>
        /// Text placed after the closing. It comes from the ClosingEndChar setting and falls back
        /// to "," only when the setting is missing; an empty setting stays empty.
        /// </summary>
        private string closingEndChar;
        /// <summary>
        /// True only for custom templates. Saving and loading answer files include or restore the
        /// letter PaneDTO only when this is set.
        /// </summary>
        private bool hasRefreshData;

        /// <summary>
        /// Location selected when the pane was marked just created, or as restored from answers.
        /// GetPaneDTO reports it as OriginalOfficeLocationId only while the current selection still
        /// equals it; otherwise it reports -1.
        /// </summary>
        private int? originalLocationDropdownSelection;
        private bool justCreated;
        /// <summary>
        /// Set true at the end of the constructor and cleared after the first Update of a
        /// just-created pane, so TryRestoreSelection runs at most once.
        /// </summary>
        private bool firstTimePressedOK = false;
        /// <summary>
        /// Contacts picked through the contact dialog whose text is in the recipients box. Text
        /// edits prune it through RemoveRecipientsNotInTextBox, and it is sent as both Tos and
        /// AddedRecipients. It is created only in InitRefreshData.
        /// </summary>
        private List<SelectedContact> AddedRecipients { get; set; }

        /// <summary>
        /// Contacts picked for CC. They are passed back to the dialog and pruned on text edits;
        /// GetPaneDTO reads only the CC text, not this list.
        /// </summary>
        private List<SelectedContact> AddedCCRecipients { get; set; }

        /// <summary>
        /// BCC counterpart of AddedCCRecipients. It is likewise not copied into the PaneDTO.
        /// </summary>
        private List<SelectedContact> AddedBCCRecipients { get; set; }

        /// <summary>
        /// Author rows of the pane, bound through each row button's DataContext. It is seeded with
        /// one entry, and MainContRem_Click adds an empty placeholder whenever removal would leave
        /// it empty.
        /// </summary>
        public ObservableCollection<AuthorDTO> Authors { get; set; }

        private AuthorDTO Assistant { get; set; }
        /// <summary>
        /// Last answers file loaded. RetainAnswers_Click copies it into the static
        /// DataFillAnswers.RetainedAnswers.
        /// </summary>
        private DataFillAnswers LoadedAnswers { get; set; }


        /// <summary>
        /// Fallback list used by GetSalutations when the Salutations setting is empty or missing.
        /// </summary>
        private List<string> DefaultSalutations { get; set; }
        /// <summary>
        /// Fallback for GetSalutationsToExclude. Excluded salutations are suggested alone, without
        /// a name appended.
        /// </summary>
        private List<string> DefaultExcludedSalutations { get; set; }
        /// <summary>
        /// Effective salutation list, restored as the combo box source whenever the recipients box
        /// has no first row.
        /// </summary>
        private List<string> Salutations { get; set; }
        /// <summary>
        /// Raw closing texts, possibly containing "###". DefaultClosingIndex indexes into this
        /// list.
        /// </summary>
        public List<string> ClosingStatements { get; private set; }
        public int DefaultClosingIndex { get; private set; }
        /// <summary>
        /// Pairs of a control and the validation function name read from FieldsRequiringValidation.
        /// Control_LostKeyboardFocus looks up the sender here.
        /// </summary>
        public List<KeyValuePair<Control, string>> FieldFunctionList { get; private set; }
        public bool HasAuthorRepeatBlock { get; set; }
        /// <summary>
        /// Delegates to the inner control, giving 0 when MainContentControl does not hold a
        /// DataFillInnerUserControl.
        /// </summary>
        public int ControlsFound => ((MainContentControl.Content as DataFillInnerUserControl)?.ControlsFound ?? 0);
        /// <summary>
        /// False unless the inner control's DataContext is a DataFillViewModel that is showing
        /// questions.
        /// </summary>
        public bool ShowingQuestions => ((MainContentControl.Content as DataFillInnerUserControl)?.DataContext as DataFillViewModel)?.ShowingQuestions ?? false;

        /// <summary>
        /// Same panel whose children OrderFields reorders.
        /// </summary>
        public Panel ParentControl => CustomRefreshData;

        /// <summary>
        /// Setting true snapshots the current location selection into
        /// originalLocationDropdownSelection. Setting false leaves the earlier snapshot in place.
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

        public bool AnyFieldFound { get; set; }

        /// <summary>
        /// Builds the pane. The inner control is configured first, then the letter fields are set
        /// up, and then retained answers are applied over the inner control's values.
        /// </summary>
        public DataFillUserControl(bool isCustomTemplate = false, int selectedAuthorId = 0)
        {
            InitializeComponent();

            // The options dialog is constructed only to read its prompt, chevron and
            // square-bracket settings for the inner control; it is not shown here.
            var dataFillOptionsDialog = new DataFillOptionsDialog();
            MainContentControl.Content = new DataFillInnerUserControl(true, dataFillOptionsDialog.UsePrompt,
                dataFillOptionsDialog.UseChevrons, dataFillOptionsDialog.UseSquareBrackets, false, this, selectedAuthorId);
            this.DataContext = this;
            this.isCustomTemplate = isCustomTemplate;
            // Custom templates get every letter field through InitRefreshData, which itself calls
            // InitPartialRefreshData. Other templates get only authors and office location.
            if (isCustomTemplate)
            {
                this.hasRefreshData = true;
                InitRefreshData();
            }
            else
            {
                InitPartialRefreshData();
            }
            // The LoadDS button is revealed only when the data source supplies custom fields.
            this.dataSourceValues = TaskPaneUtil.GetDataSourceAnsweresDTO();
            if (this.dataSourceValues?.CustomFields != null)
            {
                LoadDS.Visibility = Visibility.Visible;
            }

            // Answers retained from an earlier pane are applied straight away. The drop button is
            // shown so the user can clear them.
            if (DataFillAnswers.RetainedAnswers != null)
            {
                DropRetainedAnswers.Visibility = Visibility.Visible;
                (MainContentControl.Content as DataFillInnerUserControl)?.ApplyValues(DataFillAnswers.RetainedAnswers);
            }

            // Any later resize stores the task pane width through CustomTaskPaneUtil.
            this.SizeChanged += this.DataFillUserControl_SizeChanged;
            firstTimePressedOK = true;
        }

        private void DataFillUserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CustomTaskPaneUtil.SaveTaskpaneWidthIfNeeded(e);
        }

        /// <summary>
        /// Initialises every letter field. The order matters: closings are set up before
        /// LoadAnswers because it restores a closing and applies the author's default closing to
        /// the same combo box. Enclosures are bound before LoadAnswers so a saved enclosure can be
        /// selected. enclosureIsPlural is read last, after answers have restored the count.
        /// </summary>
        private void InitRefreshData()
        {
            // RTF pasted into the recipients box is rewritten by OnRecipientsPaste into
            // blank-line-separated blocks.
            DataObject.AddPastingHandler(textBoxRecipients, OnRecipientsPaste);

            Utils.UpdateCurrentCultureShortDateFormat();
            this.HasAuthorRepeatBlock = Utils.DocumentHasAuthorRepeatBlock(ThisAddIn.Instance.Application.ActiveDocument);

            dateTimePickerDate.SelectedDate = DateTime.Today;
            this.dispatcher = Dispatcher.CurrentDispatcher;


            InitPartialRefreshData();

            // An assistant is looked up only for an id above 0. The name is shown as "First Last".
            int currentAssistantId = AdminPanelWebApi.GetCurrentAsistantId();
            if (currentAssistantId > 0)
            {
                var assistantAuthor = AdminPanelWebApi.GetAuthor(currentAssistantId);
                if (assistantAuthor != null)
                {
                    Assistant = assistantAuthor.ToAuthorDTO();
                    textBoxAssistant.Text = Assistant?.FirstName + " " + Assistant?.LastName;
                }
            }

            // These lists exist only on this path. The CC/BCC pick handlers and their TextChanged
            // handlers use them.
            AddedRecipients = new List<SelectedContact>();
            AddedCCRecipients = new List<SelectedContact>();
            AddedBCCRecipients = new List<SelectedContact>();
            SettingsManager.PopulateComboboxWithDeliveryOptions(comboBoxDelivery);
            SettingsManager.PopulateComboboxWithHandlingOptions(comboBoxHandling);

            // The include-fax checkbox is restored from its preserved state, defaulting to
            // checked. RefreshDataOK saves it again.
            checkBoxIncludeAuthorFax.IsChecked = CheckboxStatePreserver.LoadValue("IncludeAuthorFax", "IncludeAuthorFax", true);

            // UpdateDefaultClosingIndex reads ClosingStatements, so the statements must be built
            // first.
            this.UpdateClosingStatements();
            this.UpdateDefaultClosingIndex();
            this.UpdateClosingEndChar();
            this.InitFieldValidation();


            DefaultSalutations = new List<string>()
            {
                "Counsel", "Mr.", "Ms.", "Mrs.", "Mr/Ms.", "Mr/Mrs.", "Mx.", "Madame", "Mesdames", "Sir", "Sirs", "Sir/Madame", "Sirs/Mesdames"
            };

            // When a salutation in this list is suggested, it appears alone rather than joined to
            // a name.
            DefaultExcludedSalutations = new List<string>()
            {
                "Counsel", "Sir", "Madame", "Sir/Madame", "Sirs/Mesdames", "Sirs", "Mesdames"
            };

            // Runs after both default lists exist because GetSalutations falls back to
            // DefaultSalutations.
            Salutations = GetSalutations();


            comboBoxSalutation.ItemsSource = Salutations;

            enclosures = Utils.GetEnclosureList();
            if (enclosures != null)
            {
                // The count starts at 0 with index 0 (the "none" item) selected. GetPaneDTO turns
                // index 0 into no enclosure.
                comboBoxEnclosures.ItemsSource = enclosures.AllWithNone;
                numericUpDownNumber.Value = 0;
                comboBoxEnclosures.SelectedIndex = 0;
            }

            OrderFields();



            LoadAnswers();

            enclosureIsPlural = numericUpDownNumber.Value.HasValue && numericUpDownNumber.Value.Value > 1;

        }

        /// <summary>
        /// Seeds Authors with the current author, or an empty AuthorDTO, so there is always one
        /// row. It then picks an office location in priority order: the author's own LocationId
        /// first. Otherwise it uses the author's CompanyId, or the template's company id, and
        /// resolves that company's office through the web API. A company id of 0 counts as none.
        /// </summary>
        private void InitPartialRefreshData()
        {
            Authors = new ObservableCollection<AuthorDTO>();
            var currentAuthor = ManageUsers.CurrentAuthor;
            this.Authors.Add(currentAuthor?.ToAuthorDTO() ?? new AuthorDTO());

            this.comboBoxOfficeLocation.ItemsSource = Utils.GetLocationsForCombobox();

            // -1 is the "nothing found" marker that leaves the combo box unselected.
            int locId = -1;

            // first try to initialize from user's settings
            var authorSettings = ManageUsers.CurrentAuthorSettings;
            if (authorSettings.LocationId != null)
            {
                locId = authorSettings.LocationId.Value;
            }
            // then try to figure it out from the user's company or the template's properties
            else
            {
                var companyId = authorSettings.CompanyId ?? DocumentPropertyUtil.GetTemplateCompanyID();
                if (companyId.HasValue && companyId.Value != 0)
                {
                    locId = BaseUtils.GetCompanyOfficeId(AdminPanelWebApi.GetCompanyDetails(companyId.Value));
                }
            }
            // if none of the previous is defined then the combobox will be not selected

            if (locId >= 0)
            {
                // Reached only for a non-negative location id, so a failed lookup keeps the combo
                // box empty.
                this.comboBoxOfficeLocation.SelectedValue = locId;
            }
        }

        /// <summary>
        /// Reorders the children of CustomRefreshData according to the TaskPaneFieldOrder setting
        /// for the document's language.
        /// </summary>
        public void OrderFields()
        {
            var fieldOrder = SettingsManager.GetSetting("TaskPaneFieldOrder", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            var orderer = new TaskpaneFieldOrderer();
            orderer.OrderFields(fieldOrder, this.CustomRefreshData);
        }

        /// <summary>
        /// Parses FieldsRequiringValidation as "Field,Function" pairs separated by ";", trimming
        /// each part. For example, "Re Line,Fn;CC,Fn2" gives two pairs. An entry with no comma, or
        /// a field name TranslateFieldToControl does not know, is skipped. Each matched control
        /// gets a LostKeyboardFocus handler.
        /// </summary>
        private void InitFieldValidation()
        {
            var fieldList = SettingsManager.GetSetting("FieldsRequiringValidation", "Letters");
            var fieldFunctionList = new List<KeyValuePair<Control, string>>();

            if (fieldList != null)
            {
                foreach(var fieldPair in fieldList.Split(';').Select(x => x.Trim()).ToList())
                {
                    var list = fieldPair.Split(',').Select(x => x.Trim()).ToList();
                    if (list.Count > 1)
                    {
                        var control = TranslateFieldToControl(list[0]);
                        if (control != null)
                        {
                            fieldFunctionList.Add(new KeyValuePair<Control, string>(control, list[1]));
                            control.LostKeyboardFocus += Control_LostKeyboardFocus;
                        }
                    }
                }
            }

            // Assigned even when the setting is missing, giving an empty list rather than null.
            this.FieldFunctionList = fieldFunctionList;
        }

        /// <summary>
        /// Validates a field when it loses focus. Empty text is never checked. On failure, a modal
        /// message is shown and the field is cleared: a text box loses its text, and a combo box
        /// loses both its selection and its text.
        /// </summary>
        private void Control_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // When no pair matches, FirstOrDefault returns a default pair whose Value is null, so
            // the handler does nothing.
            var function = this.FieldFunctionList.Where(x => x.Key == sender as Control).FirstOrDefault().Value;
            if (function != null)
            {
                string controlText = null;
                if (sender is TextBox)
                    controlText = (sender as TextBox).Text;
                else if (sender is ComboBox)
                    controlText = (sender as ComboBox).Text;

                if (!string.IsNullOrEmpty(controlText) && !Utils.ValidateField(function, controlText))
                {
                    var window = new VelvirenInformationWindow(LanguageManager.GetTranslation(912, "Input is invalid, please re-enter."),
                        LanguageManager.GetTranslation(913, "Invalid Input"));
                    window.ShowDialog();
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
        /// Maps the setting's field labels to controls by exact, case-sensitive match. Any other
        /// label gives null, and InitFieldValidation ignores it.
        /// </summary>
        private Control TranslateFieldToControl(string fieldName)
        {
            switch (fieldName)
            {
                case "Recipient(s)":
                    {
                        return textBoxRecipients;
                    }
                case "Salutation":
                    {
                        return comboBoxSalutation;
                    }
                case "CC":
                    {
                        return textBoxCC;
                    }
                case "BCC":
                    {
                        return textBoxBCC;
                    }
                case "Our File Number":
                    {
                        return textBoxFileNumber;
                    }
                case "Their File Number":
                    {
                        return textBoxClientFileNumber;
                    }
                case "Delivery":
                    {
                        return comboBoxDelivery;
                    }
                case "Handling":
                    {
                        return comboBoxHandling;
                    }
                case "Office Location":
                    {
                        return comboBoxOfficeLocation;
                    }
                case "Re Line":
                    {
                        return textBoxReLine;
                    }
                case "Closing":
                    {
                        return comboBoxClosing;
                    }
                case "Enclosure(s)":
                    {
                        return comboBoxEnclosures;
                    }
                case "EnclosureNo":
                    {
                        return numericUpDownNumber;
                    }
                default:
                    return null;
            }
        }

        internal void FillTitleOfDocument(string formName)
        {
            (MainContentControl.Content as DataFillInnerUserControl)?.FillTitleOfDocument(formName);
        }

        /// <summary>
        /// With no Closings setting, a built-in list is bound as plain strings. Otherwise the
        /// setting is split on "|" when it contains one, else on ",", with escaped commas restored
        /// and parts trimmed. The items are bound as pairs whose shown text swaps "###" for a
        /// bullet while the selected value keeps the raw text. For example, "Regards ###" shows as
        /// "Regards ⚫" but GetPaneDTO sends "Regards ###".
        /// </summary>
        private void UpdateClosingStatements()
        {
            var statementsSetting = SettingsManager.GetSetting("Closings", "Glossary", null, MLanguageUtil.ActiveDocumentLanguage);

            if (statementsSetting == null)
            {
                this.ClosingStatements = new List<string>() { "Yours truly", "Yours very truly", "Sincerely", "Regards", "Best regards", "Kindest regards" };
                this.comboBoxClosing.ItemsSource = this.ClosingStatements;
            }
            else
            {
                char splitChar;
                if (statementsSetting.Contains('|'))
                {
                    splitChar = '|';
                }
                else
                {
                    splitChar = ',';
                }

                this.ClosingStatements = SettingsManager.UnescapeCommaCharacter(statementsSetting.Split(splitChar)).Select(it => it.Trim()).ToList();



                var possibleSelections = ClosingStatements.Select(x => new KeyValuePair<string, string>(x, x.Replace("###", "⚫"))).ToList();
                comboBoxClosing.ItemsSource = possibleSelections;
                comboBoxClosing.DisplayMemberPath = "Value";
                comboBoxClosing.SelectedValuePath = "Key";
            }
        }

        /// <summary>
        /// Priority: the current author's DefaultClosing, matched exactly in ClosingStatements.
        /// Next comes the ClosingsDefaultIdx setting, defaulting to -1. An index past the end
        /// becomes -1, which leaves no closing selected. For example, with six closings, a setting
        /// of 7 ends as -1.
        /// </summary>
        private void UpdateDefaultClosingIndex()
        {
            var userDefaultClosing = ManageUsers.CurrentAuthor;
            if (!string.IsNullOrEmpty(userDefaultClosing?.DefaultClosing))
            {
                this.DefaultClosingIndex = this.ClosingStatements.IndexOf(userDefaultClosing.DefaultClosing);
            }
            else
            {
                this.DefaultClosingIndex = -1;
            }

            if (this.DefaultClosingIndex < 0)
            {
                this.DefaultClosingIndex = SettingsManager.GetSettingAsInt("ClosingsDefaultIdx", "Glossary", -1, MLanguageUtil.ActiveDocumentLanguage);
            }

            if (this.DefaultClosingIndex > (this.ClosingStatements.Count - 1))
            {
                this.DefaultClosingIndex = -1;
            }

            this.comboBoxClosing.SelectedIndex = this.DefaultClosingIndex;
        }

        private void UpdateClosingEndChar()
        {
            this.closingEndChar = SettingsManager.GetSetting("ClosingEndChar", "Glossary", null, MLanguageUtil.ActiveDocumentLanguage);
            if (this.closingEndChar == null)
            {
                this.closingEndChar = ",";
            }

        }

        /// <summary>
        /// Restores letter fields from one of three sources. The first is an explicit paneDTO, as
        /// when merged from an answers file. The second is a new DTO built from the data source
        /// plus saved answers (fromDS false). The third is the data source's own PaneDTO after
        /// loading answers (fromDS true). The date is always overwritten. Most other fields change
        /// only when the saved value is non-blank, so blank saved values keep what the control
        /// already shows.
        /// </summary>
        public void LoadAnswers(PaneDTO paneDTO = null, bool fromDS = false)
        {
            if (paneDTO == null)
            {
                if (fromDS == false)
                {
                    dataSourceValues = TaskPaneUtil.GetDataSourceAnsweresDTO();
                    paneDTO = TaskPaneUtil.GetNewPaneDTO(dataSourceValues);
                    paneDTO = TaskPaneUtil.LoadAnswers(paneDTO);
                    if (dataSourceValues?.PaneDTO != null && TaskPaneUtil.AnswersFound)
                    {
                        LoadDS.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    paneDTO = TaskPaneUtil.GetDataSourceAnsweresDTO(TaskPaneUtil.LoadAnswers(null)).PaneDTO;
                }
            }

            if (paneDTO != null)
            {
                dateTimePickerDate.SelectedDate = paneDTO.Date;
                // With no saved text but saved contacts, the text is rebuilt from the contacts as
                // blank-line-separated blocks. CreateRecipientText also appends those contacts to
                // AddedRecipients, and the next block then replaces that list with the saved one.
                if (paneDTO.Recipients == null && paneDTO.AddedRecipients != null)
                {
                    var recipients = new List<string>();
                    CreateRecipientText(paneDTO.AddedRecipients, recipients);
                    textBoxRecipients.Text = string.Join("\r\n\r\n", recipients);
                }
                else if (!String.IsNullOrWhiteSpace(paneDTO.Recipients))
                {
                    textBoxRecipients.Text = paneDTO.Recipients;
                }

                if (paneDTO.AddedRecipients?.Count > 0)
                {
                    AddedRecipients = paneDTO.AddedRecipients;
                }

                if (!String.IsNullOrWhiteSpace(paneDTO.CC))
                {
                    textBoxCC.Text = paneDTO.CC;
                }

                if (!String.IsNullOrWhiteSpace(paneDTO.FileNumber))
                {
                    textBoxFileNumber.Text = paneDTO.FileNumber;
                }

                if (!String.IsNullOrWhiteSpace(paneDTO.ClientFileNumber))
                {
                    textBoxClientFileNumber.Text = paneDTO.ClientFileNumber;
                }

                if (!String.IsNullOrWhiteSpace(paneDTO.BCC))
                {
                    textBoxBCC.Text = paneDTO.BCC;
                }

                if (!String.IsNullOrWhiteSpace(paneDTO.ReLine))
                {
                    textBoxReLine.Text = paneDTO.ReLine;
                }

                // The count is written through Text and only when it is positive, so a saved 0
                // keeps the current count.
                if (paneDTO.Number > 0)
                {
                    numericUpDownNumber.Text = paneDTO.Number.ToString();
                }

                // A saved author list replaces all rows. Otherwise a single saved author replaces
                // them, and with neither the rows are left as they are.
                if (paneDTO.Authors?.Count > 0)
                {
                    this.Authors.Clear();
                    foreach (var a in paneDTO.Authors.Select(x => x.ToAuthorDTO()))
                        this.Authors.Add(a);
                }
                else
                {
                    var author = paneDTO.Author?.ToAuthorDTO();
                    if (author != null)
                    {
                        this.Authors.Clear();
                        this.Authors.Add(author);
                    }
                }

                var assistant = paneDTO.Assistant?.ToAuthorDTO();
                if (assistant != null)
                {
                    this.Assistant = assistant;
                    var assistantName = assistant?.FirstName + " " + assistant?.LastName;
                    if (!string.IsNullOrWhiteSpace(assistantName))
                    {
                        textBoxAssistant.Text = assistantName;
                    }
                }

                // Each combo box value is restored only when its saved value is not blank.
                if (!String.IsNullOrWhiteSpace(paneDTO.OfficeLocation))
                {
                    Utils.SetComboBoxValue(comboBoxOfficeLocation, paneDTO.OfficeLocation);
                }

                // Always overwritten, even with null, so GetPaneDTO compares against the restored
                // original rather than the snapshot taken by JustCreated.
                this.originalLocationDropdownSelection = paneDTO.OriginalOfficeLocationId;

                if (paneDTO.OfficeLocationId != null)
                {
                    // Also recorded as the previous location, so the next update changes the
                    // letterhead only if the user picks a different one.
                    comboBoxOfficeLocation.SelectedValue = paneDTO.OfficeLocationId.Value;
                    this.previousOfficeLocationId = paneDTO.OfficeLocationId;
                }

                if (!String.IsNullOrWhiteSpace(paneDTO.Delivery))
                {
                    Utils.SetComboBoxValue(comboBoxDelivery, paneDTO.Delivery);
                }

                if (!String.IsNullOrWhiteSpace(paneDTO.Handling))
                {
                    Utils.SetComboBoxValue(comboBoxHandling, paneDTO.Handling);
                }

                if (!String.IsNullOrWhiteSpace(paneDTO.Salutation))
                {
                    Utils.SetComboBoxValue(comboBoxSalutation, paneDTO.Salutation);
                }

                if (!String.IsNullOrWhiteSpace(paneDTO.Closing))
                {
                    Utils.SetComboBoxValue(comboBoxClosing, paneDTO.Closing);
                }

                if (!String.IsNullOrWhiteSpace(paneDTO.Enclosures))
                {
                    Utils.SetComboBoxValue(comboBoxEnclosures, paneDTO.Enclosures);
                }

                // The default closing is applied after the saved closing has been restored. It
                // uses the first author, or the current user when there are no authors and the
                // user's id is above 0.
                if (this.Authors.FirstOrDefault() != null)
                {
                    Utils.SetDefaultClosing(this.Authors.FirstOrDefault(), this.comboBoxClosing);
                }
                else
                {
                    var user = ManageUsers.CurrentAuthor;
                    if (user?.Id > 0)
                        Utils.SetDefaultClosing(user.ToAuthorDTO(), this.comboBoxClosing);
                }
            }
        }

        /// <summary>
        /// Writes the pane's values into the document. With onlyOfficeLocation,
        /// PaneUtils.UsedContentControls is first limited to "LX-TEMPLATE" content controls whose
        /// titles belong to the OfficeLocationField entry. The finally block resets it to null so
        /// that filter does not outlive this call, even when insertion throws.
        /// </summary>
        private void RefreshDataOK(bool onlyOfficeLocation = false)
        {
            if (onlyOfficeLocation)
            {
                var fieldName = "OfficeLocationField";
                var fieldvalues = GetFieldContentControls();
                var contentControlTitles = fieldvalues[fieldName];
                PaneUtils.UsedContentControls = ThisAddIn.Instance.Application.ActiveDocument.GetAllContentControls("LX-TEMPLATE")
                    .Where(x => x.Title != null && contentControlTitles.Contains(x.Title)).Select(x => (object)x)
                    .ToList();
            }

            try
            {
                // The DTO is built before any letterhead change, from the controls as they stand.
                var paneDTO = GetPaneDTO();



                var change = false;
                // The letterhead is replaced only when both the new and previous locations are
                // ints and differ. Its result is passed on as locationChanged.
                if (comboBoxOfficeLocation.SelectedValue is int newLocationRef && this.previousOfficeLocationId is int previousLocationRef)
                {
                    if (newLocationRef != previousLocationRef)
                    {
                        var updateLetterhead = new ExistingLetterhead();
                        change = updateLetterhead.ChangeLetterhead(newLocationRef);
                    }
                }

                // Recorded after the comparison so the next update compares against what was just
                // written.
                this.previousOfficeLocationId = comboBoxOfficeLocation.SelectedValue as int?;


                var answers = TaskPaneUtil.LoadAnswers(null, null, true);
                // Both recipient layout settings default to 3 when missing.
                PaneUtils.InsertGeneralTemplateDTO(ThisAddIn.Instance.Application.ActiveDocument, paneDTO, TemplateType.FrenchGeneralVersionOne, new PaneSettings()
                {
                    HorizontalRecipientsColumnCount = SettingsManager.GetSettingAsInt("HorizontalRecipientsColumnCount", "Letters", 3),
                    MinRecipientCountForHorizontal = SettingsManager.GetSettingAsInt("MinRecipientCountForHorizontal", "Letters", 3)
                }, answers: answers, locationChanged: change);

                // Runs after insertion and uses PaneUtils.ClosingsFound together with the same
                // answers passed to the insert.
                Utils.AddPromptInClosing(PaneUtils.ClosingsFound, paneDTO, answers);

                // The DTO and the fax checkbox state are persisted only when insertion did not
                // throw.
                TaskPaneUtil.SaveAnswers(paneDTO);
                CheckboxStatePreserver.SaveValue("IncludeAuthorFax", "IncludeAuthorFax", checkBoxIncludeAuthorFax.IsChecked ?? false);
            }
            finally
            {
                PaneUtils.UsedContentControls = null;
            }            
        }

        private PaneDTO GetPaneDTO()
        {
            int.TryParse(numericUpDownNumber.Text, out var number);
            var paneDTO = new PaneDTO
            {
                Type = TemplateType.FrenchGeneralVersionOne,
                CompanyId = DocumentPropertyUtil.GetTemplateCompanyID()
            };

            paneDTO.Date = dateTimePickerDate.SelectedDate ?? DateTime.Today;
            paneDTO.OrdinalFirstDayOfMonth = SettingsManager.GetSetting("OrdinalFirstDayOfMonth", "Letters", "", MLanguageUtil.ActiveDocumentLanguage);
            // Nullable comparison. With an original of 4, a current 4 gives 4 and a current 7
            // gives -1. When both are null the result is null.
            paneDTO.OriginalOfficeLocationId = this.comboBoxOfficeLocation.SelectedValue as int? == this.originalLocationDropdownSelection
                ? this.originalLocationDropdownSelection
                : -1;
            paneDTO.OfficeLocationId = comboBoxOfficeLocation.SelectedValue as int?;
            paneDTO.Recipients = textBoxRecipients.Text.Replace("\r\n", "\u000B");
            paneDTO.Tos = this.AddedRecipients?.ToArray();
            paneDTO.FileNumber = textBoxFileNumber.Text;
            paneDTO.Salutation = comboBoxSalutation.Text;
            paneDTO.IncludeAuthorFax = checkBoxIncludeAuthorFax.IsChecked ?? false;
            // A closing picked from the list sends its raw SelectedValue, including any "###".
            // Typed text is sent as is.
            paneDTO.Closing = comboBoxClosing.SelectedValue is string ? (comboBoxClosing.SelectedValue as string) : comboBoxClosing.Text;
            paneDTO.ClosingEndChar = this.closingEndChar;
            paneDTO.Delivery = comboBoxDelivery.SelectedValue is string ? (comboBoxDelivery.SelectedValue as string) : comboBoxDelivery.Text;
            paneDTO.Handling = comboBoxHandling.SelectedValue is string ? (comboBoxHandling.SelectedValue as string) : comboBoxHandling.Text;
            paneDTO.ClientFileNumber = textBoxClientFileNumber.Text;
            paneDTO.FileNumberTagSetting = SettingsManager.GetSetting("FileNoTag", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            paneDTO.ReLine = textBoxReLine.Text;
            // Index 0 is the "none" item from AllWithNone and sends null.
            paneDTO.Enclosures = comboBoxEnclosures.SelectedIndex == 0 ? null : comboBoxEnclosures.SelectedValue is string ? (comboBoxEnclosures.SelectedValue as string) : comboBoxEnclosures.Text;
            paneDTO.Number = number;
            paneDTO.CC = textBoxCC.Text.Replace("\r\n", "\u000B");
            paneDTO.BCC = textBoxBCC.Text.Replace("\r\n", "\u000B");
            paneDTO.AddedRecipients = this.AddedRecipients;

            var MultiLanguage = MLanguageUtil.ActiveDocumentLanguage;
            var authors = new List<AuthorWithPathsDTO>();
            foreach (var author in this.Authors)
            {
                // Empty placeholder rows have no DisplayName and are skipped.
                if (!String.IsNullOrWhiteSpace(author.DisplayName))
                {
                    authors.Add(AdminPanelWebApi.GetAuthor(author.Id, MultiLanguage));
                }

            }

            paneDTO.Authors = authors;
            // With no assistant, an empty AuthorWithPathsDTO is sent instead of null.
            paneDTO.Assistant = this.Assistant == null
                ? new AuthorWithPathsDTO()
                : AdminPanelWebApi.GetAuthor(this.Assistant.Id, MultiLanguage);


            if (paneDTO.Recipients.Trim().Split(new[] { "\r\n\r\n", "\r\r", "\n\n", "\u000B\u000B" }, StringSplitOptions.RemoveEmptyEntries).ToList().Count > 1)
            {
                paneDTO.AttentionTranslation = SettingsManager.GetSetting("AttentionLineLabel", "Letters", paneDTO.AttentionTranslation, MLanguageUtil.ActiveDocumentLanguage);
            }

            return paneDTO.ApplyDateSettings();
        }

        /// <summary>
        /// Opens the contact picker with the current AddedRecipients. On OK, removed contacts' text
        /// is cleared from the box and new contacts are formatted and added to AddedRecipients.
        /// Their blocks are then appended after a blank line, or used as the whole text when the
        /// box is blank. A cancelled dialog changes nothing.
        /// </summary>
        private void buttonFindRecipients_Click(object sender, EventArgs e)
        {
            suppressRemoveAddedRecipient = true;
            ImportContacts_WPF importContact = new ImportContacts_WPF(RecipientType.Tos, false, DataGridSelectionMode.Extended,
                Authors.FirstOrDefault()?.Id, this.AddedRecipients, true, false, false, false, false);
            importContact.ShowDialog();
            var recipients = new List<string>();

            if (importContact.ResultOk)
            {
                RemoveContactsFromTextBoxes(importContact.RemovedContacts, textBoxRecipients, null, null, true);
                CreateRecipientText(importContact.SelectedContacts, recipients, importContact.JobTitleVisibility,
                    importContact.CompanyNameVisibility, importContact.DepartmentVisibility);
            }

            // Each contact block is separated by a blank line, matching how LoadAnswers rebuilds
            // text and how GetPaneDTO counts blocks.
            var selection = string.Join("\r\n\r\n", recipients);
            if (!string.IsNullOrEmpty(selection))
            {
                if (textBoxRecipients.Text.Trim().IsEmpty())
                {
                    textBoxRecipients.Text = selection;
                }
                else
                {
                    textBoxRecipients.Text += "\r\n\r\n" + selection;
                }
            }
            suppressRemoveAddedRecipient = false;
        }

        private void buttonToday_Click(object sender, EventArgs e)
        {
            dateTimePickerDate.SelectedDate = DateTime.Today;
        }

        private void buttonFindAssistant_Click(object sender, EventArgs e)
        {
            SelectAuthor_WPF authorSelect = new SelectAuthor_WPF();
            authorSelect.ShowDialog();

            if (authorSelect.ResultOk)
            {
                this.Assistant = authorSelect.SelectedAuthor;
                textBoxAssistant.Text = this.Assistant.FirstName + " " + this.Assistant.LastName;
            }
        }

        /// <summary>
        /// Formats one multi-line block per contact, appends it to recipients and adds the contact
        /// to AddedRecipients. Name parts are joined by spaces. The job title follows the name
        /// after a comma (AddressBlock) or takes its own line (SeparateLine). The department goes
        /// before or after the company according to the setting. The company is followed by the
        /// address when Address1 is non-blank. A contact that yields no lines is neither output nor
        /// added.
        /// </summary>
        private void CreateRecipientText(List<SelectedContact> selectedContacts, List<string> recipients,
            JobTitleVisibility jobTitleVisibility = JobTitleVisibility.None, bool companyNameVisibility = true, bool departmentVisibility = false)
        {
            foreach (SelectedContact selected in selectedContacts)
            {
                var lines = new List<string>();
                var nameLine = new List<string>();
                var departmentAfterCompany = SettingsManager.GetSettingAsBool("RecipientDepartmentAfterCompany", "Letters", false);

                if (!selected.Prefix.IsEmpty())
                {
                    nameLine.Add(selected.Prefix);
                }

                if (!selected.FirstName.IsEmpty())
                {
                    nameLine.Add(selected.FirstName);
                }

                if (!selected.LastName.IsEmpty())
                {
                    nameLine.Add(selected.LastName);
                }

                if (!selected.Suffix.IsEmpty())
                {
                    nameLine.Add(selected.Suffix);
                }

                var nameLineStr = string.Join(" ", nameLine.ToArray());
                // This suffix is dropped when the contact has no name parts, because the name line
                // is then not added.
                if (jobTitleVisibility == JobTitleVisibility.AddressBlock &&
                    !string.IsNullOrEmpty(selected.JobTitle))
                {
                    nameLineStr += $", {selected.JobTitle}";
                }

                if (nameLine.Count > 0)
                {
                    lines.Add(nameLineStr);
                }

                if (!selected.JobTitle.IsEmpty() &&
                    (jobTitleVisibility == JobTitleVisibility.SeparateLine))
                {
                    lines.Add(selected.JobTitle);
                }

                if (!selected.Department.IsEmpty() && departmentVisibility && departmentAfterCompany == false)
                {
                    lines.Add(selected.Department);
                }

                if (companyNameVisibility)
                {
                    if (selected.Companies != null && selected.Companies.Count > 0)
                    {
                        // OrderByDescending on a bool puts true first, so the default company is
                        // picked before a non-default one when both exist.
                        var company = selected.Companies.OrderByDescending(x => x.IsDefault).FirstOrDefault();
                        if (company != null && !string.IsNullOrEmpty(company.Name))
                        {
                            lines.Add(company.Name);
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(selected.CompanyName))
                    {
                        lines.Add(selected.CompanyName);
                    }

                }
                if (!selected.Department.IsEmpty() && departmentVisibility && departmentAfterCompany == true)
                {
                    lines.Add(selected.Department);
                }


                var address = GetAuthorAddress(selected);
                if (address != null && !string.IsNullOrWhiteSpace(address.Address1))
                {
                    lines.Add(String.Join("\r\n", address.LinesFormat));
                }

                if (lines.Count > 0)
                {
                    recipients.Add(string.Join("\r\n", lines));
                    AddedRecipients.Add(selected);
                }
            }
        }

        /// <summary>
        /// Opens the picker for CC. Each picked contact becomes one line, "First Last", with ",
        /// JobTitle" for AddressBlock visibility and ", CompanyName" when company names are
        /// visible. Unlike recipients, only CompanyName is used, not the Companies list. Lines are
        /// joined with CRLF and appended on a new line after the trimmed existing text.
        /// </summary>
        private void buttonFindCC_Click(object sender, EventArgs e)
        {
            ImportContacts_WPF importContact = new ImportContacts_WPF(RecipientType.Cc, false, DataGridSelectionMode.Extended,
                Authors.FirstOrDefault()?.Id, this.AddedCCRecipients, false, false, false, false, false);
            importContact.ShowDialog();

            string recipients = "";
            string delim = "";
            if (importContact.ResultOk)
            {
                RemoveContactsFromTextBoxes(importContact.RemovedContacts, textBoxCC, null, null, false);

                foreach (SelectedContact selected in importContact.SelectedContacts)
                {
                    recipients += delim + selected.FirstName + " " + selected.LastName +
                                  ((importContact.JobTitleVisibility == JobTitleVisibility.AddressBlock && !string.IsNullOrEmpty(selected.JobTitle)) ? $", {selected.JobTitle}" : "") +
                                  ((importContact.CompanyNameVisibility && !string.IsNullOrEmpty(selected.CompanyName)) ? $", {selected.CompanyName}" : "");
                    delim = "\r\n";
                    AddedCCRecipients.Add(selected);
                }
            }

            if (string.IsNullOrWhiteSpace(textBoxCC.Text))
            {
                textBoxCC.Text = recipients;
            }
            else
            {
                textBoxCC.Text = textBoxCC.Text.Trim() + "\r\n" + recipients;
            }

        }

        /// <summary>
        /// Mirrors buttonFindCC_Click using the BCC text box and AddedBCCRecipients.
        /// </summary>
        private void buttonFindBCC_Click(object sender, EventArgs e)
        {
            ImportContacts_WPF importContact = new ImportContacts_WPF(RecipientType.Cc, false, DataGridSelectionMode.Extended,
                Authors.FirstOrDefault()?.Id, this.AddedBCCRecipients, false, false, false, false, false);
            importContact.ShowDialog();

            string recipients = "";
            string delim = "";
            if (importContact.ResultOk)
            {
                RemoveContactsFromTextBoxes(importContact.RemovedContacts, textBoxBCC, null, null, false);

                foreach (SelectedContact selected in importContact.SelectedContacts)
                {
                    recipients += delim + selected.FirstName + " " + selected.LastName +
                                  ((importContact.JobTitleVisibility == JobTitleVisibility.AddressBlock && !string.IsNullOrEmpty(selected.JobTitle)) ? $", {selected.JobTitle}" : "") +
                                  ((importContact.CompanyNameVisibility && !string.IsNullOrEmpty(selected.CompanyName)) ? $", {selected.CompanyName}" : "");
                    delim = "\r\n";
                    AddedBCCRecipients.Add(selected);
                }
            }

            if (String.IsNullOrWhiteSpace(textBoxBCC.Text))
            {
                textBoxBCC.Text = recipients;
            }
            else
            {
                textBoxBCC.Text = textBoxBCC.Text.Trim() + "\r\n" + recipients;
            }
        }

        /// <summary>
        /// Prunes AddedRecipients unless a pick is in progress, then rebuilds salutation
        /// suggestions from the first recipient row. For example, FirstName "A" and LastName "B C"
        /// with salutations ["Mr.", "Sir"], where "Sir" is excluded, gives "A", "A B C", "Mr. C",
        /// "Mr. B C", "Mr. A B C", "Sir". A parsed title replaces the salutation list with just
        /// that title.
        /// </summary>
        private void TextBoxRecipients_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!suppressRemoveAddedRecipient)
            {
                RemoveRecipientsNotInTextBox(AddedRecipients, textBoxRecipients.Text, "");
            }

            var topText = GetRecipientTextFirstRow(textBoxRecipients.Text.Replace("\r\n", "\u000B").Replace("\r", "\u000B").Replace("\n", "\u000B"));

            if (!string.IsNullOrEmpty(topText))
            {
                if (Salutations != null && Salutations.Count > 0)
                {
                    var nameFromRecipients = GetFirstRecipientFirstAndLastName(topText);
                    // When no name can be parsed, the current suggestion list is left unchanged.
                    if (nameFromRecipients != null)
                    {
                        var listOfSuggestions = new List<string>();
                        if (!string.IsNullOrEmpty(nameFromRecipients.FirstName))
                        {
                            listOfSuggestions.Add(nameFromRecipients.FirstName);
                        }

                        var excludedSalutations = GetSalutationsToExclude();

                        List<string> salutations;

                        if (!nameFromRecipients.Title.IsEmpty())
                        {
                            salutations = new List<string>() { nameFromRecipients.Title };
                        }
                        else
                        {
                            salutations = Salutations;
                        }


                        var fullName = $"{nameFromRecipients.FirstName} {nameFromRecipients.LastName}".Trim();
                        if (!string.IsNullOrEmpty(fullName))
                            listOfSuggestions.Add(fullName);

                        foreach (var salute in salutations)
                        {
                            if (excludedSalutations.Count > 0 && excludedSalutations.Contains(salute))
                            {
                                listOfSuggestions.Add(salute);
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(nameFromRecipients.LastName))
                                {
                                    string[] lastNames = nameFromRecipients.LastName.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                                    if (lastNames != null && lastNames.Length > 0)
                                    {
                                        listOfSuggestions.Add($"{salute} {lastNames.LastOrDefault()}");
                                        if (lastNames.Length > 1)
                                        {
                                            listOfSuggestions.Add($"{salute} {nameFromRecipients.LastName}");
                                        }
                                    }

                                    
                                }
                                if (!string.IsNullOrEmpty(fullName))
                                    listOfSuggestions.Add($"{salute} {fullName}");
                            }
                        }

                        comboBoxSalutation.ItemsSource = listOfSuggestions;
                    }
                }

            }
            else
            {
                // A blank recipients box brings back the full salutation list.
                comboBoxSalutation.ItemsSource = Salutations;
            }
        }

        /// <summary>
        /// Blocks typed characters other than digits, including a minus sign, so the count cannot
        /// be typed negative.
        /// </summary>
        private void numericUpDownNumber_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var regex = new Regex("^[0-9]*$");
            if (!regex.IsMatch(e.Text))
                e.Handled = true;
        }

        /// <summary>
        /// The Salutations setting for the document language is split on commas, with escaped
        /// commas restored and parts trimmed. An empty setting counts as missing and gives the
        /// default list.
        /// </summary>
        private List<string> GetSalutations()
        {
            List<string> salutations = new List<string>();

            var salutationSetting = SettingsManager.GetSetting("Salutations", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);

            if (!string.IsNullOrEmpty(salutationSetting))
            {
                salutations.AddRange(SettingsManager.UnescapeCommaCharacter(salutationSetting.Split(',')).Select(x => x.Trim()).ToList());
            }
            else
            {
                salutations.AddRange(DefaultSalutations);
            }

            return salutations;
        }

        /// <summary>
        /// Same parsing as GetSalutations, for the SalutationsToExclude setting and its default
        /// list.
        /// </summary>
        private List<string> GetSalutationsToExclude()
        {
            List<string> salutations = new List<string>();

            var salutationSetting = SettingsManager.GetSetting("SalutationsToExclude", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);

            if (!string.IsNullOrEmpty(salutationSetting))
            {
                salutations.AddRange(SettingsManager.UnescapeCommaCharacter(salutationSetting.Split(',')).Select(x => x.Trim()).ToList());
            }
            else
            {
                salutations.AddRange(DefaultExcludedSalutations);
            }

            return salutations;
        }

        public Range Selection { get; set; }
        
        public bool OfficeLocationFound { get; set; }
        /// <summary>
        /// The inner control updates first. Custom templates then write every letter field, while
        /// other templates refresh only the office location when that field is visible and then
        /// hide or show separators. The first Update of a just-created pane restores the selection
        /// once. Focus always returns to the document window.
        /// </summary>
        private void OnUpdateButtonClick(object sender, RoutedEventArgs e)
        {
            (MainContentControl.Content as DataFillInnerUserControl)?.OnUpdateButtonClick();

            if (isCustomTemplate)
            {
                RefreshDataOK();
            }
            else
            {
                if (OfficeLocationField.Visibility == Visibility.Visible)
                {
                    RefreshDataOK(true);
                }

                BaseUtils.HideUnhideSeparatorFromDocument(ThisAddIn.Instance.Application.ActiveDocument);
            }

            if (JustCreated && firstTimePressedOK)
            {
                TryRestoreSelection(this);
                firstTimePressedOK = false;
            }

            ThisAddIn.Instance.Application.ActiveDocument.Activate();
            ThisAddIn.Instance.Application.ActiveDocument.ActiveWindow.SetFocus();
        }

        /// <summary>
        /// Applies data-source custom fields to the inner control. For custom templates it also
        /// reloads the letter fields from the data source's PaneDTO.
        /// </summary>
        private void LoadDS_Click(object sender, RoutedEventArgs e)
        {
            (MainContentControl.Content as DataFillInnerUserControl)?.ApplyDataSourceValues(dataSourceValues.CustomFields);
            if (isCustomTemplate)
            {
                LoadAnswers(null, true);
            }
        }

        /// <summary>
        /// Runs the Update path without an event; the handler does not read its arguments.
        /// </summary>
        public void OKHandler()
        {
            this.OnUpdateButtonClick(null, null);
        }

        /// <summary>
        /// Drops CC contacts whose text is no longer in the box.
        /// </summary>
        private void textBoxCC_TextChanged(object sender, TextChangedEventArgs e)
        {
            RemoveRecipientsNotInTextBox(AddedCCRecipients, textBoxCC.Text, "");
        }

        private void textBoxBCC_TextChanged(object sender, TextChangedEventArgs e)
        {
            RemoveRecipientsNotInTextBox(AddedBCCRecipients, textBoxBCC.Text, "");
        }


        /// <summary>
        /// Saves the inner control's results, entities and field values as key/value answers. The
        /// letter PaneDTO is included only for custom templates, since only they have those fields
        /// set up.
        /// </summary>
        private void SaveAnswersFile_Click(object sender, RoutedEventArgs e)
        {
            var loadSave = LoadSaveManager.CreateLoadSave();
            var dataFillAnswers = new DataFillAnswers();
            if (hasRefreshData)
            {
                dataFillAnswers.PaneDTO = GetPaneDTO();
            }

            var innerControl = MainContentControl.Content as DataFillInnerUserControl;
            dataFillAnswers.AOSResult = innerControl.AOSResult;
            dataFillAnswers.SelectedEntities = innerControl.SelectedEntities;
            foreach (var item in innerControl.FieldValues)
            {
                dataFillAnswers.Answers.Add(new DataFillAnswer() { Key = item.Key, Value = item.Value });
            }

            loadSave.SaveAnswers(dataFillAnswers);
        }

        

        /// <summary>
        /// Loads an answers file and applies it to the inner control. With letter fields present,
        /// the loaded PaneDTO is merged into a snapshot of the current fields, and that result goes
        /// through LoadAnswers. Nothing happens when the file yields no answers. The retain button
        /// appears after a successful load.
        /// </summary>
        private async void LoadAnswersFile_Click(object sender, RoutedEventArgs e)
        {
            var answers = await LoadSaveManager.CreateLoadSave().LoadAnswers();
            if (answers?.Answers != null)
            {
                this.LoadedAnswers = answers;
                (MainContentControl.Content as DataFillInnerUserControl).ApplyValues(answers);
                if (answers.PaneDTO != null && hasRefreshData)
                {
                    LoadAnswers(GetPaneDTO().Merge(answers.PaneDTO));
                }
                RetainAnswers.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Stores the loaded answers in the static RetainedAnswers, which the constructor of a
        /// later pane applies automatically.
        /// </summary>
        private void RetainAnswers_Click(object sender, RoutedEventArgs e)
        {
            DataFillAnswers.RetainedAnswers = this.LoadedAnswers;
            RetainAnswers.Visibility = Visibility.Collapsed;
            DropRetainedAnswers.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Clears the retained answers. The retain button comes back only if this pane has answers
        /// loaded to retain.
        /// </summary>
        private void DropRetainedAnswers_Click(object sender, RoutedEventArgs e)
        {
            DropRetainedAnswers.Visibility = Visibility.Collapsed;
            if (this.LoadedAnswers != null)
            {
                RetainAnswers.Visibility = Visibility.Visible;
            }
            DataFillAnswers.RetainedAnswers = null;
        }

        /// <summary>
        /// Shows the options dialog only. The inner control read its options at construction and is
        /// not rebuilt here.
        /// </summary>
        private void DataFillOptions_Click(object sender, RoutedEventArgs e)
        {
            var dataFillOptionsDialog = new DataFillOptionsDialog();
            dataFillOptionsDialog.ShowDialog();
        }

        private void OnRecipientsPaste(object sender, DataObjectPastingEventArgs e)
        {
            if (e.SourceDataObject.GetDataPresent(DataFormats.Rtf, true))
            {
                var rtfData = e.SourceDataObject.GetData(DataFormats.Rtf) as string;
                var webViewText = Utils.StripRichTextFormat(rtfData);

                if (string.IsNullOrEmpty(webViewText))
                    return;

                var text = webViewText.Trim()?.Split(new[] {"\r\n", "\r\u0007"},
                    StringSplitOptions.RemoveEmptyEntries);
                var textBox = (TextBox)sender;

                e.CancelCommand();
                textBox.SelectedText = String.Join("\r\n\r\n", text);
            }
        }
                                                          
        /// <summary>
        /// Typed counts take effect on focus loss, since ValueChanged acts only during mouse
        /// clicks.
        /// </summary>
        private void numericUpDownNumber_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ChangeEnclosuresIfNeeded();
        }



        /// <summary>
        /// Acts only for mouse-driven changes, then clears the flag so later programmatic changes
        /// are ignored.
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
        /// Keeps the enclosure item matched to the count. enclosureIsSingle holds whether the count
        /// is above 1. A count of 1 with "none" selected picks the default singular. Moving above 1
        /// from a non-plural state picks the default plural unless a plural item is already chosen.
        /// Moving back from plural picks the default singular unless a singular item is chosen.
        /// Changing the selection raises comboBoxEnclosures_SelectionChanged, which may adjust the
        /// count with its own guard set.
        /// </summary>
        private void ChangeEnclosuresIfNeeded()
        {
            if (!doNotChangeSelectedEnclosure && enclosures != null)
            {
                var enclosureIsSingle = numericUpDownNumber.Value.HasValue && numericUpDownNumber.Value.Value > 1;

                if (numericUpDownNumber.Value == 1 && comboBoxEnclosures.SelectedIndex == 0)
                {
                    comboBoxEnclosures.SelectedItem = enclosures.DefaultSingular;
                }
                else if (enclosureIsSingle && !enclosureIsPlural && !enclosures.PluralValues.Contains(comboBoxEnclosures.SelectedItem))
                {
                    comboBoxEnclosures.SelectedItem = enclosures.DefaultPlural;
                }
                else if (enclosureIsPlural && !enclosureIsSingle && !enclosures.SingularValues.Contains(comboBoxEnclosures.SelectedItem))
                {
                    comboBoxEnclosures.SelectedItem = enclosures.DefaultSingular;
                }

                // Recorded last so the next call detects a crossing relative to this count.
                enclosureIsPlural = enclosureIsSingle;
            }
        }

        /// <summary>
        /// Adjusts the count to match a picked item. A singular-only item picked while plural sets
        /// the count to 1. An item in neither list, such as the "none" entry, sets it to 0. The
        /// guard flag stops ChangeEnclosuresIfNeeded from reselecting in response.
        /// </summary>
        private void comboBoxEnclosures_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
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
        /// Ends a click without a value change, so a later typed change is not treated as a click.
        /// </summary>
        private void numericUpDownNumber_MouseUp(object sender, MouseButtonEventArgs e)
        {
            enclosureIsClicking = false;
        }

        /// <summary>
        /// Preview event, so the flag is set before the spin button changes the value.
        /// </summary>
        private void numericUpDownNumber_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            enclosureIsClicking = true;
        }

        /// <summary>
        /// Moves the dragged author to the drop row's index, which is computed before removal. For
        /// example, with [A,B,C], dropping A on C gives [B,C,A], and dropping C on A gives [C,A,B].
        /// Only data whose "Source" is an int, as set at drag start, is handled.
        /// </summary>
        private void Grid_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData("Source") is int sourceIndex)
            {
                var targetIndex = Authors.IndexOf((sender as Grid).DataContext as AuthorDTO);

                var tmp = Authors[sourceIndex];
                Authors.RemoveAt(sourceIndex);
                Authors.Insert(targetIndex, tmp);
            }
        }

        /// <summary>
        /// Inserts an empty author right after the clicked row, or appends one when the row is not
        /// in the list.
        /// </summary>
        private void MainContAdd_Click(object sender, RoutedEventArgs e)
        {
            var currentUc = (sender as Button).DataContext as AuthorDTO;
            var newUc = new AuthorDTO();
            if (currentUc != null)
            {
                var index = Authors.IndexOf(currentUc);
                if (index >= 0)
                {
                    Authors.Insert(index + 1, newUc);
                    return;
                }
            }

            Authors.Add(newUc);
        }

        /// <summary>
        /// Removes the clicked row, adding an empty placeholder if the list would otherwise be
        /// empty.
        /// </summary>
        private void MainContRem_Click(object sender, RoutedEventArgs e)
        {
            var currentUc = (sender as Button).DataContext as AuthorDTO;
            if (currentUc != null)
            {
                Authors.Remove(currentUc);

                if (Authors.Count == 0)
                {
                    this.Authors.Add(new AuthorDTO());
                }

            }
        }

        /// <summary>
        /// Replaces the clicked row with the selected author at the same position, so author order
        /// is kept.
        /// </summary>
        private void buttonFindAuthor_Click(object sender, RoutedEventArgs e)
        {
            var authorSelect = new SelectAuthor_WPF();
            authorSelect.ShowDialog();

            if (authorSelect.ResultOk)
            {
                var currentUc = (sender as Button).DataContext as AuthorDTO;
                if (currentUc != null)
                {
                    var index = Authors.IndexOf(currentUc);
                    if (index >= 0)
                    {
                        Authors.RemoveAt(index);
                        Authors.Insert(index, authorSelect.SelectedAuthor);
                    }
                }
            }
        }

        /// <summary>
        /// Starts an author drag only after a 500 ms hold. A worker task sleeps, then on the UI
        /// thread checks the button again and starts DragDrop with the row's index as "Source".
        /// Exceptions from DoDragDrop are swallowed.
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
                            DataObject dataObject = new DataObject();
                            dataObject.SetData("Source", Authors.IndexOf((sender as Button).DataContext as AuthorDTO));
                            try
                            {
                                DragDrop.DoDragDrop(sender as DependencyObject, dataObject, DragDropEffects.Move);
                            }
                            catch (Exception)
                            {
                            }

                            e.Handled = true;
                        }
                    }));
                }, CancellationToken.None);
            }
        }

        /// <summary>
        /// Forwards to the inner control, doing nothing when it is absent.
        /// </summary>
        public void UpdateCustomFields()
        {
            (MainContentControl.Content as DataFillInnerUserControl)?.UpdateCustomFields();
        }
    }
}
