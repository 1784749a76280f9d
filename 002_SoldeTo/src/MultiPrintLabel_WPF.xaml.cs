/*
 * A WPF dialog that collects the details for a multi-print address label (recipients, attention,
 * file numbers, handling, delivery, office location, initials and starting label position) and
 * writes them into a downloaded Word label template. The constructor fetches the template list,
 * works out a default office location, loads saved answers, snapshots the recipient and attention
 * text, wires field validation and then preselects a template for the printer.
 * ComboBoxTemplateLabelMultiPrint_SelectionChanged downloads a chosen template and stores its grid
 * size in Cells, the document in LabelDocument and both in LabelDocumentCache. ButtonOK_Click
 * reuses that cached document, checks the start position against Cells, packs every field into a
 * PaneDTO and inserts it, setting ResultOK so the caller knows a label was produced.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Common.Language;
using SoldeTo.Common.Models;
using SoldeTo.Common.Models.ViewModels;
using SoldeTo.TaskPaneControls.WordDa;
using SoldeTo.Util;
using SoldeTo.VSTOAuthor;
using SoldeTo.Windows;
using SoldeTo.Windows.ParagraphNumbering.Util;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SoldeTo
{
    /// <summary>
    /// Interaction logic for MultiPrintLabel_WPF.xaml
    /// </summary>
    public partial class MultiPrintLabel_WPF : VelvirenWindow, TaskPaneControls.WordDa.IRefreshData
    {
        /// <summary>
        /// Snapshot of the recipient and attention text taken straight after LoadAnswers in the
        /// constructor; SplitRecipientsToAttentionIfNotChanged rebuilds the merged form from these
        /// two values and restores them only if the recipients box still holds exactly that merged
        /// text.
        /// </summary>
        private string originalRecipientsText;
        private string originalAttentionText;
        private readonly MultiPrintSettings PrintSettings;
        private readonly string PrinterName;
        private AuthorDTO Author { get; set; }
        public List<SelectedContact> AddedRecipients { get; set; }

        /// <summary>
        /// The label grid's two dimensions read from the selected template; their product is the
        /// number of label positions, e.g. (3, 10) gives 30. It stays (0, 0) until a template is
        /// loaded, and a product of 0 makes ButtonOK_Click skip the start-position range check.
        /// </summary>
        public KeyValuePair<int, int> Cells { get; set; }
        public Document LabelDocument { get; set; }
        /// <summary>
        /// Pairs the id of the last downloaded template with its document so ButtonOK_Click can
        /// skip a second download; it starts as key -1 with a null document, and the null value
        /// stops OK from reusing it.
        /// </summary>
        public KeyValuePair<int, Document> LabelDocumentCache { get; set; } = new KeyValuePair<int, Document>(-1, null);
        /// <summary>
        /// Set to true only after ButtonOK_Click has inserted the label data into a document; every
        /// other close leaves it false.
        /// </summary>
        public bool ResultOK { get; set; } = false;
        public List<TemplateListModel> LabelTemplateList { get; set; }
        /// <summary>
        /// Each entry links a field control to the name of the validation function applied when
        /// that control loses keyboard focus; built once by InitFieldValidation.
        /// </summary>
        public List<KeyValuePair<Control, string>> FieldFunctionList { get; private set; }

        public int SelectedTemplateCellCount => (this.Cells.Key * this.Cells.Value);
        public Range Selection { get; set; } = null;

        public bool AnyFieldFound { get; set; } = false;

        /// <summary>
        /// Falls back to 0 whenever the content host does not hold a DataFillInnerUserControl.
        /// </summary>
        public int ControlsFound => (MainContentControl.Content as DataFillInnerUserControl)?.ControlsFound ?? 0;

        public bool OfficeLocationFound { get; set; } = false;

        public Panel ParentControl => FieldContainer;

        /// <summary>
        /// Reports false when the content host has no DataFillInnerUserControl or its DataContext
        /// is not a DataFillViewModel.
        /// </summary>
        public bool ShowingQuestions => (MainContentControl.Content as DataFillInnerUserControl)?.DataContext is DataFillViewModel viewModel ? viewModel.ShowingQuestions : false;

        public bool JustCreated { get; set; } = false;

        public bool HasAuthorRepeatBlock { get; set; } = false;

        public ObservableCollection<AuthorDTO> Authors { get; set; }

        public MultiPrintLabel_WPF(MultiPrintSettings printSettings, string printerName)
        {
            this.InitializeComponent();
            AddedRecipients = new List<SelectedContact>();        
            PrintSettings = printSettings;
            PrinterName = printerName;

            // Setting ComboBox of templates
            var authorSettings = ManageUsers.CurrentAuthorSettings;
            // Templates are requested for the current author's company, language and location
            // together, so the combo only offers label templates matching those settings.
            LabelTemplateList = AdminPanelWebApi.GetTemplateList(TemplateType.MultiPrintLabel, authorSettings.CompanyId,
                authorSettings.LanguageId, authorSettings.LocationId);

            this.comboBoxOfficeLocation.ItemsSource = Utils.GetLocationsForCombobox();
            // -1 means no location could be resolved. The author's own location wins; otherwise
            // the company id comes from the author settings or, failing that, from the document
            // property, and that company's office id is used. Example: LocationId null, CompanyId
            // null, document property 5 gives the office id of company 5, while a company id of 0
            // is treated as none.
            var locationId = -1;
            if (authorSettings.LocationId != null)
            {
                locationId = authorSettings.LocationId.Value;
            }
            else
            {
                var templateCompanyId = (int?)authorSettings.CompanyId ?? DocumentPropertyUtil.GetTemplateCompanyID();
                if (templateCompanyId is int id && id != 0)
                {
                    locationId = BaseUtils.GetCompanyOfficeId(AdminPanelWebApi.GetCompanyDetails(id));
                }
            }
            // Only a non-negative id is applied, so an unresolved location leaves the combo
            // without a selection.
            if (locationId >= 0)
            {
                this.comboBoxOfficeLocation.SelectedValue = locationId;
            }

            //Find Control Holder and Setup
            this.DataContext = this;
            // LabelDocument is still null here; the control is built again with the real document
            // once a template is selected.
            this.MainContentControl.Content = new DataFillInnerUserControl(false, true, false, false, false, null, 0, this.LabelDocument);

            Utils.PopulateComboboxWithTemplateOptions(this.comboBoxTemplateLabelMultiPrint, LabelTemplateList);
            SettingsManager.PopulateComboboxWithHandlingOptions(this.comboBoxHandlingLabelMultiPrint);
            SettingsManager.PopulateComboboxWithDeliveryOptions(this.comboBoxDeliveryLabelMultiPrint);
            // Runs after the office location default above, so a saved OfficeLocationId overrides
            // it.
            this.LoadAnswers();
            // Taken after LoadAnswers so the snapshot holds the loaded answers rather than empty
            // boxes.
            this.originalRecipientsText = this.textBoxRecipientsLabelMultiPrint.Text;
            this.originalAttentionText = this.textBoxAttentionLabelMultiPrint.Text;
            this.InitFieldValidation();
            // Runs last, after validation handlers and saved answers are in place, so loading a
            // template can hide fields and move attention text using the final recipient and
            // attention values.
            this.SetDefaultSelectedTemplate();
        }

        /// <summary>
        /// Parses the "FieldsRequiringValidation" setting as entries separated by ';', each "field
        /// name, function name". Entries with fewer than two parts or a field name that
        /// TranslateFieldToControl does not know are skipped, and parts after the second are
        /// ignored. Example: "Initials, F; Unknown, G; Delivery" binds only the initials box, to
        /// function "F".
        /// </summary>
        private void InitFieldValidation()
        {
            var validationString = SettingsManager.GetSetting("FieldsRequiringValidation", "Letters");
            var fieldControlFunctionList = new List<KeyValuePair<Control, string>>();
            if (validationString != null)
            {
                foreach (var validationPart in validationString.Split(';').Select(x => x.Trim()).ToList())
                {
                    var keyValuePair = validationPart.Split(',').Select(x => x.Trim()).ToList();
                    if (keyValuePair.Count > 1)
                    {
                        var controlToBind = TranslateFieldToControl(keyValuePair[0]);
                        if (controlToBind != null)
                        {
                            fieldControlFunctionList.Add(new KeyValuePair<Control, string>(controlToBind, keyValuePair[1]));
                            // Subscribing here means validation fires on focus loss, not on every
                            // keystroke.
                            controlToBind.LostKeyboardFocus += this.Control_LostKeyboardFocus;
                        }
                    }
                }
            }

            this.FieldFunctionList = fieldControlFunctionList;
        }

        private void Control_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // FirstOrDefault on a list of KeyValuePair returns a default pair with a null Value
            // when the control is not listed, so unlisted senders fall through the null check
            // below.
            var functionName = this.FieldFunctionList.Where(x => x.Key == (sender as Control)).FirstOrDefault().Value;
            if (functionName != null)
            {
                string text = null;
                if (sender is TextBox textBox)
                {
                    text = textBox.Text;
                }
                else if (sender is ComboBox comboBox)
                {
                    text = comboBox.Text;
                }

                // Empty text is never validated, so a field may always be left blank.
                if (!string.IsNullOrEmpty(text))
                {
                    var isValid = Utils.ValidateField(functionName, text);
                    if (!isValid)
                    {
                        // On failure the user is warned first and then the field is cleared,
                        // forcing a re-entry instead of keeping the invalid value.
                        VelvirenInformationWindow informationWindow = new VelvirenInformationWindow(LanguageManager.GetTranslation(912, "Input is invalid, please re-enter."), LanguageManager.GetTranslation(913, "Invalid Input"), WordDefaultIconType.Warning);
                        informationWindow.ShowDialog();
                        if (sender is TextBox tb)
                        {
                            tb.Text = string.Empty;
                        }
                        else if (sender is System.Windows.Controls.ComboBox cb)
                        {
                            // For a combo box the selection is dropped as well as the text, so no
                            // list item stays selected behind the cleared text.
                            cb.SelectedIndex = -1;
                            cb.Text = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the display names used in the validation setting to this window's controls;
        /// matching is exact and case-sensitive, and any other name returns null.
        /// </summary>
        private Control TranslateFieldToControl(string fieldName)
        {
            Control controlToReturn = null;
            switch (fieldName)
            {
                case "Recipient(s)":
                    controlToReturn = this.textBoxRecipientsLabelMultiPrint;
                    break;
                case "Our File Number":
                    controlToReturn = this.textBoxFileNumberLabelMultiPrint;
                    break;
                case "Their File Number":
                    controlToReturn = this.textBoxClientFileNumberLabelMultiPrint;
                    break;
                case "Delivery":
                    controlToReturn = this.comboBoxDeliveryLabelMultiPrint;
                    break;
                case "Handling":
                    controlToReturn = this.comboBoxHandlingLabelMultiPrint;
                    break;
                case "Attention":
                    controlToReturn = this.textBoxAttentionLabelMultiPrint;
                    break;
                case "Office Location":
                    controlToReturn = this.comboBoxOfficeLocation;
                    break;
                case "Initials":
                    controlToReturn = this.textBoxInitialsLabelMultiPrint;
                    break;
                case "Start At":
                    controlToReturn = this.textBoxStartAtLabelNumberLabelMultiPrint;
                    break;
            }

            return controlToReturn;
        }

        /// <summary>
        /// With no paneDTO given, answers come from TaskPaneUtil.LoadAnswers; a null result leaves
        /// every field unchanged.
        /// </summary>
        public void LoadAnswers(PaneDTO paneDTO = null, bool fromDS = false)
        {
            var answers = paneDTO ?? TaskPaneUtil.LoadAnswers(paneDTO, null, false);
            if (answers != null)
            {
                // Called on the answers before any of their fields are copied into the controls.
                Utils.RemoveEmailInRecipientTextBox(answers);
                this.textBoxFileNumberLabelMultiPrint.Text = answers.FileNumber;
                this.textBoxClientFileNumberLabelMultiPrint.Text = answers.ClientFileNumber;
                // Saved initials win; when they are null the initials are derived from the
                // answers' author.
                this.textBoxInitialsLabelMultiPrint.Text = answers.Initials ?? PaneUtils.GetAuthorInitials_Letter(answers.Author);
                this.textBoxRecipientsLabelMultiPrint.Text = answers.Recipients;
                this.comboBoxHandlingLabelMultiPrint.Text = answers.Handling;
                this.comboBoxDeliveryLabelMultiPrint.Text = answers.Delivery;
                this.textBoxAttentionLabelMultiPrint.Text = answers.Attention;
                // A start position of 0 or less is shown as "1", the first label.
                this.textBoxStartAtLabelNumberLabelMultiPrint.Text = answers.StartAtLabelNumber > 0 ? answers.StartAtLabelNumber.ToString() : "1";
                this.checkBoxUseFirstRecipientLabelMultiPrint.IsChecked = answers.UseFirstRecipient;
                // A null saved list keeps the current list instead of replacing it with null, so
                // AddedRecipients is never set to null here.
                AddedRecipients = answers.AddedRecipients != null ? answers.AddedRecipients : AddedRecipients;

                // The office location is changed only when the answers carry one, keeping the
                // constructor's default otherwise.
                if (answers.OfficeLocationId.HasValue)
                {
                    this.comboBoxOfficeLocation.SelectedValue = answers.OfficeLocationId.Value;
                }
            }
        }

        public void ButtonOK_Click(object sender, EventArgs e)
        {
            // TryParse leaves 0 on failure, and 0 is treated below as no template selected.
            int.TryParse(this.comboBoxTemplateLabelMultiPrint.SelectedValue?.ToString(), out int selectedTemplateId);
            var selectedTemplateName = (this.comboBoxTemplateLabelMultiPrint.SelectedItem as ComboboxItem)?.Text;

            if (selectedTemplateId != 0 && selectedTemplateName != null)
            {
                // Reuses the document downloaded by the selection handler when the ids match;
                // either path stamps the "LX-TEMPLATE-TYPE" property with the MultiPrintLabel
                // type. If the download yields no document, LabelDocument keeps its previous
                // value.
                if (this.LabelDocumentCache.Key == selectedTemplateId && this.LabelDocumentCache.Value != null)
                {
                    this.LabelDocument = this.LabelDocumentCache.Value; // already downloaded        
                    DocumentPropertyUtil.SaveShortProperty("LX-TEMPLATE-TYPE", ((int)TemplateType.MultiPrintLabel).ToString(), true, this.LabelDocument);
                }
                else
                {
                    var template = Utils.DownloadAndGetTemplate(new TemplateListModel() { Id = selectedTemplateId, Name = selectedTemplateName}, false, false, null, false);

                    if (template?.Document != null)
                    {
                        this.LabelDocument = template.Document;
                        DocumentPropertyUtil.SaveShortProperty("LX-TEMPLATE-TYPE", ((int)TemplateType.MultiPrintLabel).ToString(), true, this.LabelDocument);
                    }
                }

            }

            // With no document the window just closes and ResultOK stays false.
            if(this.LabelDocument != null)
            {
                bool startAtNumberOk = int.TryParse(this.textBoxStartAtLabelNumberLabelMultiPrint.Text, out int startAtNumber);
                // The start position is checked only when "use first recipient" is explicitly
                // unchecked. Example: Cells (3, 10) gives 30, so "0", "31" or "abc" show the
                // message and return without closing, leaving the dialog open.
                if (this.checkBoxUseFirstRecipientLabelMultiPrint.IsChecked == false)
                {
                    var cellCount = this.Cells.Key * this.Cells.Value;
                    if (cellCount > 0)
                    {
                        if (!startAtNumberOk || startAtNumber <= 0 || startAtNumber > cellCount)
                        {
                            new Message_WPF($"Please enter a \"Start at Label Number\" value between 1 and {cellCount}.").ShowDialog();
                            return;
                        }
                    }
                }

                // An empty AuthorWithPathsDTO is sent unless Author is set, in which case the full
                // author record is fetched by id.
                AuthorWithPathsDTO author = new AuthorWithPathsDTO();
                if (Author != null)
                {
                    author = AdminPanelWebApi.GetAuthor(Author.Id);
                }
                // Recipients have CRLF replaced by "\v", the character Word uses for a manual line
                // break, so each recipient block stays inside one paragraph. Handling prefers a
                // string SelectedValue over typed text, StartAtLabelNumber is 0 if the text did
                // not parse, and OfficeLocationId is null when the selected value is not an int.
                PaneDTO dto = new PaneDTO()
                {
                    FileNumber = this.textBoxFileNumberLabelMultiPrint.Text,
                    ClientFileNumber = this.textBoxClientFileNumberLabelMultiPrint.Text,
                    Initials = this.textBoxInitialsLabelMultiPrint.Text,
                    Handling = this.comboBoxHandlingLabelMultiPrint.SelectedValue is string ? this.comboBoxHandlingLabelMultiPrint.SelectedValue as string : this.comboBoxHandlingLabelMultiPrint.Text,
                    Authors = new List<AuthorWithPathsDTO>() { author},
                    Attention = this.textBoxAttentionLabelMultiPrint.Text,
                    CompanyId = DocumentPropertyUtil.GetTemplateCompanyID(),
                    Recipients = this.textBoxRecipientsLabelMultiPrint.Text.Replace("\r\n", "\v"),
                    StartAtLabelNumber = startAtNumber,
                    OfficeLocationId = this.comboBoxOfficeLocation.SelectedValue as int?,
                    UseFirstRecipient = this.checkBoxUseFirstRecipientLabelMultiPrint.IsChecked.GetValueOrDefault(),
                    Delivery = this.comboBoxDeliveryLabelMultiPrint.Text,
                    AddedRecipients = AddedRecipients,
                    IncludeContactInformationDeliverySetting = SettingsManager.GetSetting("IncludeContactInformationDelivery", "Letters")
                };

                // The data-fill control is pointed at the label document before its update runs,
                // so its update acts on this document rather than the one it was built with.
                var dataFillControl = this.MainContentControl.Content as DataFillInnerUserControl;
                if (dataFillControl != null)
                {
                    dataFillControl.Document = this.LabelDocument;
                    dataFillControl.OnUpdateButtonClick();
                }

                // Inserts the collected values into the label document; ResultOK is set only after
                // this call returns.
                PaneUtils.InsertLabelTemplateDTO(this.LabelDocument, dto, false);
                this.ResultOK = true;
            }

            // Reached on every path except the start-position error, so OK closes the window even
            // when no document was produced.
            this.Close();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens a multi-select contact search and turns each chosen contact into a recipient
        /// block: a name line "First Last", plus ", JobTitle" when the title is retained, then a
        /// job title line when it belongs on the attention line, then the address lines. Example:
        /// Ann Lee, CFO, retained, address "1 Main St"/"Town" gives "Ann Lee, CFO\r\n1 Main
        /// St\r\nTown". Blocks are separated by a blank line.
        /// </summary>
        private void buttonFindRecipients_Click(object sender, EventArgs e)
        {
            ImportContacts_WPF contactsSearch = new ImportContacts_WPF(RecipientType.CarbonCopy, AllowMultipleSelection: true, selectionMode: DataGridSelectionMode.Extended);
            contactsSearch.ShowDialog();
            List<string> lines = new List<string>();
            if (contactsSearch.ResultOk)
            {
                foreach (var contact in contactsSearch.SelectedContacts)
                {
                    var tempLines = new List<string>();
                    var line1Pieces = new List<string>();

                    if (!contact.FirstName.IsEmpty())
                    {
                        line1Pieces.Add(contact.FirstName);
                    }

                    if (!contact.LastName.IsEmpty())
                    {
                        line1Pieces.Add(contact.LastName);
                    }

                    var lineRow = String.Join(" ", line1Pieces.ToArray());
                    if (contactsSearch.JobTitleVisibility == JobTitleVisibility.Retain && !string.IsNullOrEmpty(contact.JobTitle))
                    {
                        lineRow += ", " + contact.JobTitle;
                    }

                    // Contacts flagged IsSelected keep their name and title out of the recipient
                    // block here; they are handled below.
                    if (!contact.IsSelected && !string.IsNullOrEmpty(lineRow))
                    {
                        tempLines.Add(lineRow);
                    }

                    if (!contact.IsSelected && !contact.JobTitle.IsEmpty() && contactsSearch.JobTitleVisibility == JobTitleVisibility.AttentionLine)
                    {
                        tempLines.Add(contact.JobTitle);
                    }

                    var address = BaseUtils.GetAuthorAddress(contact);
                    if (address != null && !string.IsNullOrWhiteSpace(address.Address1))
                    {
                        tempLines.Add(string.Join("\r\n", address.LinesFormat));                        
                    }

                    // For a flagged contact that has an address, its attention line goes to the
                    // attention box and only the address goes to recipients; with no address, the
                    // name and title fall back into the recipient block instead.
                    if (contact.IsSelected)
                    {
                        if (tempLines.Count > 0)
                        {
                            // The current attention text is passed in along with the new line, so
                            // the helper can decide what to append to it.
                            this.textBoxAttentionLabelMultiPrint.Text += BaseUtils.GetTextToAddToAttentionLine(BaseUtils.GetAttentionLine(contact, contactsSearch.JobTitleVisibility, false) + "\n", this.textBoxAttentionLabelMultiPrint.Text);
                        }
                        else
                        {
                            if (line1Pieces.Count > 0)
                            {
                                tempLines.Add(lineRow);
                            }

                            if (!contact.JobTitle.IsEmpty() && contactsSearch.JobTitleVisibility == JobTitleVisibility.AttentionLine)
                            {
                                tempLines.Add(contact.JobTitle);
                            }
                        }
                    }

                    // Contacts that produced no lines are neither added to the text nor recorded
                    // in AddedRecipients.
                    if (tempLines.Count > 0)
                    {
                        lines.Add(string.Join("\r\n", tempLines));
                        AddedRecipients.Add(contact);
                    }
                }
            }

            var text = string.Join("\r\n\r\n", lines.ToArray());
            // A whitespace-only box is replaced outright; otherwise new blocks are appended after
            // a blank line, and nothing is appended when no blocks were produced.
            if (this.textBoxRecipientsLabelMultiPrint.Text.Trim().IsEmpty())
            {
                this.textBoxRecipientsLabelMultiPrint.Text = text;

            }
            else if (!string.IsNullOrEmpty(text))
            {
                this.textBoxRecipientsLabelMultiPrint.Text += "\r\n\r\n" + text;
            }
        }

        private void buttonSelectStartAtLabelNumber_Click(object sender, EventArgs e)
        {
            // Unparsable text passes 0 as the current position to the picker, which is sized from
            // Cells.
            int.TryParse(this.textBoxStartAtLabelNumberLabelMultiPrint.Text, out int number);
            LabelGridStartingPosition_WPF labelGridStartingPosition_WPF = new LabelGridStartingPosition_WPF(this.Cells.Key, this.Cells.Value, number);
            labelGridStartingPosition_WPF.ShowDialog();
            if (labelGridStartingPosition_WPF.ResultOk)
            {
                this.textBoxStartAtLabelNumberLabelMultiPrint.Text = labelGridStartingPosition_WPF.SelectedPosition.ToString();
            }
        }

        /// <summary>
        /// Keeps AddedRecipients only while the first row of the recipient text equals "FirstName
        /// LastName" of the first added contact. Example: after adding Ann Lee, editing the first
        /// row to "Ann Smith", or removing it so no first row is found, clears the whole list.
        /// </summary>
        private void TextBoxRecipients_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.AddedRecipients.Count > 0)
            {
                var recipientTextFirstRow = BaseUtils.GetRecipientTextFirstRow(this.textBoxRecipientsLabelMultiPrint.Text.Replace("\r\n", "\v"));
                if (recipientTextFirstRow != null)
                {
                    var selectedContact = this.AddedRecipients.FirstOrDefault();
                    if (selectedContact != null)
                    {                        
                        var addedRecipientText = $"{selectedContact.FirstName} {selectedContact.LastName}";
                        if (recipientTextFirstRow != addedRecipientText)
                        {
                            this.AddedRecipients.Clear();
                        }
                    }
                }
                else
                {
                    this.AddedRecipients.Clear();
                }
            }            
        }

        private void ButtonCopyRecipientFirstRow_Click(object sender, RoutedEventArgs e)
        {
            // If no first row is found, the attention box is left unchanged rather than cleared.
            var recipientTextFirstRow = BaseUtils.GetRecipientTextFirstRow(this.textBoxRecipientsLabelMultiPrint.Text.Replace("\r\n", "\v"));
            if (recipientTextFirstRow != null)
            {
                this.textBoxAttentionLabelMultiPrint.Text = recipientTextFirstRow;
            }            
        }

        /// <summary>
        /// Preselects a template only when a printer name was given: its bin settings (possibly
        /// null) and the "AddressLabelPrinterTemplate" setting choose the value, and if nothing
        /// matches the first template in the list is used.
        /// </summary>
        private void SetDefaultSelectedTemplate()
        {
            if(!string.IsNullOrEmpty(PrinterName))
            {
                var printSettings = this.PrintSettings.PrinterBinSettings.Where(x => x.Name == PrinterName).FirstOrDefault();
                this.comboBoxTemplateLabelMultiPrint.SelectedValue = Utils.GetAddressLabelComboBoxSelectedValue(
                    printSettings, 
                    this.LabelTemplateList,
                    SettingsManager.GetSetting("AddressLabelPrinterTemplate", "MultiPrint"));

                if (this.comboBoxTemplateLabelMultiPrint.SelectedItem == null && this.comboBoxTemplateLabelMultiPrint.Items.Count > 0)
                {
                    this.comboBoxTemplateLabelMultiPrint.SelectedItem = this.comboBoxTemplateLabelMultiPrint.Items[0];
                }
            }
        }

        private void ComboBoxTemplateLabelMultiPrint_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null && combo.SelectedItem != null)
            {
                // The loading window is shown while the template downloads and is disposed when
                // the using block ends.
                using (LoadingWindowWrapper window = new LoadingWindowWrapper())
                {
                    var selectedTemplateId = (int)(combo?.SelectedItem as ComboboxItem).Value;
                    var template = Utils.DownloadAndGetTemplate(new TemplateListModel() { Id = selectedTemplateId, Name = (combo?.SelectedItem as ComboboxItem).Text}, false, false, null, false);
                    if (template != null && template.Document != null)
                    {
                        this.Cells = DocumentUtils.GetLabelTemplatePositions(template.Document);
                        // A grid of at most 1 by 1 has only one position, so the start-position
                        // box and picker are disabled.
                        if (this.Cells.Key <= 1 && this.Cells.Value <= 1)
                        {
                            this.textBoxStartAtLabelNumberLabelMultiPrint.IsEnabled = false;
                            this.buttonSelectStartAtLabelNumber.IsEnabled = false;
                        }
                        else
                        {
                            this.textBoxStartAtLabelNumberLabelMultiPrint.IsEnabled = true;
                            this.buttonSelectStartAtLabelNumber.IsEnabled = true;
                        }

                        this.LabelDocument = template.Document;

                        // Attention visibility is compared before and after HideUnusedFields so
                        // text moves only when the new template changes it: hiding attention
                        // merges it into the recipients, and showing it again restores the
                        // original split if the merged text is untouched.
                        var attentionVisibleBeforeTemplateChange = (this.AttentionField.Visibility == Visibility.Visible);
                        CustomTaskPaneUtil.HideUnusedFields(this, this.LabelDocument, forMultiPrint: true, forRepeatBlock: false);
                        var attentionVisibleAfterChange = (this.AttentionField.Visibility == Visibility.Visible);

                        if (attentionVisibleBeforeTemplateChange && !attentionVisibleAfterChange)
                        {
                            this.MoveAttentionToRecipients();
                        }

                        if (attentionVisibleAfterChange && !attentionVisibleBeforeTemplateChange)
                        {
                            this.SplitRecipientsToAttentionIfNotChanged();
                        }

                        // Caching the document by template id lets ButtonOK_Click reuse it instead
                        // of downloading again.
                        this.LabelDocumentCache = new KeyValuePair<int, Document>(selectedTemplateId, this.LabelDocument);
                        // The data-fill control is rebuilt so it works on the newly loaded
                        // template document.
                        this.MainContentControl.Content = new DataFillInnerUserControl(false, true, false, false, false, null, 0, this.LabelDocument);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the merged text from the constructor's snapshots in the same format as
        /// MoveAttentionToRecipients; equality with the current recipients means nothing was edited
        /// since the merge, so the originals are put back. Example: recipient "Acme Ltd" with
        /// attention "Ann Lee" merges to "Ann Lee\vAcme Ltd".
        /// </summary>
        private void SplitRecipientsToAttentionIfNotChanged()
        {
            var recipientFirstLineCorrespondence = Utils.GetAttentionToRecipientCorrespondence(this.originalRecipientsText, this.originalAttentionText, this.AddedRecipients);
            var recipientSecondText = string.Join("\r\n\r\n", recipientFirstLineCorrespondence.Select(x => (x.Value != null ? x.Value + "\v" : string.Empty) + x.Key));
            if (this.textBoxRecipientsLabelMultiPrint.Text == recipientSecondText)
            {
                this.textBoxRecipientsLabelMultiPrint.Text = originalRecipientsText;
                this.textBoxAttentionLabelMultiPrint.Text = originalAttentionText;
            }
        }

        /// <summary>
        /// Each recipient block is prefixed by its matching attention text and a "\v" line break,
        /// blocks with no attention text stay as they are, and the attention box is then emptied.
        /// </summary>
        private void MoveAttentionToRecipients()
        {
            var recipientFirstLineCorrespondence = Utils.GetAttentionToRecipientCorrespondence(this.textBoxRecipientsLabelMultiPrint.Text, this.textBoxAttentionLabelMultiPrint.Text, this.AddedRecipients);            
            this.textBoxRecipientsLabelMultiPrint.Text = string.Join("\r\n\r\n", recipientFirstLineCorrespondence.Select(x => (x.Value != null ? x.Value + "\v" : string.Empty) + x.Key));
            this.textBoxAttentionLabelMultiPrint.Text = string.Empty;
        }

        /// <summary>
        /// Any change of the checkbox's enabled state, in either direction, unchecks it.
        /// </summary>
        private void checkBoxUseFirstRecipient_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as System.Windows.Controls.CheckBox).IsChecked = false;
        }

        /// <summary>
        /// Runs the same path as the OK button; null sender and arguments are fine because
        /// ButtonOK_Click does not read them.
        /// </summary>
        public void OKHandler()
        {
            this.ButtonOK_Click(null, null);
        }

        /// <summary>
        /// Neither member does anything in this window.
        /// </summary>
        public void OrderFields() { }

        public void UpdateCustomFields() { }
    }
}
