/*
 * A dialog that gathers envelope details (file numbers, initials, recipients, delivery, handling,
 * attention, office location) and a chosen envelope template, then fills that template's Word
 * document with them. The constructor fills the combo boxes from the admin web API and settings,
 * picks a default office location, restores saved answers, attaches validation from a setting, and
 * selects a default template. ComboBoxTemplateEnvelopeMultiPrint_SelectionChanged downloads the
 * selected template and caches it under its id. ButtonOK_Click reuses that cached document when
 * the id still matches and otherwise downloads a fresh copy, then builds a PaneDTO and inserts it.
 * The contact picker appends formatted address blocks and records their contacts in
 * AddedRecipients, which TextBoxRecipients_TextChanged clears once the text no longer starts with
 * the first recorded contact's name.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Common.Models;
using SoldeTo.Common.Language;
using SoldeTo.MultiLanguage;
using SoldeTo.TaskPaneControls.WordDa;
using SoldeTo.Util;
using SoldeTo.VSTOAuthor;
using SoldeTo.Windows;
using SoldeTo.Windows.ParagraphNumbering.Util;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace SoldeTo
{
    /// <summary>
    /// Interaction logic for MultiPrintEnvelope_WPF.xaml
    /// </summary>
    public partial class MultiPrintEnvelope_WPF : VelvirenWindow
    {
        #region Properties
        /// <summary>
        /// The Word document that OK fills. It is set by the template selection handler or by OK's
        /// own download, and while it is null OK inserts nothing.
        /// </summary>
        public Document EnvelopeDocument { get; set; }
        /// <summary>
        /// Holds the template id and the document downloaded for it on selection change. Its
        /// default value has Key 0 and Value null, and OK only checks the cache for a non-zero id,
        /// so an empty cache never produces a hit.
        /// </summary>
        public KeyValuePair<int, Document> EnvelopeDocumentCache { get; set; }
        public List<TemplateListModel> EnvelopeTemplateList { get; set; }
        /// <summary>
        /// Holds the contacts whose blocks the picker added to the recipients box. LoadAnswers
        /// replaces it when saved answers carry a list, and it is passed on as
        /// PaneDTO.AddedRecipients.
        /// </summary>
        public List<SelectedContact> AddedRecipients { get; set; }
        /// <summary>
        /// Pairs a validated control with the name of the function Utils.ValidateField checks it
        /// against. InitFieldValidation builds it, and Control_LostKeyboardFocus looks the sender
        /// up in it.
        /// </summary>
        public List<KeyValuePair<Control, string>> FieldFunctionList { get; private set; }
        /// <summary>
        /// Set to true only when OK had a document to fill. Cancel and an OK without a document
        /// leave it untouched.
        /// </summary>
        public bool ResultOK { get; set; }

        #endregion Properties

        #region Constructor
        public MultiPrintEnvelope_WPF()
        {
            InitializeComponent();
            AddedRecipients = new List<SelectedContact>();
            DataContext = this;
            CurrentAuthorSettings currentSetting = ManageUsers.CurrentAuthorSettings;

            // The template list is filtered by the current author's company, language and
            // location.
            EnvelopeTemplateList = AdminPanelWebApi.GetTemplateList(type: Common.TemplateType.Envelope, currentSetting.CompanyId, currentSetting.LanguageId, currentSetting.LocationId);

            comboBoxOfficeLocation.ItemsSource = Utils.GetLocationsForCombobox();
            // -1 means there is nothing to preselect. The author's own location wins; failing
            // that, the office of the author's company is used, or else the office of the company
            // stored in the template properties.
            int locationId = -1;
            if (currentSetting.LocationId != null)
            {
                locationId = (int)currentSetting.LocationId;
            }
            else
            {
                int? contactCompanyId = currentSetting.CompanyId ?? DocumentPropertyUtil.GetTemplateCompanyID();
                // A null or zero company id skips the web lookup, so locationId stays -1.
                if (contactCompanyId != null && contactCompanyId != 0)
                {
                    locationId = BaseUtils.GetCompanyOfficeId(AdminPanelWebApi.GetCompanyDetails((int)contactCompanyId, MsoLanguageID.msoLanguageIDNone));
                }
            }
            if (locationId >= 0)
            {
                // This default can be overridden just below by an office location stored in the
                // saved answers.
                comboBoxOfficeLocation.SelectedValue = locationId;
            }
            Utils.PopulateComboboxWithTemplateOptions(comboBoxTemplateEnvelopeMultiPrint, EnvelopeTemplateList);
            SettingsManager.PopulateComboboxWithHandlingOptions(comboBoxHandlingEnvelopeMultiPrint);
            SettingsManager.PopulateComboboxWithDeliveryOptions(comboBoxDeliveryEnvelopeMultiPrint);
            // EnvelopeDocument is still null at this point. The control's Document is set later by
            // OK, and the selection handler replaces the control with one bound to the downloaded
            // template.
            MainContentControl.Content = new DataFillInnerUserControl(false, true, false, false, false, null, 0, EnvelopeDocument);

            // This runs after the combo boxes are populated, so the saved handling, delivery and
            // office location values land on filled lists.
            LoadAnswers();

            // Validation runs only when a field loses focus, so the values just loaded are not
            // checked until the user leaves that field.
            InitFieldValidation();

            SetDefaultSelectedTemplate();
        }

        /// <summary>
        /// Parses the "FieldsRequiringValidation" setting, in which entries are separated by ';'
        /// and each entry is "field name, function". For example, "Initials, F1; Bogus, F2;
        /// Delivery" pairs textBoxInitialsEnvelopeMultiPrint with "F1", drops "Bogus" because
        /// TranslateFieldToControl returns null, and drops "Delivery" because it has only one part.
        /// Parts after the second are ignored. A null setting leaves the list empty, and a field
        /// listed twice gets the handler twice and is checked against its first function.
        /// </summary>
        private void InitFieldValidation()
        {
            string fieldSetting = SettingsManager.GetSetting("FieldsRequiringValidation", "Letters");
            List<KeyValuePair<Control, string>> fieldList = new List<KeyValuePair<Control, string>>();
            if (fieldSetting != null)
            {
                var splitFields = fieldSetting.Split(';').ToList().Select(x => x.Trim());
                foreach (var fieldData in splitFields.ToList())
                {
                    var fieldSplit = fieldData.Split(',').ToList().Select(x => x.Trim()).ToList();
                    if (fieldSplit.Count > 1)
                    {
                        Control control = TranslateFieldToControl(fieldSplit[0]);
                        if (control != null)
                        {
                            fieldList.Add(new KeyValuePair<Control, string>(control, fieldSplit[1]));
                            control.LostKeyboardFocus += Control_LostKeyboardFocus;
                        }
                    }
                }
            }
            FieldFunctionList = fieldList;
        }

        private void Control_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // On a key miss, FirstOrDefault returns a default pair whose Value is null, so
            // controls without a configured function skip validation.
            string functionToCheckAgainst = FieldFunctionList.Where(x => x.Key == sender as Control).FirstOrDefault().Value;
            if (functionToCheckAgainst != null)
            {
                //See if input is valid against function
                string fieldInput = null;
                // Only TextBox and ComboBox text is read. Any other control leaves fieldInput
                // null, and the check is skipped.
                if (sender is TextBox)
                {
                    fieldInput = (sender as TextBox).Text;
                }
                else if (sender is ComboBox)
                {
                    fieldInput = (sender as ComboBox).Text;
                }
                // Empty input is never validated, so this catches wrong values but not missing
                // ones.
                if (!string.IsNullOrEmpty(fieldInput) && !Utils.ValidateField(functionToCheckAgainst, fieldInput))
                {
                    VelvirenInformationWindow iiw = new VelvirenInformationWindow(LanguageManager.GetTranslation(912, "Input is invalid, please re-enter."), LanguageManager.GetTranslation(913, "Invalid Input"), WordDefaultIconType.ErrorIcon);
                    iiw.ShowDialog();
                    // After the error dialog the invalid value is cleared. A ComboBox also loses
                    // its selection, so neither its typed text nor its selected value survives.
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
        /// Maps the field names used in the setting to this window's controls. The match is exact
        /// and case-sensitive, and any other name returns null, which InitFieldValidation drops.
        /// </summary>
        private System.Windows.Controls.Control TranslateFieldToControl(string fieldName)
        {
            switch (fieldName)
            {
                case "Recipient(s)": return textBoxRecipientsEnvelopeMultiPrint;
                case "Our File Number": return textBoxFileNumberEnvelopeMultiPrint;
                case "Their File Number": return textBoxClientFileNumberEnvelopeMultiPrint;
                case "Delivery": return comboBoxDeliveryEnvelopeMultiPrint;
                case "Handling": return comboBoxHandlingEnvelopeMultiPrint;
                case "Attention": return textBoxAttentionEnvelopeMultiPrint;
                case "Office Location": return comboBoxOfficeLocation;
                case "Initials": return textBoxInitialsEnvelopeMultiPrint;
                default: return null;
            }
        }

        #endregion Constructor

        #region Methods

        public void LoadAnswers(PaneDTO paneDTO = null)
        {
            // When no PaneDTO is passed, the saved answers come from TaskPaneUtil.LoadAnswers. If
            // that also yields null, no field changes.
            PaneDTO loadedData = paneDTO ?? TaskPaneUtil.LoadAnswers(paneDTO);
            if (loadedData != null)
            {
                Utils.RemoveEmailInRecipientTextBox(loadedData);
                textBoxFileNumberEnvelopeMultiPrint.Text = loadedData.FileNumber;
                textBoxClientFileNumberEnvelopeMultiPrint.Text = loadedData.ClientFileNumber;
                // When no initials were saved, they are derived from the saved author.
                textBoxInitialsEnvelopeMultiPrint.Text = loadedData.Initials ?? PaneUtils.GetAuthorInitials_Letter(loadedData.Author);
                textBoxRecipientsEnvelopeMultiPrint.Text = loadedData.Recipients;
                comboBoxHandlingEnvelopeMultiPrint.Text = loadedData.Handling;
                comboBoxDeliveryEnvelopeMultiPrint.Text = loadedData.Delivery;
                textBoxAttentionEnvelopeMultiPrint.Text = loadedData.Attention;
                // A null saved list keeps the current AddedRecipients instead of clearing it.
                AddedRecipients = loadedData.AddedRecipients ?? AddedRecipients;
                if (loadedData.OfficeLocationId != null)
                {
                    comboBoxOfficeLocation.SelectedValue = loadedData.OfficeLocationId.Value;
                }
            }
        }

        #endregion Methods

        #region EventHandlers

        public void ButtonOK_Click(object sender, EventArgs e)
        {
            // A missing or non-numeric SelectedValue leaves templateId at 0, which skips both the
            // cache check and the download.
            int.TryParse(comboBoxTemplateEnvelopeMultiPrint.SelectedValue?.ToString(), out int templateId);
            string templateName = (comboBoxTemplateEnvelopeMultiPrint.SelectedItem as ComboboxItem)?.Text;
            if (templateId != 0 && templateName != null)
            {
                // A cache hit reuses the document downloaded when the template was selected and
                // stamps it again with the envelope template type.
                if (EnvelopeDocumentCache.Key == templateId && EnvelopeDocumentCache.Value != null)
                {
                    EnvelopeDocument = EnvelopeDocumentCache.Value;
                    DocumentPropertyUtil.SaveShortProperty("LX-TEMPLATE-TYPE", ((int)TemplateType.Envelope).ToString(), true, EnvelopeDocument);
                }
                else
                {
                    // On a cache miss, a new copy is forced. If the download yields no Document,
                    // EnvelopeDocument keeps whatever value it had before.
                    TemplateDownloadModel downloadedTemplate = Utils.DownloadAndGetTemplate(new TemplateListModel { Id = templateId, Name = templateName }, forceNew: true, insertCompanySetSignature: false, null, hideLoadingOverride: false);
                    if (downloadedTemplate?.Document is Document doc)
                    {
                        EnvelopeDocument = doc;
                        DocumentPropertyUtil.SaveShortProperty("LX-TEMPLATE-TYPE", ((int)TemplateType.Envelope).ToString(), true, EnvelopeDocument);
                    }
                }
            }
            if (EnvelopeDocument != null)
            {
                PaneDTO data = new PaneDTO
                {
                    Type = TemplateType.Envelope,
                    FileNumber = textBoxFileNumberEnvelopeMultiPrint.Text,
                    ClientFileNumber = textBoxClientFileNumberEnvelopeMultiPrint.Text,
                    Initials = textBoxInitialsEnvelopeMultiPrint.Text,
                    CompanyId = DocumentPropertyUtil.GetTemplateCompanyID(),
                    Delivery = comboBoxDeliveryEnvelopeMultiPrint.SelectedValue is string ? comboBoxDeliveryEnvelopeMultiPrint.SelectedValue as string : comboBoxDeliveryEnvelopeMultiPrint.Text,
                    Handling = comboBoxHandlingEnvelopeMultiPrint.SelectedValue is string ? comboBoxHandlingEnvelopeMultiPrint.SelectedValue as string : comboBoxHandlingEnvelopeMultiPrint.Text,
                    Attention = textBoxAttentionEnvelopeMultiPrint.Text,
                    Recipients = textBoxRecipientsEnvelopeMultiPrint.Text.Replace("\r\n", "\u000B"),
                    AddedRecipients = AddedRecipients,
                    OfficeLocationId = comboBoxOfficeLocation.SelectedValue as int?,
                    IncludeContactInformationDeliverySetting = SettingsManager.GetSetting("IncludeContactInformationDelivery", "Letters"),
                    AttentionTranslation = MLanguageUtil.GetResource(MLanguageResourceEnum.Attention)
                };

                // The inner control is pointed at the final document and its update runs before
                // the DTO is inserted.
                if (MainContentControl.Content is DataFillInnerUserControl ctrl)
                {
                    ctrl.Document = EnvelopeDocument;
                    ctrl.OnUpdateButtonClick();
                }

                PaneUtils.InsertGeneralTemplateDTO(EnvelopeDocument, data, TemplateType.Envelope, null);
                ResultOK = true;
            }

            // The window closes whether or not anything was inserted; ResultOK tells the caller
            // which happened.
            base.Close();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the contact picker with multi-selection and turns each chosen contact into a block
        /// of lines. For a contact with IsSelected false, the block holds the name (with ", title"
        /// when the job title visibility is WithName), the job title on its own line when it is
        /// SeparateLine, the name of the company with IsDefault set (or else the first company),
        /// and the address lines. For example, "Ann Lee", title "CFO", WithName, one default
        /// company and an address gives "Ann Lee, CFO", the company name, then the address lines.
        /// </summary>
        private void buttonFindRecipients_Click(object sender, EventArgs e)
        {
            ImportContacts_WPF wpfWindow = new ImportContacts_WPF(showRecentSentSuggestions: true, selectionMode: RecipientType.ToCc, contactConnectListBoxSelectionMode: DataGridSelectionMode.Extended);
            wpfWindow.ShowDialog();
            List<string> recipients = new List<string>();
            if (wpfWindow.ResultOk)
            {
                foreach (var selectedContact in wpfWindow.SelectedContacts)
                {
                    List<string> recipient = new List<string>();
                    List<string> names = new List<string>();
                    if (!Extenders.IsEmpty(selectedContact.FirstName))
                    {
                        names.Add(selectedContact.FirstName);
                    }
                    if (!Extenders.IsEmpty(selectedContact.LastName))
                    {
                        names.Add(selectedContact.LastName);
                    }
                    string name = string.Join(" ", names.ToArray());
                    if (wpfWindow.JobTitleVisibility == JobTitleVisibility.WithName && !string.IsNullOrEmpty(selectedContact.JobTitle))
                    {
                        name += ", " + selectedContact.JobTitle;
                    }
                    if (!selectedContact.IsSelected && names.Count > 0)
                    {
                        recipient.Add(name);
                    }
                    if (!selectedContact.IsSelected && !Extenders.IsEmpty(selectedContact.JobTitle) && wpfWindow.JobTitleVisibility == JobTitleVisibility.SeparateLine)
                    {
                        recipient.Add(selectedContact.JobTitle);
                    }
                    // Sorting by IsDefault in descending order puts a default company first.
                    // Without one, the first company is used.
                    var companies = selectedContact.Companies;
                    if (!selectedContact.IsSelected && companies != null)
                    {
                        ACompanyDTO authorCompany = companies.OrderByDescending(x => x.IsDefault).FirstOrDefault();
                        if (authorCompany != null && !Extenders.IsEmpty(authorCompany.Name))
                        {
                            recipient.Add(authorCompany.Name);
                        }
                    }
                    AuthorAddressDTO address = BaseUtils.GetAuthorAddress(selectedContact);
                    if (address != null)
                    {
                        // Address lines are added only when Address1 is not blank, whatever
                        // IsSelected is.
                        if (!string.IsNullOrWhiteSpace(address.Address1))
                        {
                            recipient.Add(string.Join("\r\n", address.LinesFormat));
                        }
                    }
                    // For an IsSelected contact the name never enters the block. When an address
                    // was found, the name goes into the attention box instead; with no address,
                    // the name and job title alone become the block.
                    if (selectedContact.IsSelected)
                    {
                        if (recipient.Count > 0)
                        {
                            string attentionContactInfo = BaseUtils.GetAttentionLine(selectedContact, wpfWindow.JobTitleVisibility, false) + "\n";

                            textBoxAttentionEnvelopeMultiPrint.Text += BaseUtils.GetTextToAddToAttentionLine(attentionContactInfo, textBoxAttentionEnvelopeMultiPrint.Text);
                        }
                        else
                        {
                            if (names.Count > 0)
                            {
                                recipient.Add(name);
                            }
                            if (!Extenders.IsEmpty(selectedContact.JobTitle) && wpfWindow.JobTitleVisibility == JobTitleVisibility.SeparateLine)
                            {
                                recipient.Add(selectedContact.JobTitle);
                            }
                        }
                    }

                    // A contact is recorded in AddedRecipients only if it produced a block.
                    if (recipient.Count > 0)
                    {
                        recipients.Add(string.Join("\r\n", recipient));
                        AddedRecipients.Add(selectedContact);
                    }
                }
            }

            // Blocks are separated by a blank line. An empty or whitespace-only box is replaced,
            // and any other text gets the new blocks appended after a blank line.
            var recipientText = string.Join("\r\n\r\n", recipients);
            if (!string.IsNullOrEmpty(recipientText))
            {
                if (Extenders.IsEmpty(textBoxRecipientsEnvelopeMultiPrint.Text.Trim()))
                {
                    textBoxRecipientsEnvelopeMultiPrint.Text = recipientText;
                }
                else
                {
                    textBoxRecipientsEnvelopeMultiPrint.Text += "\r\n\r\n" + recipientText;
                }
            }
        }

        private void TextBoxRecipients_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (AddedRecipients.Count > 0)
            {
                string firstLine = BaseUtils.GetRecipientTextFirstRow(textBoxRecipientsEnvelopeMultiPrint.Text.Replace("\r\n", "\u000B"));
                if (firstLine != null)
                {
                    SelectedContact selectedContact = AddedRecipients.FirstOrDefault();
                    if (selectedContact != null)
                    {
                        string firstAndLastName = selectedContact.FirstName + " " + selectedContact.LastName;
                        if (firstLine != firstAndLastName)
                        {
                            AddedRecipients.Clear();
                        }
                    }
                }
                else
                {
                    AddedRecipients.Clear();
                }
            }
        }

        /// <summary>
        /// Selects the template whose display text equals the general setting
        /// "EnvelopePrinterTemplate", taking the first match. With no setting, no match or no item
        /// list, it falls back to the first entry in the list.
        /// </summary>
        private void SetDefaultSelectedTemplate()
        {
            int templateId = 0;
            string templateName = SettingsManager.GetGeneralSetting("EnvelopePrinterTemplate");
            if (!String.IsNullOrEmpty(templateName) && comboBoxTemplateEnvelopeMultiPrint != null && comboBoxTemplateEnvelopeMultiPrint.ItemsSource != null)
            {
                var items = comboBoxTemplateEnvelopeMultiPrint.ItemsSource;
                foreach (ComboboxItem item in items)
                {
                    if (item.Text == templateName)
                    {
                        templateId = Convert.ToInt32(item.Value);
                        break;
                    }
                }
            }

            if (templateId != 0)
            {
                comboBoxTemplateEnvelopeMultiPrint.SelectedValue = templateId;
            }
            else
            {
                comboBoxTemplateEnvelopeMultiPrint.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Under a loading window, downloads the newly selected template without forcing a new
        /// copy. It then records the document in both EnvelopeDocument and the id-keyed cache that
        /// OK checks, and replaces the inner control with a new instance bound to that document.
        /// </summary>
        private void ComboBoxTemplateEnvelopeMultiPrint_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null && cb.SelectedItem != null)
            {
                using (new LoadingWindowWrapper(true))
                {
                    var templateId = (int)(cb?.SelectedItem as ComboboxItem).Value;
                    var downloadedTemplate = Utils.DownloadAndGetTemplate(new TemplateListModel { Id = templateId, Name = (cb?.SelectedItem as ComboboxItem).Text }, false, false, null, true);
                    // If the download yields no Document, the previous document, cache and inner
                    // control stay as they were.
                    if (downloadedTemplate != null)
                    {
                        if (downloadedTemplate?.Document is Document doc)
                        {
                            EnvelopeDocument = doc;
                            EnvelopeDocumentCache = new KeyValuePair<int, Document>(templateId, EnvelopeDocument);
                            MainContentControl.Content = new DataFillInnerUserControl(false, true, false, false, false, null, 0, EnvelopeDocument);
                        }
                    }
                }
            }
        }

        #endregion EventHandlers
    }
}
