/*
 * Runs a Word task pane form that collects fax cover details and writes them into the active
 * document: authors, assistant, recipients, office location, salutation, closing, enclosures,
 * delivery and handling. The constructor fills the combo boxes from settings and the current
 * author. LoadAnswers then copies saved or data-source answers into the controls. buttonOK_Click
 * reads the controls back into a PaneDTO through GetPaneDTO, may redraw the letterhead when the
 * office location changed, inserts the content and saves the answers. A nested
 * DataFillInnerUserControl holds custom fields, and answers can be saved to a file, loaded from
 * one, or kept for the next pane through the static DataFillAnswers.RetainedAnswers.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Common.Language;
using SoldeTo.Common.Models;
using SoldeTo.Common.Models.ViewModels;
using SoldeTo.DataSource;
using SoldeTo.MultiLanguage;
using SoldeTo.TaskPaneControls.WordDa.AnswersLoadSave;
using SoldeTo.Util;
using SoldeTo.VSTOAuthor;
using SoldeTo.Windows;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Application = Microsoft.Office.Interop.Word.Application;

namespace SoldeTo.TaskPaneControls.WordDa
{
    public partial class TemplateFaxUserControl : UserControl, IRefreshData
    {
        /// <summary>
        /// Captured in the constructor on the UI thread, so the delayed drag check in
        /// dragButton_PreviewMouseMove can get back onto that thread from a background task.
        /// </summary>
        private Dispatcher dispatcher;
        private DataSourceValues dataSourceValues;
        /// <summary>
        /// Last office location id applied to the document. buttonOK_Click asks for a letterhead
        /// change only when this is non-null and differs from the combo's current value, so the
        /// first OK after construction never redraws unless LoadAnswers restored an id.
        /// </summary>
        int? previousOfficeLocationId = null;
        /// <summary>
        /// Punctuation appended after the closing. It is set by UpdateClosingEndChar and passed on
        /// unchanged in every PaneDTO.
        /// </summary>
        private string closingEndChar;
        /// <summary>
        /// Whether the enclosure number was above 1 the last time it was examined.
        /// ChangeEnclosuresIfNeeded compares it with the new number to detect a move between
        /// singular and plural.
        /// </summary>
        private bool enclosureIsPlural = false;
        private EnclosureSettings enclosures;
        /// <summary>
        /// Raised while comboBoxEnclosures_SelectionChanged writes the number, so
        /// ChangeEnclosuresIfNeeded does nothing and cannot pick a different enclosure item in
        /// response.
        /// </summary>
        private bool doNotChangeSelectedEnclosure;
        /// <summary>
        /// Set on mouse-down over the number control, so value changes made by clicking are handled
        /// at once in numericUpDownNumber_ValueChanged. Typed changes wait for focus loss.
        /// </summary>
        private bool enclosureIsClicking;
        /// <summary>
        /// Office location selected when the pane was marked JustCreated, or the one restored from
        /// saved answers. GetPaneDTO reports it back only while the selection still equals it.
        /// </summary>
        private int? originalLocationDropdownSelection;
        private bool justCreated;
        /// <summary>
        /// True after construction and cleared by the first OK on a just-created pane, so the
        /// selection is restored only once.
        /// </summary>
        public bool firstTimePressedOK;

        public ObservableCollection<AuthorDTO> Authors { get; set; }
        AuthorDTO Assistant { get; set; }
        List<SelectedContact> Tos { get; set; }
        public Range Selection { get; set; }
        private List<string> DefaultSalutations { get; set; }
        private List<string> DefaultExcludedSalutations { get; set; }
        private List<string> Salutations { get; set; }
        public List<string> ClosingStatements { get; private set; }
        public int DefaultClosingIndex { get; private set; }
        public List<KeyValuePair<Control, string>> FieldFunctionList { get; private set; }
        private DataFillAnswers LoadedAnswers { get; set; }
        public bool HasAuthorRepeatBlock { get; set; }
        /// <summary>
        /// Count reported by the inner custom-field control, or 0 when the content is not that
        /// control.
        /// </summary>
        public int ControlsFound => (MainContentControl.Content as DataFillInnerUserControl)?.ControlsFound ?? 0;
        public bool ShowingQuestions => ((MainContentControl.Content as DataFillInnerUserControl)?.DataContext as DataFillViewModel)?.ShowingQuestions ?? false;
        public bool AnyFieldFound { get; set; }
        public bool OfficeLocationFound { get; set; }
        public Panel ParentControl => FieldContainer;

        /// <summary>
        /// Setting this to true also records the office location selected at that moment as the
        /// original selection.
        /// </summary>
        public bool JustCreated
        {
            get
            {
                return justCreated;
            }
            set
            {
                justCreated = value;
                if (value)
                {
                    originalLocationDropdownSelection = comboBoxOfficeLocation.SelectedValue as int?;
                }
            }
        }

        public TemplateFaxUserControl()
        {
            InitializeComponent();
            // Created first, because LoadAnswers and the retained-answers step later in this
            // constructor push values into it.
            MainContentControl.Content = new DataFillInnerUserControl(false, true, false, false, false, this, 0, null);
            HasAuthorRepeatBlock = Utils.DocumentHasAuthorRepeatBlock(ThisAddIn.Instance.Application.ActiveDocument);

            dispatcher = Dispatcher.CurrentDispatcher;

            Authors = new ObservableCollection<AuthorDTO>();
            AuthorWithPathsDTO currentAuthor = ManageUsers.CurrentAuthor;
            // Falls back to a blank AuthorDTO so the author list always starts with one row, even
            // with no signed-in author.
            Authors.Add(currentAuthor?.ToAuthorDTO() ?? new AuthorDTO());

            // Only a positive id is looked up; otherwise the assistant stays null and GetPaneDTO
            // sends an empty AuthorWithPathsDTO.
            int currentAsistantId = AdminPanelWebApi.GetCurrentAsistantId();
            if (currentAsistantId > 0)
            {
                AuthorWithPathsDTO author = AdminPanelWebApi.GetAuthor(currentAsistantId);
                if (author != null)
                {
                    Assistant = author.ToAuthorDTO();
                    textBoxAssistant.Text = Assistant?.FirstName + " " + Assistant?.LastName;
                }
            }

            comboBoxOfficeLocation.ItemsSource = Utils.GetLocationsForCombobox();

            // The location comes from the author's own LocationId if set. Otherwise it is the
            // office of the company from the author settings or, failing that, from the template.
            // For example, with no LocationId, no company in the settings and template company 7,
            // the office id of company 7 is used. A value of -1 leaves the combo without a
            // selection.
            int locationId = -1;
            CurrentAuthorSettings currentAuthorSettings = ManageUsers.CurrentAuthorSettings;
            if (currentAuthorSettings.LocationId.HasValue)
            {
                locationId = currentAuthorSettings.LocationId.Value;
            }
            else
            {
                var cid = currentAuthorSettings.CompanyId ?? DocumentPropertyUtil.GetTemplateCompanyID();
                // A company id of 0 is treated like no company.
                if (cid.HasValue && cid != 0)
                {
                    locationId = BaseUtils.GetCompanyOfficeId(AdminPanelWebApi.GetCompanyDetails(cid.Value));
                }
            }

            if (locationId >= 0)
            {
                comboBoxOfficeLocation.SelectedValue = locationId;
            }

            Tos = new List<SelectedContact>();

            // The statements must be loaded before the default index, because
            // UpdateDefaultClosingIndex looks the author's closing up in ClosingStatements.
            UpdateClosingStatements();
            UpdateDefaultClosingIndex();
            UpdateClosingEndChar();
            InitFieldValidation();
            Utils.UpdateCurrentCultureShortDateFormat();
            // Today is only the starting value; LoadAnswers overwrites it when answers carry a
            // date.
            dateTimePickerDate.SelectedDate = DateTime.Today;

            SettingsManager.PopulateComboboxWithDeliveryOptions(comboBoxDelivery);
            SettingsManager.PopulateComboboxWithHandlingOptions(comboBoxHandling);
            // Used only when the Salutations setting for the document language is empty.
            DefaultSalutations = new List<string>()
            {
                "Counsel",
                "Mr.",
                "Ms.",
                "Mrs.",
                "Mr/Ms.",
                "Mr/Mrs.",
                "Mx.",
                "Madame",
                "Mesdames",
                "Sir",
                "Sirs",
                "Sir/Madame",
                "Sirs/Mesdames"
            };
            // Salutations in this list are offered on their own, without a name appended, when
            // suggestions are built from the first recipient. It is used only when the
            // SalutationsToExclude setting is empty.
            DefaultExcludedSalutations = new List<string>()
            {
               "Counsel",
               "Sir",
               "Madame",
               "Sir/Madame",
               "Sirs/Mesdames",
               "Sirs",
               "Mesdames"
            };
            Salutations = GetSalutations();
            comboBoxSalutation.ItemsSource = Salutations;

            enclosures = Utils.GetEnclosureList();
            if (enclosures != null)
            {
                comboBoxEnclosures.ItemsSource = enclosures.AllWithNone;
                comboBoxEnclosures.SelectedIndex = 0;
            }

            // Bindings in the markup, such as the author rows bound to Authors, resolve against
            // this control.
            DataContext = this;
            // Restores the last saved state of the include-author-fax box, defaulting to checked;
            // buttonOK_Click stores it again.
            checkBoxIncludeAuthorFax.IsChecked = CheckboxStatePreserver.LoadValue("IncludeAuthorFax", "IncludeAuthorFax", true);

            // Fields are reordered before answers are loaded, so loading only sets values and does
            // not depend on layout.
            OrderFields();
            LoadAnswers();
            // Retained answers from an earlier pane are applied after LoadAnswers, so they win
            // over custom-field values it may have set from the data source.
            if(DataFillAnswers.RetainedAnswers != null)
            {
                DropRetainedAnswers.Visibility = Visibility.Visible;
                (MainContentControl.Content as DataFillInnerUserControl)?.ApplyValues(DataFillAnswers.RetainedAnswers);
            }
            SizeChanged += TemplateFaxUserControl_SizeChanged;
            // Seeds the plural flag from whatever number is showing, so the first enclosure change
            // compares against the right state.
            enclosureIsPlural = (numericUpDownNumber.Value.HasValue && numericUpDownNumber.Value.Value > 1);
            firstTimePressedOK = true;
        }

        private void TemplateFaxUserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CustomTaskPaneUtil.SaveTaskpaneWidthIfNeeded(e);
        }

        /// <summary>
        /// Reads the Faxes field order for the document language and lets TaskpaneFieldOrderer
        /// rearrange the children of FieldContainer.
        /// </summary>
        public void OrderFields()
        {
            string fieldOrder = SettingsManager.GetSetting("TaskPaneFieldOrder", "Faxes", null, MLanguageUtil.ActiveDocumentLanguage);
            var orderer = new TaskpaneFieldOrderer();
            orderer.OrderFields(fieldOrder, FieldContainer);
        }

        /// <summary>
        /// Parses the Letters setting FieldsRequiringValidation, written as "Field, function;
        /// Field, function". For example, "Re Line, F1; City, F2" pairs textBoxReLine with F1 and
        /// textBoxCity with F2, and hooks focus loss on both. Entries without a comma or with an
        /// unknown field name are skipped, and parts after the second are ignored.
        /// </summary>
        private void InitFieldValidation()
        {
            string fieldValidationString = SettingsManager.GetSetting("FieldsRequiringValidation", "Letters");
            List<KeyValuePair<Control, string>> ffList = new List<KeyValuePair<Control, string>>();
            if (fieldValidationString != null)
            {
                List<string> fieldValidations = fieldValidationString.Split(new char[] { ';' }).Select(x => x.Trim()).ToList();
                foreach (string fieldValidation in fieldValidations)
                {
                    List<string> fieldValidationSplit = fieldValidation.Split(',').Select(x => x.Trim()).ToList();
                    if (fieldValidationSplit.Count > 1)
                    {
                        Control control = TranslateFieldToControl(fieldValidationSplit[0]);
                        if (control != null)
                        {
                            ffList.Add(new KeyValuePair<Control, string>(control, fieldValidationSplit[1]));
                            control.LostKeyboardFocus += Control_LostKeyboardFocus;
                        }
                    }
                }
            }
            FieldFunctionList = ffList;
        }

        private void Control_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // When the sender is not in the list, FirstOrDefault returns a default pair whose
            // Value is null, so the handler does nothing.
            string functionName = FieldFunctionList.Where(x => x.Key == sender as Control).FirstOrDefault().Value;
            if (functionName != null)
            {
                // Only TextBox and ComboBox text is read; any other control gives null and is
                // never validated.
                var value = sender is TextBox ? (sender as TextBox).Text : sender is ComboBox ? (sender as ComboBox).Text : null;
                // Empty input is accepted. Non-empty text that fails the named validation brings
                // up an error dialog, and the field is then cleared.
                if (!string.IsNullOrEmpty(value) && !Utils.ValidateField(functionName, value))
                {
                    VelvirenInformationWindow window = new VelvirenInformationWindow(LanguageManager.GetTranslation(912, @"Input is invalid, please re-enter."), LanguageManager.GetTranslation(913, "Invalid Input"), WordDefaultIconType.Error, false);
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

        //This is done in order no to store UI control name in db.
        private Control TranslateFieldToControl(string fieldName)
        {
            // Names must match exactly, including case and spacing; any other name returns null
            // and is ignored by InitFieldValidation.
            switch (fieldName)
            {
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
                case "To":
                    return textBoxTos;
                case "Firm":
                    return textBoxFirm;
                case "Fax Number":
                    return textBoxFax;
                case "Phone Number":
                    return textBoxPhone;
                case "City":
                    return textBoxCity;
                case "Email":
                    return textBoxEmail;
                case "No. of pages":
                    return textBoxNrOfPages;
                case "Country":
                    return textBoxCountry;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The closing list has two shapes. Without a setting it holds plain strings. With a
        /// setting it holds pairs whose Key is the stored text and whose Value is what is shown,
        /// with "###" shown as a bullet. For example, "Regards|Yours ###" keeps "Yours ###" as the
        /// value and shows "Yours ⚫".
        /// </summary>
        private void UpdateClosingStatements()
        {
            string closingsStr = SettingsManager.GetSetting("Closings", "Glossary", null, MLanguageUtil.ActiveDocumentLanguage);
            if (closingsStr == null)
            {
                ClosingStatements = new List<string> { "Yours truly", "Yours very truly", "Sincerely", "Regards", "Best regards", "Kindest regards" };
                comboBoxClosing.ItemsSource = ClosingStatements;
                return;
            }
            // A '|' anywhere in the setting makes it the separator; otherwise commas separate
            // entries, with escaped commas restored by UnescapeCommaCharacter.
            char splitChar = closingsStr.Contains('|') ? '|' : ',';
            ClosingStatements = SettingsManager.UnescapeCommaCharacter(closingsStr.Split(splitChar)).Select(it => it.Trim()).ToList();

            var closingStatmentsList = ClosingStatements.Select(x => new KeyValuePair<string,string>(x, x.Replace("###", "⚫"))).ToList();

            comboBoxClosing.ItemsSource = closingStatmentsList;
            comboBoxClosing.DisplayMemberPath = "Value";
            comboBoxClosing.SelectedValuePath = "Key";
        }

        /// <summary>
        /// The author's DefaultClosing is matched exactly against ClosingStatements. If it is
        /// missing or not found, the Glossary index setting is used. An index past the end becomes
        /// -1: with six statements and a setting of 9, nothing is selected.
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

            if (DefaultClosingIndex > (ClosingStatements.Count - 1))
            {
                DefaultClosingIndex = -1;
            }

            comboBoxClosing.SelectedIndex = DefaultClosingIndex;
        }

        /// <summary>
        /// A missing setting falls back to a comma.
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
        /// Three paths. A given DTO only fills the controls. With fromDS, the data-source answers
        /// replace the form and the custom fields get the data-source values captured earlier.
        /// Otherwise the data-source values are fetched, a new DTO is built from them and saved
        /// answers are layered on top. If both a data-source pane and saved answers exist, the
        /// LoadDS button is shown so the user can choose; otherwise the data-source custom fields
        /// are applied at once.
        /// </summary>
        public void LoadAnswers(PaneDTO faxDTO = null, bool fromDS = false)
        {

            if (faxDTO == null)
            {
                if (fromDS)
                {
                    faxDTO = TaskPaneUtil.GetDataSourceAnsweresDTO(TaskPaneUtil.LoadAnswers(null)).PaneDTO;
                    (MainContentControl.Content as DataFillInnerUserControl)?.ApplyDataSourceValues(dataSourceValues?.CustomFields);
                }
                else
                {
                    dataSourceValues = TaskPaneUtil.GetDataSourceAnsweresDTO(null);
                    faxDTO = TaskPaneUtil.GetNewPaneDTO(dataSourceValues);
                    faxDTO = TaskPaneUtil.LoadAnswers(faxDTO);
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

            // A null DTO leaves every control as it was.
            if (faxDTO != null)
            {
                dateTimePickerDate.SelectedDate = faxDTO.Date;
                textBoxFax.Text = faxDTO.FaxNumber;
                textBoxPhone.Text = faxDTO.PhoneNumber;
                textBoxCity.Text = faxDTO.City;
                textBoxEmail.Text = faxDTO.Email;
                textBoxCountry.Text = faxDTO.Country;
                textBoxFileNumber.Text = faxDTO.FileNumber;
                textBoxClientFileNumber.Text = faxDTO.ClientFileNumber;
                textBoxNrOfPages.Text = faxDTO.NoOfPages;
                textBoxReLine.Text = faxDTO.ReLine;
                numericUpDownNumber.Text = faxDTO.Number.ToString();
                Tos = faxDTO.Tos?.ToList() ?? new List<SelectedContact>();
                // Without structured contacts, names are taken from the Recipients text. Each
                // recipient block is separated by two vertical tabs, and only the first line of
                // each block is kept. For example, "A\vFirm\v\vB\vFirm2" becomes "A\vB", since
                // Trim also removes the trailing vertical tab.
                if (Tos.Count == 0)
                {
                    if (faxDTO.Recipients != null)
                    {
                        string recip = string.Empty;
                        foreach (string faxTo in faxDTO.Recipients.Split(new string[] { "\u000B\u000B" }, StringSplitOptions.None))
                        {
                            string[] all = faxTo.Split('\u000B');
                            recip += all[0] + "\u000B";
                        }
                        recip = recip.Trim();
                        textBoxTos.Text = recip;
                    }
                }
                else
                {
                    // AddContacts also clears the recipient detail boxes and makes them read-only.
                    AddContacts(Tos);
                }
                // A multi-author list wins over the single Author; if neither is present, the
                // current author rows stay.
                if (faxDTO.Authors?.Count > 0)
                {
                    Authors.Clear();
                    foreach (AuthorDTO author in faxDTO.Authors.Select(x => x.ToAuthorDTO()))
                    {
                        Authors.Add(author);
                    }
                }
                else
                {
                    AuthorDTO author = faxDTO.Author?.ToAuthorDTO();
                    if (author != null)
                    {
                        Authors.Clear();
                        Authors.Add(author);
                    }
                }
                AuthorDTO assistant = faxDTO.Assistant?.ToAuthorDTO();
                if (assistant != null)
                {
                    Assistant = assistant;
                    string fullName = assistant?.FirstName + " " + assistant?.LastName;
                    if (!string.IsNullOrWhiteSpace(fullName))
                    {
                        textBoxAssistant.Text = fullName;
                    }
                }
                // The location is first matched by its text, then overridden by the stored id when
                // there is one. That id also becomes the baseline for the letterhead change check
                // in buttonOK_Click.
                Utils.SetComboBoxValue(comboBoxOfficeLocation, faxDTO.OfficeLocation);
                originalLocationDropdownSelection = faxDTO.OriginalOfficeLocationId;
                if (faxDTO.OfficeLocationId != null)
                {
                    comboBoxOfficeLocation.SelectedValue = faxDTO.OfficeLocationId.Value;
                    previousOfficeLocationId = faxDTO.OfficeLocationId;
                }
                Utils.SetComboBoxValue(comboBoxDelivery, faxDTO.Delivery);
                Utils.SetComboBoxValue(comboBoxHandling, faxDTO.Handling);
                Utils.SetComboBoxValue(comboBoxSalutation, faxDTO.Salutation);
                Utils.SetComboBoxValue(comboBoxClosing, faxDTO.Closing);
                Utils.SetComboBoxValue(comboBoxEnclosures, faxDTO.Enclosures);

                // Runs after the closing from the DTO has been set, using the first author row, or
                // the signed-in author when the list is empty.
                if (Authors.FirstOrDefault() != null)
                {
                    Utils.SetDefaultClosing(Authors.FirstOrDefault(), comboBoxClosing);
                }
                else
                {
                    AuthorWithPathsDTO currentAuthor = ManageUsers.CurrentAuthor;
                    if (currentAuthor?.Id > 0)
                    {
                        Utils.SetDefaultClosing(currentAuthor.ToAuthorDTO(), comboBoxClosing);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters here. GetPaneDTO disables OK until the end. The previously saved answers
        /// are read before SaveAnswers stores the new ones, so the insert can compare against them.
        /// Focus returns to the document window last.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            PaneDTO faxDTO = GetPaneDTO();
            bool attemptToRedraw = false;
            // A letterhead change is tried only when both ids are known and differ; its result
            // tells the insert whether to redraw.
            if (comboBoxOfficeLocation.SelectedValue is int && previousOfficeLocationId != null)
            {
                if ((int)comboBoxOfficeLocation.SelectedValue != previousOfficeLocationId.Value)
                {
                    attemptToRedraw = new SoldeTo.Letterhead.ExistingLetterhead().ChangeLetterhead((int)comboBoxOfficeLocation.SelectedValue);
                }
            }
            // The new selection becomes the baseline for the next OK, whether or not a change was
            // attempted.
            previousOfficeLocationId = comboBoxOfficeLocation.SelectedValue as int?;
            PaneDTO answersLoaded = TaskPaneUtil.LoadAnswers(null, null, true);
            (MainContentControl.Content as DataFillInnerUserControl)?.OnUpdateButtonClick();
            PaneUtils.InsertGeneralTemplateDTO(ThisAddIn.Instance.Application.ActiveDocument, faxDTO, TemplateType.Fax, null, null, answersLoaded, attemptToRedraw);
            Utils.AddPromptInClosing(PaneUtils.ClosingsFound, faxDTO, answersLoaded);
            // On a pane created for a new document, the first OK restores the document selection
            // once.
            if (JustCreated && firstTimePressedOK)
            {
                CustomTaskPaneUtil.TryRestoreSelection(this);
                firstTimePressedOK = false;
            }
            TaskPaneUtil.SaveAnswers(faxDTO);
            // Save checkbox state
            CheckboxStatePreserver.SaveValue(
                "IncludeAuthorFax",
                "IncludeAuthorFax",
                checkBoxIncludeAuthorFax.IsChecked ?? false
            );

            buttonOK.IsEnabled = true;
            ThisAddIn.Instance.Application.ActiveDocument.Activate();
            ThisAddIn.Instance.Application.ActiveDocument.ActiveWindow.SetFocus();
        }

        /// <summary>
        /// Disables OK as a side effect; every caller re-enables it. Author rows with a blank
        /// DisplayName are dropped, and the rest are fetched again from the web API in the document
        /// language. Finally, date settings for the language are applied to the result.
        /// </summary>
        private PaneDTO GetPaneDTO()
        {
            buttonOK.IsEnabled = false;
            MsoLanguageID language = MLanguageUtil.ActiveDocumentLanguage;
            List<AuthorWithPathsDTO> authors = new List<AuthorWithPathsDTO>();
            foreach (AuthorDTO author in Authors)
            {
                if (!string.IsNullOrWhiteSpace(author.DisplayName))
                {
                    authors.Add(AdminPanelWebApi.GetAuthor(author.Id, language));
                }
            }
            AuthorWithPathsDTO assistant = Assistant == null ? new AuthorWithPathsDTO() : AdminPanelWebApi.GetAuthor(Assistant.Id, language);

            PaneDTO faxDTO = new PaneDTO
            {
                Authors = authors,
                Assistant = assistant,
                Date = dateTimePickerDate.SelectedDate ?? DateTime.Today,
                OrdinalFirstDayOfMonth = SettingsManager.GetSetting("OrdinalFirstDayOfMonth", "Faxes", "", MLanguageUtil.ActiveDocumentLanguage),
            };
            // Text that is not a whole number leaves n at 0.
            int.TryParse(numericUpDownNumber.Text, out int n);

            faxDTO.Tos = Tos.ToArray();
            faxDTO.FaxNumber = textBoxFax.Text;
            faxDTO.PhoneNumber = textBoxPhone.Text;
            faxDTO.City = textBoxCity.Text;
            faxDTO.Email = textBoxEmail.Text;
            faxDTO.Country = textBoxCountry.Text;

            faxDTO.Firm = textBoxFirm.Text;
            faxDTO.IncludeAuthorFax = checkBoxIncludeAuthorFax.IsChecked ?? false;
            // Line breaks typed in the box become vertical tabs, the same separator LoadAnswers
            // splits on.
            faxDTO.Recipients = textBoxTos.Text.Replace("\r\n", "\u000B");
            faxDTO.FileNumber = textBoxFileNumber.Text;
            faxDTO.CompanyId = DocumentPropertyUtil.GetTemplateCompanyID();
            faxDTO.ClientFileNumber = textBoxClientFileNumber.Text;
            faxDTO.NoOfPages = textBoxNrOfPages.Text;
            faxDTO.ReLine = textBoxReLine.Text;
            faxDTO.Salutation = comboBoxSalutation.Text;
            // SelectedValue is the stored key when the list holds pairs, or the item itself with
            // the plain default list; free text typed into the combo is used when nothing matches.
            faxDTO.Closing = comboBoxClosing.SelectedValue is string ? comboBoxClosing.SelectedValue as string : comboBoxClosing.Text;
            faxDTO.ClosingEndChar = closingEndChar;
            // Index 0 is the "none" entry at the head of AllWithNone, so it produces no
            // enclosures.
            faxDTO.Enclosures = comboBoxEnclosures.SelectedIndex == 0 ? null : comboBoxEnclosures.SelectedValue is string ? comboBoxEnclosures.SelectedValue as string : comboBoxEnclosures.Text;
            faxDTO.Number = n;
            faxDTO.Delivery = comboBoxDelivery.SelectedValue is string ? comboBoxDelivery.SelectedValue as string : comboBoxDelivery.Text;
            faxDTO.Handling = comboBoxHandling.SelectedValue is string ? comboBoxHandling.SelectedValue as string : comboBoxHandling.Text;
            // For example, with an original location of 3, keeping 3 sends 3 and choosing 5 sends
            // -1.
            faxDTO.OriginalOfficeLocationId = ((comboBoxOfficeLocation.SelectedValue as int?) == originalLocationDropdownSelection) ? originalLocationDropdownSelection : -1;
            faxDTO.OfficeLocationId = comboBoxOfficeLocation.SelectedValue as int?;
            faxDTO.FileNumberTagSetting = SettingsManager.GetSetting("FileNoTag", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            return MLanguageUtil.ApplyDateSettings(faxDTO);
        }

        private void buttonFindAssistant_Click(object sender, EventArgs e)
        {
            SelectAuthor_WPF form = new SelectAuthor_WPF();
            form.ShowDialog();
            if (form.ResultOk)
            {
                Assistant = form.SelectedAuthor;
                textBoxAssistant.Text = Assistant.FirstName + " " + Assistant.LastName;
            }
        }

        /// <summary>
        /// The dialog receives the current Tos and the first author's id. Contacts it reports as
        /// removed are taken out of the text box. Selected contacts are added only when no existing
        /// entry has the same first and last name.
        /// </summary>
        private void buttonFindRecipients_Click(object sender, EventArgs e)
        {
            var importContacts = new ImportContacts_WPF(RecipientType.External, false, DataGridSelectionMode.Extended, Authors.FirstOrDefault()?.Id, Tos, false, true, true, true, true);
            importContacts.ShowDialog();
            if (importContacts.ResultOk)
            {
                BaseUtils.RemoveContactsFromTextBoxes(importContacts.RemovedContacts, textBoxTos, null, null, false);

                var toBeAdded = new List<SelectedContact>();
                foreach (var selectedContact in importContacts.SelectedContacts)
                {
                    if (Tos.FirstOrDefault(x => x.FirstName == selectedContact.FirstName && x.LastName == selectedContact.LastName) == null)
                    {
                        Tos.Add(AddJobDescriptionToLastName(selectedContact, importContacts.JobTitleVisibility));
                        toBeAdded.Add(selectedContact);
                    }
                }

                AddContacts(toBeAdded, importContacts);
            }
        }

        /// <summary>
        /// e.Text is only the newly typed text, so any non-digit keystroke is rejected; pasted text
        /// does not pass through this handler.
        /// </summary>
        private void numericUpDownNumber_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("^[0-9]*$");
            if (!regex.IsMatch(e.Text))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Changes the given contact in place and returns it. SameLine gives a display name of
        /// "First Last, Title"; any other visibility except None puts the title after a vertical
        /// tab. With an empty last name, FirstName itself also gets the suffix.
        /// </summary>
        private SelectedContact AddJobDescriptionToLastName(SelectedContact input, JobTitleVisibility jobTitleVisibility)
        {
            if (jobTitleVisibility != JobTitleVisibility.None)
            {
                string jobTitle = input.JobTitle;
                string sep = null;
                if (jobTitleVisibility == JobTitleVisibility.SameLine)
                {
                    sep = ", " + jobTitle;
                }
                else
                {
                    sep = "\u000B" + jobTitle;
                }
                if (input.LastName.IsEmpty())
                {
                    if (input.FirstName != null)
                    {
                        input.DispayName = input.FirstName = input.FirstName + sep;
                    }
                }
                else
                {
                    input.DispayName = input.FirstName + " " + input.LastName + sep;
                }
            }
            return input;
        }

        /// <summary>
        /// The first call with contacts clears and locks the detail boxes; later calls find them
        /// read-only and only append. Each contact becomes one line of "First Last", with the job
        /// title after a comma, on its own line, or omitted, depending on the dialog's visibility
        /// choice. New lines are appended after a CRLF to existing text.
        /// </summary>
        private void AddContacts(List<SelectedContact> contacts, ImportContacts_WPF importContacts_WPF = null)
        {
            if (contacts != null && contacts.Count > 0)
            {
                if (!textBoxTos.IsReadOnly)
                {
                    textBoxTos.Text = "";
                    textBoxTos.IsReadOnly = true;
                    textBoxFirm.Text = "";
                    textBoxFirm.IsReadOnly = true;
                    textBoxFax.Text = "";
                    textBoxFax.IsReadOnly = true;
                    textBoxPhone.Text = "";
                    textBoxPhone.IsReadOnly = true;
                    textBoxCity.Text = "";
                    textBoxCity.IsReadOnly = true;
                    textBoxEmail.Text = "";
                    textBoxEmail.IsReadOnly = true;
                    textBoxCountry.Text = "";
                    textBoxCountry.IsReadOnly = true;
                }
                List<string> recipientsStrings = new List<string>();
                foreach (SelectedContact i in contacts)
                {
                    List<string> names = new List<string>();

                    if (!i.FirstName.IsEmpty())
                    {
                        names.Add(i.FirstName);
                    }
                    if (!i.LastName.IsEmpty())
                    {
                        names.Add(i.LastName);
                    }
                    string recipientName = "";
                    if (names.Count > 0)
                    {
                        recipientName = String.Join(" ", names);
                    }

                    if (importContacts_WPF != null && !i.JobTitle.IsEmpty())
                    {
                        if (importContacts_WPF.JobTitleVisibility == JobTitleVisibility.SameLine)
                        {
                            List<string> recipientDataStrings = new List<string>();
                            if (!string.IsNullOrEmpty(recipientName))
                            {
                                recipientDataStrings.Add(recipientName);
                            }
                            recipientDataStrings.Add(i.JobTitle);
                            recipientsStrings.Add(string.Join(", ", recipientDataStrings));
                        }
                        else if (importContacts_WPF.JobTitleVisibility == JobTitleVisibility.SeparateLine)
                        {
                            if (!string.IsNullOrEmpty(recipientName))
                            {
                                recipientsStrings.Add(recipientName);
                            }
                            recipientsStrings.Add(i.JobTitle);
                        }
                        else
                        {
                            recipientsStrings.Add(recipientName);
                        }
                    }
                    else
                    {
                        recipientsStrings.Add(recipientName);
                    }
                }

                string contactsString = string.Join("\r\n", recipientsStrings);
                if (String.IsNullOrWhiteSpace(textBoxTos.Text))
                {
                    textBoxTos.Text = contactsString;
                }
                else
                {
                    textBoxTos.Text = textBoxTos.Text + "\r\n" + contactsString;
                }
            }
        }

        /// <summary>
        /// After confirmation, the contact list and recipient text are cleared and the detail boxes
        /// are unlocked for manual entry.
        /// </summary>
        private void buttonRemoveRecipients_Click(object sender, EventArgs e)
        {
            ConfirmDeleteContacts_WPF form = new ConfirmDeleteContacts_WPF();
            form.ShowDialog();
            if (form.ResultOk)
            {
                Tos = new List<SelectedContact>();
                textBoxTos.Text = "";
                textBoxTos.IsReadOnly = false;
                textBoxFirm.IsReadOnly = false;
                textBoxFax.IsReadOnly = false;
                textBoxPhone.IsReadOnly = false;
                textBoxCity.IsReadOnly = false;
                textBoxEmail.IsReadOnly = false;
                textBoxCountry.IsReadOnly = false;
            }
        }

        private void buttonToday_Click(object sender, EventArgs e)
        {
            dateTimePickerDate.SelectedDate = DateTime.Today;
        }

        /// <summary>
        /// Reloads the form from the data source, replacing what LoadAnswers restored from saved
        /// answers.
        /// </summary>
        private void LoadDS_Click(object sender, RoutedEventArgs e)
        {
            LoadAnswers(fromDS: true);
        }

        /// <summary>
        /// Lets outside callers run the OK action; the handler ignores both arguments.
        /// </summary>
        public void OKHandler()
        {
            buttonOK_Click(null, null);
        }

        /// <summary>
        /// Builds salutation suggestions from the first recipient line. For example, with first
        /// name A, last name "B C", no title, Salutations ["Mr.", "Sir"] and "Sir" excluded, the
        /// list is: "A", "A B C", "Mr. C", "Mr. B C", "Mr. A B C", "Sir". A parsed title replaces
        /// the whole salutation list, and an empty first line restores the full list.
        /// </summary>
        private void textBoxTos_TextChanged(object sender, TextChangedEventArgs e)
        {
            // All line-break forms are turned into vertical tabs before the first row is taken.
            string firstRow = BaseUtils.GetRecipientTextFirstRow(textBoxTos.Text.Replace("\r\n", "\u000B").Replace("\r", "\u000B").Replace("\n", "\u000B"));
            if (!string.IsNullOrEmpty(firstRow))
            {
                if (Salutations != null && Salutations.Count > 0)
                {
                    UserFullName firstAndLastName = BaseUtils.GetFirstRecipientFirstAndLastName(firstRow);
                    if (firstAndLastName != null)
                    {
                        var sal = new List<string>();
                        if (!string.IsNullOrEmpty(firstAndLastName.FirstName))
                        {
                            sal.Add(firstAndLastName.FirstName);
                        }

                        // Read on every text change, so a changed setting takes effect without
                        // rebuilding the pane.
                        List<string> salutationsToExclude = GetSalutationsToExclude();
                        List<string> salutationsToUse;

                        if (!firstAndLastName.Title.IsEmpty())
                        {
                            salutationsToUse = new List<string>() { firstAndLastName.Title };
                        }
                        else
                        {
                            salutationsToUse = Salutations;
                        }

                        string nameToSearch = (firstAndLastName.FirstName + " " + firstAndLastName.LastName).Trim();
                        if (!string.IsNullOrEmpty(nameToSearch))
                        {
                            sal.Add(nameToSearch);
                        }

                        foreach (var salutation in salutationsToUse)
                        {

                            // Excluded salutations are added without any name.
                            if (salutationsToExclude.Count > 0 && salutationsToExclude.Contains(salutation))
                            {
                                sal.Add(salutation);
                            }
                            else
                            {
                                //list all the matched occurrences
                                if (!string.IsNullOrEmpty(firstAndLastName.LastName))
                                {
                                    string[] lastNameSplit = firstAndLastName.LastName.Split(new[] {
                                ' ',
                                '\t'
                            }, StringSplitOptions.RemoveEmptyEntries);

                                    if (lastNameSplit != null && lastNameSplit.Length > 0)
                                    {
                                        // The last word of the last name is offered; the full last
                                        // name is added only when it has more than one word.
                                        sal.Add(salutation + " " + lastNameSplit.LastOrDefault());
                                        if (lastNameSplit.Length > 1)
                                        {
                                            sal.Add(salutation + " " + firstAndLastName.LastName);
                                        }
                                    }
                                }
                                if (!string.IsNullOrEmpty(nameToSearch))
                                {
                                    sal.Add(salutation + " " + nameToSearch);
                                }
                            }

                        }
                        comboBoxSalutation.ItemsSource = sal;
                    }
                }
            }
            else
            {
                comboBoxSalutation.ItemsSource = Salutations;
            }
        }

        /// <summary>
        /// Salutations come from the comma-separated setting for the document language, with
        /// escaped commas restored, or from DefaultSalutations when the setting is empty.
        /// </summary>
        private List<string> GetSalutations()
        {
            List<string> sal = new List<string>();
            string salutationsSetting = SettingsManager.GetSetting("Salutations", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            if (!string.IsNullOrEmpty(salutationsSetting))
            {
                sal.AddRange(
                    SettingsManager.UnescapeCommaCharacter(salutationsSetting.Split(',')).Select(x => x.Trim()).ToList()
                );
            }
            else
            {
                sal.AddRange(DefaultSalutations);
            }

            return sal;
        }

        /// <summary>
        /// Same parsing as GetSalutations, falling back to DefaultExcludedSalutations.
        /// </summary>
        private List<string> GetSalutationsToExclude()
        {
            List<string> sal = new List<string>();
            string salutationsToExcludeSetting = SettingsManager.GetSetting("SalutationsToExclude", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            if (!string.IsNullOrEmpty(salutationsToExcludeSetting))
            {
                sal.AddRange(
                    SettingsManager.UnescapeCommaCharacter(salutationsToExcludeSetting.Split(',')).Select(x => x.Trim()).ToList()
                );
            }
            else
            {
                sal.AddRange(DefaultExcludedSalutations);
            }

            return sal;
        }

        /// <summary>
        /// Saves the pane values together with the inner control's AOS result, selected entities
        /// and every custom field value. OK is re-enabled because GetPaneDTO disabled it.
        /// </summary>
        private void SaveAnswersFile_Click(object sender, RoutedEventArgs e)
        {
            IAnswersLoadSave loadSave = LoadSaveManager.CreateLoadSave();
            DataFillAnswers toSave = new DataFillAnswers();
            toSave.PaneDTO = GetPaneDTO();
            buttonOK.IsEnabled = true;
            DataFillInnerUserControl innerContent = MainContentControl.Content as DataFillInnerUserControl;
            toSave.AOSResult = innerContent.AOSResult;
            toSave.SelectedEntities = innerContent.SelectedEntities;
            foreach (KeyValuePair<string, string> answer in innerContent.FieldValues)
            {
                toSave.Answers.Add(new DataFillAnswer()
                {
                    Key = answer.Key,
                    Value = answer.Value
                });
            }
            loadSave.SaveAnswers(toSave);
        }

        /// <summary>
        /// A file without an Answers collection changes nothing. Loaded pane values are merged over
        /// a DTO read from the current controls and written back. The loaded set is kept so
        /// RetainAnswers can pass it on.
        /// </summary>
        private async void LoadAnswersFile_Click(object sender, RoutedEventArgs e)
        {
            DataFillAnswers answers = await LoadSaveManager.CreateLoadSave().LoadAnswers();
            if (answers?.Answers != null)
            {
                LoadedAnswers = answers;
                (MainContentControl.Content as DataFillInnerUserControl).ApplyValues(answers);
                if (answers.PaneDTO != null)
                {
                    LoadAnswers(GetPaneDTO().Merge(answers.PaneDTO));
                    buttonOK.IsEnabled = true;
                }
                RetainAnswers.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Stored in the static slot, so the next pane constructed applies these answers in its
        /// constructor.
        /// </summary>
        private void RetainAnswers_Click(object sender, RoutedEventArgs e)
        {
            DataFillAnswers.RetainedAnswers = LoadedAnswers;
            RetainAnswers.Visibility = Visibility.Collapsed;
            DropRetainedAnswers.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The Retain button comes back only when a file was loaded in this pane.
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

        private void numericUpDownNumber_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ChangeEnclosuresIfNeeded();
        }

        /// <summary>
        /// Only value changes from clicking are handled here; typed values are handled on focus
        /// loss.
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
        /// Keeps the enclosure wording in step with the number. A number of 1 with "none" selected
        /// picks the default singular item. Going from 1 to 3 while a non-plural item is selected
        /// picks the default plural. Going from 3 to 1 while a non-singular item is selected picks
        /// the default singular. The plural flag is updated each time.
        /// </summary>
        private void ChangeEnclosuresIfNeeded()
        {
            if (!doNotChangeSelectedEnclosure && enclosures != null)
            {
                bool numberIsPlural = numericUpDownNumber.Value != null && numericUpDownNumber.Value > 1;
                if (numericUpDownNumber.Value == 1 && comboBoxEnclosures.SelectedIndex == 0)
                {
                    comboBoxEnclosures.SelectedItem = enclosures.DefaultSingular;
                }
                else if (numberIsPlural && !enclosureIsPlural && !enclosures.PluralValues.Contains(comboBoxEnclosures.SelectedItem))
                {
                    comboBoxEnclosures.SelectedItem = enclosures.DefaultPlural;
                }
                else if (enclosureIsPlural && !numberIsPlural && !enclosures.SingularValues.Contains(comboBoxEnclosures.SelectedItem))
                {
                    comboBoxEnclosures.SelectedItem = enclosures.DefaultSingular;
                }
                enclosureIsPlural = numberIsPlural;
            }
        }


        /// <summary>
        /// Choosing a singular-only item while the number is plural sets the number to 1. Choosing
        /// an item in neither list, such as the "none" entry, sets it to 0. The guard flag is
        /// raised around each write.
        /// </summary>
        private void comboBoxEnclosures_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (enclosureIsPlural
                && e.AddedItems.Count > 0
                && enclosures.SingularValues.Contains(e.AddedItems[0] as string)
                && !enclosures.PluralValues.Contains(e.AddedItems[0]))
            {
                doNotChangeSelectedEnclosure = true;
                numericUpDownNumber.Value = 1;
                enclosureIsPlural = false;
                doNotChangeSelectedEnclosure = false;
            }
            else if (e.AddedItems.Count > 0
                && !enclosures.SingularValues.Contains(e.AddedItems[0] as string)
                && !enclosures.PluralValues.Contains(e.AddedItems[0]))
            {
                doNotChangeSelectedEnclosure = true;
                numericUpDownNumber.Value = 0;
                enclosureIsPlural = false;
                doNotChangeSelectedEnclosure = false;
            }
        }

        /// <summary>
        /// A released button ends click handling, so later value changes count as typed.
        /// </summary>
        private void numericUpDownNumber_MouseUp(object sender, MouseButtonEventArgs e)
        {
            enclosureIsClicking = false;
        }


        /// <summary>
        /// Marks the next value change as coming from a click on the spinner.
        /// </summary>
        private void numericUpDownNumber_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            enclosureIsClicking = true;
        }

        /// <summary>
        /// Moves the dragged row to the drop target's position. For example, with rows [A, B, C],
        /// dragging index 0 onto C removes A to give [B, C], then inserts at 2 to give [B, C, A].
        /// </summary>
        private void Grid_Drop(object sender, DragEventArgs e)
        {
            int? index = e.Data.GetData("Source") as int?;
            if (index.HasValue)
            {
                int insertIndex = Authors.IndexOf((sender as Grid).DataContext as AuthorDTO);
                AuthorDTO dragged = Authors[index.Value];
                Authors.RemoveAt(index.Value);
                Authors.Insert(insertIndex, dragged);
            }
        }

        /// <summary>
        /// The new blank row goes right after the clicked row, or at the end when that row cannot
        /// be found.
        /// </summary>
        private void MainContAdd_Click(object sender, RoutedEventArgs e)
        {
            AuthorDTO author = (sender as Button).DataContext as AuthorDTO;
            AuthorDTO newAuthor = new AuthorDTO();
            if (author != null)
            {
                int index = Authors.IndexOf(author);
                if (index >= 0)
                {
                    Authors.Insert(index + 1, newAuthor);
                    return;
                }
            }
            Authors.Add(newAuthor);
        }

        /// <summary>
        /// Removing the last row puts back a blank one, so the list never ends up empty.
        /// </summary>
        private void MainContRem_Click(object sender, RoutedEventArgs e)
        {
            AuthorDTO author = (sender as Button).DataContext as AuthorDTO;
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
        /// Replaces the clicked row in place, keeping its position in the author order.
        /// </summary>
        private void buttonFindAuthor_Click(object sender, RoutedEventArgs e)
        {
            SelectAuthor_WPF form = new SelectAuthor_WPF();
            form.ShowDialog();
            if (form.ResultOk)
            {
                AuthorDTO author = (sender as Button).DataContext as AuthorDTO;
                if (author != null)
                {
                    int index = Authors.IndexOf(author);
                    if (index >= 0)
                    {
                        Authors.RemoveAt(index);
                        Authors.Insert(index, form.SelectedAuthor);
                    }
                }
            }
        }

        /// <summary>
        /// Each mouse move with the left button down schedules a check 500 ms later on the UI
        /// thread. If the button is still down then, a move drag starts, carrying the row's current
        /// index under "Source" for Grid_Drop. Exceptions from DoDragDrop are discarded.
        /// </summary>
        private void dragButton_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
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
                            catch (Exception) { }
                            e.Handled = true;
                        }
                    }));
                });
            }
        }

        /// <summary>
        /// Passes the request on to the inner custom-field control, if there is one.
        /// </summary>
        public void UpdateCustomFields()
        {
            (MainContentControl.Content as DataFillInnerUserControl)?.UpdateCustomFields();
        }
    }
}
