/*
 * Builds the Word task-pane panel where a user marks up the active document as a template and
 * uploads it. The constructor reads the document's existing content controls into a shared title
 * list (vsAll), fills the template-type, language and dropdown pickers, and the template-type
 * selection then decides which field groups and lists are shown. Click handlers insert or remove
 * rich-text content controls at the cursor; the tag on each control marks its kind, and its title
 * carries the field name. Two further handlers add numbered bookmarks at the selection and briefly
 * show a confirmation label, which a timer hides from a worker thread through the captured
 * dispatcher. Saving first validates the type and name, checks for an existing template, writes
 * the type into a document property, saves a copy under a fresh temp folder and uploads it.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Common.Language;
using SoldeTo.Common.Models;
using SoldeTo.DataSource;
using SoldeTo.MyControls;
using SoldeTo.TaskPaneControls;
using SoldeTo.Util;
using SoldeTo.Windows;
using SoldeTo.Windows.WordDa.Library;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Dispatcher = System.Windows.Threading.Dispatcher;
using ContentControl = Microsoft.Office.Interop.Word.ContentControl;
using Task = System.Threading.Tasks.Task;

namespace SoldeTo
{
    /// <summary>
    /// Interaction logic for TemplateDesigner.xaml
    /// </summary>
    public partial class TemplateDesigner : UserControl
    {
        /// <summary>
        /// Tag written on content controls inserted from the firm, author, recipient and formatting
        /// field lists, and the tag that MainContRem_Click matches when it removes them by title.
        /// </summary>
        private const string CONTENT_CONTROL_TAG = "LX-TEMPLATE";

        /// <summary>
        /// Titles of content controls tagged "WordDA" or "WordDA-HWE", kept without duplicates and
        /// bound to ListOfInsertedDataField. The constructor seeds it from the document, the custom
        /// add handlers append to it, and every remove handler takes the clicked name out of it.
        /// List&lt;T&gt; raises no change notifications, so each change is followed by resetting
        /// ItemsSource.
        /// </summary>
        private List<string> vsAll = new List<string>();
        /// <summary>
        /// One-shot timer that hides the BookmarkInserted label three seconds after AOSERB_Click;
        /// it is set to null once it has fired.
        /// </summary>
        private System.Timers.Timer messageTimer;
        /// <summary>
        /// One-shot timer that hides the AuthorBookmarkInserted label three seconds after
        /// BtnAuthorRepeatBlock_Click; it is set to null once it has fired.
        /// </summary>
        private System.Timers.Timer authorMessageTimer;
        /// <summary>
        /// Dispatcher of the UI thread, captured in the bookmark click handlers. Both timer
        /// callbacks run off that thread and use it to change label visibility.
        /// </summary>
        private Dispatcher dispatcher;

        /// <summary>
        /// Runs once per panel. It must run while a document is active, because it reads
        /// ActiveDocument and the document's content controls before any picker is filled.
        /// </summary>
        public TemplateDesigner()
        {
            this.InitializeComponent();

            var doc = ThisAddIn.Instance.Application.ActiveDocument;
            var docVars = doc.CustomDocumentProperties;

            // Rebuilds the inserted-field list from the document itself, so data fields added in
            // an earlier session show up again. Only the two WordDA tags count; controls tagged
            // LX-TEMPLATE, LX-INFORM-AOS or the dropdown tags are not listed here.
            foreach (ContentControl contentControl in DocumentUtil.GetAllContentControls())
            {
                if (contentControl.Tag == "WordDA" || contentControl.Tag == "WordDA-HWE")
                {
                    // A title can belong to several controls in the document, for example the same
                    // field placed twice, but it is listed only once.
                    if (!vsAll.Exists(e => e.Equals(contentControl.Title)))
                    {
                        vsAll.Add(contentControl.Title);
                    }
                }
            }

            // The first entry has a null key, so the picker can show a prompt that maps to no
            // template type. Save_Click relies on that null to refuse saving, and the selection
            // handler uses it to hide most expanders. Entries map an enum value to translated
            // display text.
            var templateTypes = new List<KeyValuePair<TemplateType?, string>>
            {
                new KeyValuePair<TemplateType?, string>(null, LanguageManager.GetTranslation(589, "Choose Template Type")),
                new KeyValuePair<TemplateType?, string>(TemplateType.Blank, LanguageManager.GetTranslation(1, "Blank Document")),
                new KeyValuePair<TemplateType?, string>(TemplateType.Letter,LanguageManager.GetTranslation(43, TemplateType.Letter.ToString())),
                new KeyValuePair<TemplateType?, string>(TemplateType.Memo,LanguageManager.GetTranslation(44, TemplateType.Memo.ToString())),
                new KeyValuePair<TemplateType?, string>(TemplateType.Fax,LanguageManager.GetTranslation(45, TemplateType.Fax.ToString())),
                new KeyValuePair<TemplateType?, string>(TemplateType.Finance,LanguageManager.GetTranslation(47, TemplateType.Finance.ToString())),
                new KeyValuePair<TemplateType?, string>(TemplateType.Other,LanguageManager.GetTranslation(46, TemplateType.Other.ToString())),
                new KeyValuePair<TemplateType?, string>(TemplateType.AOS,LanguageManager.GetTranslation(185, "Other"))
            };

            // Items are KeyValuePair objects: the combo box shows Value and reports Key as
            // SelectedValue. Setting SelectedIndex to 0 selects the null prompt and raises
            // SelectionChanged, so the panel starts in its "no type chosen" layout.
            this.selectedTemplateDesigner.ItemsSource = templateTypes;
            this.selectedTemplateDesigner.DisplayMemberPath = "Value";
            this.selectedTemplateDesigner.SelectedValuePath = "Key";
            this.selectedTemplateDesigner.SelectedIndex = 0;

            // Company languages come back as key/value pairs with an int key. A null result leaves
            // only the "All languages" entry.
            var languages = AdminPanelWebApi.GetCompanyLanguages();
            var supportedLanguages = new List<KeyValuePair<int, string>>();
            // Key 0 stands for all languages. LanguageCb.SelectedValue, so 0 when nothing else is
            // chosen, is passed unchanged to the template upload.
            supportedLanguages.Add(new KeyValuePair<int, string>(0, LanguageManager.GetTranslation(719, "All languages")));
            if (languages != null)
            {
                // Sorts by the display value, so the languages appear alphabetically after the
                // fixed "All languages" entry, which stays first.
                supportedLanguages.AddRange(languages.OrderBy(x => x.Value));
            }
            LanguageCb.ItemsSource = supportedLanguages;
            LanguageCb.SelectedIndex = 0;
            // Fills the dropdown-field picker last, once the other pickers are in place.
            PopulateDropdownsDropdown();
        }

        /// <summary>
        /// Loads every dropdown definition from the admin web API into DropdownFieldCB. Each item
        /// becomes a DropdownField that the parent and child insert handlers read back through
        /// SelectedItem.
        /// </summary>
        private void PopulateDropdownsDropdown()
        {
            // When AlternativeId is blank, the numeric Id becomes the key and ParentLabel becomes
            // the display text. Otherwise AlternativeId serves as both. Example: Id 12,
            // AlternativeId "", ParentLabel "Province" gives Id "12" and display "Province";
            // AlternativeId "PROV" gives "PROV" for both.
            var dropdowns = AdminPanelWebApi.GetAllDropdowns().Select(x => new DropdownField
            {
                Id = string.IsNullOrWhiteSpace(x.AlternativeId) ? x.Id.ToString() : x.AlternativeId,
                ParentLabel = x.ParentLabel,
                AlternativeId = string.IsNullOrWhiteSpace(x.AlternativeId) ? x.ParentLabel : x.AlternativeId,
                IsMultiLevel = x.IsMultiLevel,
                ChildLabel = x.ChildLabel
            }).ToList();

            // Sorted by display text. The Id chosen here is what ends up as the title of inserted
            // dropdown content controls.
            DropdownFieldCB.ItemsSource = dropdowns.OrderBy(field => field.AlternativeId);
            DropdownFieldCB.DisplayMemberPath = "AlternativeId";
            DropdownFieldCB.SelectedValuePath = "Id";
        }

        /// <summary>
        /// Reconfigures the panel for the chosen template type. It first resets every expander to a
        /// common default, then applies overrides for the chosen type, and each time it builds
        /// fresh lists of field names for the list views. Those names are what the per-item buttons
        /// later insert as content-control titles.
        /// </summary>
        private void selectedTemplateDesigner_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Holds the Key of the selected KeyValuePair: either a TemplateType value, or null for
            // the "Choose Template Type" prompt.
            var selectedTemplate = selectedTemplateDesigner.SelectedValue;

            // Each referenced element is created if its field is still null, so the property
            // assignments below never hit a null field. A detached placeholder created this way is
            // not part of the visual tree.
            textForTempChange ??= new TextBlock();
            ExpanderAuthorAssistantDataFields ??= new Expander();
            ExpanderCustomDataField ??= new Expander();
            ExpanderFirmDataFields ??= new Expander();
            ExpanderFormattingElementsDataFields ??= new Expander();
            ExpanderInsertedDataField ??= new Expander();
            ExpanderRecipientDataFields ??= new Expander();
            ListOfAuthorAssistantDataFields ??= new ListView();
            ListOfFirmDataFields ??= new ListView();
            ListOfFormattingElementsDataFields ??= new ListView();
            ListOfInsertedDataField ??= new ListView();
            ListOfRecipientDataFields ??= new ListView();
            FileNameMessageOnSave ??= new TextBlock();

            // Default layout shared by every type: the custom and inserted field groups, fixed
            // clauses and dropdowns are visible, and the four standard field groups plus the save
            // message are collapsed. The switch below then only has to state how each type
            // differs.
            textForTempChange.Text = LanguageManager.GetTranslation(190, "Place cursor in document and select the data field you want to insert.");
            ExpanderAuthorAssistantDataFields.Visibility = Visibility.Collapsed;
            ExpanderCustomDataField.Visibility = Visibility.Visible;
            ExpanderFirmDataFields.Visibility = Visibility.Collapsed;
            ExpanderFormattingElementsDataFields.Visibility = Visibility.Collapsed;
            ExpanderInsertedDataField.Visibility = Visibility.Visible;
            ExpanderRecipientDataFields.Visibility = Visibility.Collapsed;
            FileNameMessageOnSave.Visibility = Visibility.Collapsed;
            ExpanderFixedClauses.Visibility = Visibility.Visible;
            // Depends on the configured data source, not on the template type, except where Blank
            // or the null prompt hide it again below.
            ExpanderMatterMaster.Visibility = GetMatterMasterVisibility();
            ExpanderInFORMAOSFields.Visibility = Visibility.Collapsed;
            ExpanderDropdownField.Visibility = Visibility.Visible;

            // New list instances on every selection change, so a list bound for one type is never
            // mutated while another type's view is showing it.
            List<string> ListOfNewDataFields = new();
            List<string> ListOfNewDataAuthorAssistantFields = new();
            List<string> ListOfNewDataRecipientFields = new();
            List<string> ListOfNewDataFormattingElementsFields = new();
            List<string> ListOFAOSFields = new();
            // vsAll is the same instance each time. Clearing ItemsSource first forces the ListView
            // to re-read the list, because assigning the same reference again would not refresh
            // it.
            ListOfInsertedDataField.ItemsSource = null;
            ListOfInsertedDataField.ItemsSource = vsAll;

            // The null prompt fails this pattern and falls through to the else-if branch. A
            // non-null value that is not a TemplateType would change nothing beyond the defaults.
            if (selectedTemplate is TemplateType type)
            {
                switch (type)
                {
                    // A blank document gets no fields at all: the text explains this, and every
                    // insertion-related expander is collapsed on top of the defaults.
                    case TemplateType.Blank:
                        textForTempChange.Text = LanguageManager.GetTranslation(584, "No fields available to insert for Blank Document.");
                        ExpanderCustomDataField.Visibility = Visibility.Collapsed;
                        ExpanderInsertedDataField.Visibility = Visibility.Collapsed;
                        ExpanderFixedClauses.Visibility = Visibility.Collapsed;
                        ExpanderMatterMaster.Visibility = Visibility.Collapsed;
                        ExpanderDropdownField.Visibility = Visibility.Collapsed;
                        break;
                    // Finance shows all four standard field groups with the 15 firm fields, 23
                    // author/assistant fields and 13 formatting elements. Its recipient list is
                    // the only one that starts with "Recipient" rather than "Recipient(s)".
                    case TemplateType.Finance:
                        ExpanderFirmDataFields.Visibility = Visibility.Visible;
                        ExpanderAuthorAssistantDataFields.Visibility = Visibility.Visible;
                        ExpanderRecipientDataFields.Visibility = Visibility.Visible;
                        ExpanderFormattingElementsDataFields.Visibility = Visibility.Visible;
                        ListOfNewDataFields.Add("Company Logo");
                        ListOfNewDataFields.Add("Company Name Rich Text");
                        ListOfNewDataFields.Add("Company Name");
                        ListOfNewDataFields.Add("Company Description");
                        ListOfNewDataFields.Add("Company Tagline");
                        ListOfNewDataFields.Add("Company Address");
                        ListOfNewDataFields.Add("Company Address (Graphic)");
                        ListOfNewDataFields.Add("Company Address 2");
                        ListOfNewDataFields.Add("Company City");
                        ListOfNewDataFields.Add("Company Province");
                        ListOfNewDataFields.Add("Company Postal Code");
                        ListOfNewDataFields.Add("Company Country");
                        ListOfNewDataFields.Add("Company Phone");
                        ListOfNewDataFields.Add("Company Fax");
                        ListOfNewDataFields.Add("Company Website");
                        // The list is new here, but the null-then-assign pattern matches the rest
                        // of the handler and always gives the view a fresh binding.
                        ListOfFirmDataFields.ItemsSource = null;
                        ListOfFirmDataFields.ItemsSource = ListOfNewDataFields;

                        // Finance offers three recipient fields and no copy fields.
                        ListOfNewDataRecipientFields.Add("Recipient");
                        ListOfNewDataRecipientFields.Add("Recipient(s) (names only)");
                        ListOfNewDataRecipientFields.Add("To (Full Name)");
                        ListOfRecipientDataFields.ItemsSource = null;
                        ListOfRecipientDataFields.ItemsSource = ListOfNewDataRecipientFields;

                        ListOfNewDataAuthorAssistantFields.Add("Full Name");
                        ListOfNewDataAuthorAssistantFields.Add("Credentials");
                        ListOfNewDataAuthorAssistantFields.Add("Certifications");
                        ListOfNewDataAuthorAssistantFields.Add("Direct Telephone");
                        ListOfNewDataAuthorAssistantFields.Add("Mobile Phone");
                        ListOfNewDataAuthorAssistantFields.Add("Direct Fax");
                        ListOfNewDataAuthorAssistantFields.Add("Email");
                        ListOfNewDataAuthorAssistantFields.Add("Title");
                        ListOfNewDataAuthorAssistantFields.Add("Law Society Number Label");
                        ListOfNewDataAuthorAssistantFields.Add("Lawyer ID");
                        ListOfNewDataAuthorAssistantFields.Add("Author Employee ID");
                        ListOfNewDataAuthorAssistantFields.Add("User1");
                        ListOfNewDataAuthorAssistantFields.Add("User2");
                        ListOfNewDataAuthorAssistantFields.Add("User3");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Title");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Name");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Credentials");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Certifications");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Phone");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Email");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Employee ID");
                        ListOfNewDataAuthorAssistantFields.Add("Author's Initials");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant's Initials");

                        ListOfAuthorAssistantDataFields.ItemsSource = null;
                        ListOfAuthorAssistantDataFields.ItemsSource = ListOfNewDataAuthorAssistantFields;

                        ListOfNewDataFormattingElementsFields.Add("Office Location");
                        ListOfNewDataFormattingElementsFields.Add("Date");
                        ListOfNewDataFormattingElementsFields.Add("Our File Number Tag");
                        ListOfNewDataFormattingElementsFields.Add("Our File Number");
                        ListOfNewDataFormattingElementsFields.Add("Their File Number");
                        ListOfNewDataFormattingElementsFields.Add("Delivery");
                        ListOfNewDataFormattingElementsFields.Add("Handling");
                        ListOfNewDataFormattingElementsFields.Add("Attention");
                        ListOfNewDataFormattingElementsFields.Add("Separator");
                        ListOfNewDataFormattingElementsFields.Add("Re Line");
                        ListOfNewDataFormattingElementsFields.Add("Salutation");
                        ListOfNewDataFormattingElementsFields.Add("Closing");
                        ListOfNewDataFormattingElementsFields.Add("Enclosure");
                        ListOfFormattingElementsDataFields.ItemsSource = null;
                        ListOfFormattingElementsDataFields.ItemsSource = ListOfNewDataFormattingElementsFields;
                        break;
                    // Memo matches the common firm list with one extra entry, "Office Name", added
                    // last, for 16 firm fields.
                    case TemplateType.Memo:
                        ExpanderFirmDataFields.Visibility = Visibility.Visible;
                        ExpanderAuthorAssistantDataFields.Visibility = Visibility.Visible;
                        ExpanderRecipientDataFields.Visibility = Visibility.Visible;
                        ExpanderFormattingElementsDataFields.Visibility = Visibility.Visible;
                        ListOfNewDataFields.Add("Company Logo");
                        ListOfNewDataFields.Add("Company Name Rich Text");
                        ListOfNewDataFields.Add("Company Name");
                        ListOfNewDataFields.Add("Company Description");
                        ListOfNewDataFields.Add("Company Tagline");
                        ListOfNewDataFields.Add("Company Address");
                        ListOfNewDataFields.Add("Company Address (Graphic)");
                        ListOfNewDataFields.Add("Company Address 2");
                        ListOfNewDataFields.Add("Company City");
                        ListOfNewDataFields.Add("Company Province");
                        ListOfNewDataFields.Add("Company Postal Code");
                        ListOfNewDataFields.Add("Company Country");
                        ListOfNewDataFields.Add("Company Phone");
                        ListOfNewDataFields.Add("Company Fax");
                        ListOfNewDataFields.Add("Company Website");
                        ListOfNewDataFields.Add("Office Name");
                        ListOfFirmDataFields.ItemsSource = null;
                        ListOfFirmDataFields.ItemsSource = ListOfNewDataFields;

                        ListOfNewDataAuthorAssistantFields.Add("Full Name");
                        ListOfNewDataAuthorAssistantFields.Add("Credentials");
                        ListOfNewDataAuthorAssistantFields.Add("Certifications");
                        ListOfNewDataAuthorAssistantFields.Add("Direct Telephone");
                        ListOfNewDataAuthorAssistantFields.Add("Mobile Phone");
                        ListOfNewDataAuthorAssistantFields.Add("Direct Fax");
                        ListOfNewDataAuthorAssistantFields.Add("Email");
                        ListOfNewDataAuthorAssistantFields.Add("Title");
                        ListOfNewDataAuthorAssistantFields.Add("Law Society Number Label");
                        ListOfNewDataAuthorAssistantFields.Add("Lawyer ID");
                        ListOfNewDataAuthorAssistantFields.Add("Author Employee ID");
                        ListOfNewDataAuthorAssistantFields.Add("User1");
                        ListOfNewDataAuthorAssistantFields.Add("User2");
                        ListOfNewDataAuthorAssistantFields.Add("User3");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Title");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Name");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Credentials");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Certifications");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Phone");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Email");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Employee ID");
                        ListOfNewDataAuthorAssistantFields.Add("Author's Initials");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant's Initials");
                        ListOfAuthorAssistantDataFields.ItemsSource = null;
                        ListOfAuthorAssistantDataFields.ItemsSource = ListOfNewDataAuthorAssistantFields;

                        // Memo, Letter and AOS share these five recipient fields, including
                        // courtesy and blind copy.
                        ListOfNewDataRecipientFields.Add("Recipient(s)");
                        ListOfNewDataRecipientFields.Add("Recipient(s) (names only)");
                        ListOfNewDataRecipientFields.Add("To (Full Name)");
                        ListOfNewDataRecipientFields.Add("Courtesy Copy");
                        ListOfNewDataRecipientFields.Add("Blind Copy");
                        ListOfRecipientDataFields.ItemsSource = null;
                        ListOfRecipientDataFields.ItemsSource = ListOfNewDataRecipientFields;

                        // The memo formatting list adds "Diary Date" and leaves out "Attention".
                        // The order here is the display order in the list view.
                        ListOfNewDataFormattingElementsFields.Add("Re Line");
                        ListOfNewDataFormattingElementsFields.Add("Date");
                        ListOfNewDataFormattingElementsFields.Add("Office Location");
                        ListOfNewDataFormattingElementsFields.Add("Handling");
                        ListOfNewDataFormattingElementsFields.Add("Our File Number Tag");
                        ListOfNewDataFormattingElementsFields.Add("Our File Number");
                        ListOfNewDataFormattingElementsFields.Add("Their File Number");
                        ListOfNewDataFormattingElementsFields.Add("Diary Date");
                        ListOfNewDataFormattingElementsFields.Add("Delivery");
                        ListOfNewDataFormattingElementsFields.Add("Enclosure");
                        ListOfNewDataFormattingElementsFields.Add("Separator");
                        ListOfNewDataFormattingElementsFields.Add("Salutation");
                        ListOfNewDataFormattingElementsFields.Add("Closing");
                        ListOfFormattingElementsDataFields.ItemsSource = null;
                        ListOfFormattingElementsDataFields.ItemsSource = ListOfNewDataFormattingElementsFields;
                        break;
                    // Letter uses the common firm list, and adds "Assistant Block" to the author
                    // list and "Include Per" to the formatting list.
                    case TemplateType.Letter:
                        ExpanderFirmDataFields.Visibility = Visibility.Visible;
                        ExpanderAuthorAssistantDataFields.Visibility = Visibility.Visible;
                        ExpanderRecipientDataFields.Visibility = Visibility.Visible;
                        ExpanderFormattingElementsDataFields.Visibility = Visibility.Visible;
                        ListOfNewDataFields.Add("Company Logo");
                        ListOfNewDataFields.Add("Company Name Rich Text");
                        ListOfNewDataFields.Add("Company Name");
                        ListOfNewDataFields.Add("Company Description");
                        ListOfNewDataFields.Add("Company Tagline");
                        ListOfNewDataFields.Add("Company Address");
                        ListOfNewDataFields.Add("Company Address (Graphic)");
                        ListOfNewDataFields.Add("Company Address 2");
                        ListOfNewDataFields.Add("Company City");
                        ListOfNewDataFields.Add("Company Province");
                        ListOfNewDataFields.Add("Company Postal Code");
                        ListOfNewDataFields.Add("Company Country");
                        ListOfNewDataFields.Add("Company Phone");
                        ListOfNewDataFields.Add("Company Fax");
                        ListOfNewDataFields.Add("Company Website");
                        ListOfFirmDataFields.ItemsSource = null;
                        ListOfFirmDataFields.ItemsSource = ListOfNewDataFields;

                        ListOfNewDataAuthorAssistantFields.Add("Full Name");
                        ListOfNewDataAuthorAssistantFields.Add("Credentials");
                        ListOfNewDataAuthorAssistantFields.Add("Certifications");
                        ListOfNewDataAuthorAssistantFields.Add("Direct Telephone");
                        ListOfNewDataAuthorAssistantFields.Add("Mobile Phone");
                        ListOfNewDataAuthorAssistantFields.Add("Direct Fax");
                        ListOfNewDataAuthorAssistantFields.Add("Email");
                        ListOfNewDataAuthorAssistantFields.Add("Title");
                        ListOfNewDataAuthorAssistantFields.Add("Law Society Number Label");
                        ListOfNewDataAuthorAssistantFields.Add("Lawyer ID");
                        ListOfNewDataAuthorAssistantFields.Add("Author Employee ID");
                        ListOfNewDataAuthorAssistantFields.Add("User1");
                        ListOfNewDataAuthorAssistantFields.Add("User2");
                        ListOfNewDataAuthorAssistantFields.Add("User3");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Title");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Name");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Credentials");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Certifications");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Phone");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Email");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Employee ID");
                        ListOfNewDataAuthorAssistantFields.Add("Author's Initials");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant's Initials");
                        // Only the Letter type offers this entry, making 24 author/assistant
                        // fields.
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Block");
                        ListOfAuthorAssistantDataFields.ItemsSource = null;
                        ListOfAuthorAssistantDataFields.ItemsSource = ListOfNewDataAuthorAssistantFields;

                        ListOfNewDataRecipientFields.Add("Recipient(s)");
                        ListOfNewDataRecipientFields.Add("Recipient(s) (names only)");
                        ListOfNewDataRecipientFields.Add("To (Full Name)");
                        ListOfNewDataRecipientFields.Add("Courtesy Copy");
                        ListOfNewDataRecipientFields.Add("Blind Copy");
                        ListOfRecipientDataFields.ItemsSource = null;
                        ListOfRecipientDataFields.ItemsSource = ListOfNewDataRecipientFields;

                        ListOfNewDataFormattingElementsFields.Add("Re Line");
                        ListOfNewDataFormattingElementsFields.Add("Office Location");
                        ListOfNewDataFormattingElementsFields.Add("Date");
                        ListOfNewDataFormattingElementsFields.Add("Our File Number Tag");
                        ListOfNewDataFormattingElementsFields.Add("Our File Number");
                        ListOfNewDataFormattingElementsFields.Add("Their File Number");
                        ListOfNewDataFormattingElementsFields.Add("Diary Date");
                        ListOfNewDataFormattingElementsFields.Add("Delivery");
                        ListOfNewDataFormattingElementsFields.Add("Handling");
                        ListOfNewDataFormattingElementsFields.Add("Attention");
                        ListOfNewDataFormattingElementsFields.Add("Salutation");
                        ListOfNewDataFormattingElementsFields.Add("Closing");
                        // "Include Per" appears only in the Letter formatting list, which has 15
                        // entries.
                        ListOfNewDataFormattingElementsFields.Add("Include Per");
                        ListOfNewDataFormattingElementsFields.Add("Enclosure");
                        ListOfNewDataFormattingElementsFields.Add("Separator");
                        ListOfFormattingElementsDataFields.ItemsSource = null;
                        ListOfFormattingElementsDataFields.ItemsSource = ListOfNewDataFormattingElementsFields;
                        break;
                    // Fax shares the firm and author lists with the others, but its recipient
                    // fields describe the fax destination.
                    case TemplateType.Fax:
                        ExpanderFirmDataFields.Visibility = Visibility.Visible;
                        ExpanderAuthorAssistantDataFields.Visibility = Visibility.Visible;
                        ExpanderRecipientDataFields.Visibility = Visibility.Visible;
                        ExpanderFormattingElementsDataFields.Visibility = Visibility.Visible;
                        ListOfNewDataFields.Add("Company Logo");
                        ListOfNewDataFields.Add("Company Name Rich Text");
                        ListOfNewDataFields.Add("Company Name");
                        ListOfNewDataFields.Add("Company Description");
                        ListOfNewDataFields.Add("Company Tagline");
                        ListOfNewDataFields.Add("Company Address");
                        ListOfNewDataFields.Add("Company Address (Graphic)");
                        ListOfNewDataFields.Add("Company Address 2");
                        ListOfNewDataFields.Add("Company City");
                        ListOfNewDataFields.Add("Company Province");
                        ListOfNewDataFields.Add("Company Postal Code");
                        ListOfNewDataFields.Add("Company Country");
                        ListOfNewDataFields.Add("Company Phone");
                        ListOfNewDataFields.Add("Company Fax");
                        ListOfNewDataFields.Add("Company Website");
                        ListOfFirmDataFields.ItemsSource = null;
                        ListOfFirmDataFields.ItemsSource = ListOfNewDataFields;

                        ListOfNewDataAuthorAssistantFields.Add("Full Name");
                        ListOfNewDataAuthorAssistantFields.Add("Credentials");
                        ListOfNewDataAuthorAssistantFields.Add("Certifications");
                        ListOfNewDataAuthorAssistantFields.Add("Direct Telephone");
                        ListOfNewDataAuthorAssistantFields.Add("Mobile Phone");
                        ListOfNewDataAuthorAssistantFields.Add("Direct Fax");
                        ListOfNewDataAuthorAssistantFields.Add("Email");
                        ListOfNewDataAuthorAssistantFields.Add("Title");
                        ListOfNewDataAuthorAssistantFields.Add("Law Society Number Label");
                        ListOfNewDataAuthorAssistantFields.Add("Lawyer ID");
                        ListOfNewDataAuthorAssistantFields.Add("Author Employee ID");
                        ListOfNewDataAuthorAssistantFields.Add("User1");
                        ListOfNewDataAuthorAssistantFields.Add("User2");
                        ListOfNewDataAuthorAssistantFields.Add("User3");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Title");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Name");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Credentials");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Certifications");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Phone");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Email");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Employee ID");
                        ListOfNewDataAuthorAssistantFields.Add("Author's Initials");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant's Initials");
                        ListOfAuthorAssistantDataFields.ItemsSource = null;
                        ListOfAuthorAssistantDataFields.ItemsSource = ListOfNewDataAuthorAssistantFields;

                        // The ten fax recipient fields start with "To" and cover company, fax and
                        // phone numbers, city, country, email and a custom recipient block.
                        ListOfNewDataRecipientFields.Add("To");
                        ListOfNewDataRecipientFields.Add("Recipient(s) (names only)");
                        ListOfNewDataRecipientFields.Add("To (Company)");
                        ListOfNewDataRecipientFields.Add("To (Fax Number)");
                        ListOfNewDataRecipientFields.Add("To (Phone Number)");
                        ListOfNewDataRecipientFields.Add("To (City)");
                        ListOfNewDataRecipientFields.Add("To (Country)");
                        ListOfNewDataRecipientFields.Add("To (Email)");
                        ListOfNewDataRecipientFields.Add("To (Full Name)");
                        ListOfNewDataRecipientFields.Add("Custom Recipient Block");
                        ListOfRecipientDataFields.ItemsSource = null;
                        ListOfRecipientDataFields.ItemsSource = ListOfNewDataRecipientFields;

                        ListOfNewDataFormattingElementsFields.Add("Re Line");
                        ListOfNewDataFormattingElementsFields.Add("Our File Number Tag");
                        ListOfNewDataFormattingElementsFields.Add("Our File Number");
                        ListOfNewDataFormattingElementsFields.Add("Office Location");
                        ListOfNewDataFormattingElementsFields.Add("Their File Number");
                        ListOfNewDataFormattingElementsFields.Add("Date");
                        // "No. of Pages" is offered only for Fax.
                        ListOfNewDataFormattingElementsFields.Add("No. of Pages");
                        ListOfNewDataFormattingElementsFields.Add("Separator");
                        ListOfNewDataFormattingElementsFields.Add("Delivery");
                        ListOfNewDataFormattingElementsFields.Add("Handling");
                        ListOfNewDataFormattingElementsFields.Add("Salutation");
                        ListOfNewDataFormattingElementsFields.Add("Closing");
                        ListOfNewDataFormattingElementsFields.Add("Enclosure");
                        ListOfFormattingElementsDataFields.ItemsSource = null;
                        ListOfFormattingElementsDataFields.ItemsSource = ListOfNewDataFormattingElementsFields;
                        break;
                    // The Other type uses the common firm and author lists with a reduced
                    // recipient list.
                    case TemplateType.Other:
                        ExpanderFirmDataFields.Visibility = Visibility.Visible;
                        ExpanderAuthorAssistantDataFields.Visibility = Visibility.Visible;
                        ExpanderRecipientDataFields.Visibility = Visibility.Visible;
                        ExpanderFormattingElementsDataFields.Visibility = Visibility.Visible;
                        ListOfNewDataFields.Add("Company Logo");
                        ListOfNewDataFields.Add("Company Name Rich Text");
                        ListOfNewDataFields.Add("Company Name");
                        ListOfNewDataFields.Add("Company Description");
                        ListOfNewDataFields.Add("Company Tagline");
                        ListOfNewDataFields.Add("Company Address");
                        ListOfNewDataFields.Add("Company Address (Graphic)");
                        ListOfNewDataFields.Add("Company Address 2");
                        ListOfNewDataFields.Add("Company City");
                        ListOfNewDataFields.Add("Company Province");
                        ListOfNewDataFields.Add("Company Postal Code");
                        ListOfNewDataFields.Add("Company Country");
                        ListOfNewDataFields.Add("Company Phone");
                        ListOfNewDataFields.Add("Company Fax");
                        ListOfNewDataFields.Add("Company Website");
                        ListOfFirmDataFields.ItemsSource = null;
                        ListOfFirmDataFields.ItemsSource = ListOfNewDataFields;

                        ListOfNewDataAuthorAssistantFields.Add("Full Name");
                        ListOfNewDataAuthorAssistantFields.Add("Credentials");
                        ListOfNewDataAuthorAssistantFields.Add("Certifications");
                        ListOfNewDataAuthorAssistantFields.Add("Direct Telephone");
                        ListOfNewDataAuthorAssistantFields.Add("Mobile Phone");
                        ListOfNewDataAuthorAssistantFields.Add("Direct Fax");
                        ListOfNewDataAuthorAssistantFields.Add("Email");
                        ListOfNewDataAuthorAssistantFields.Add("Title");
                        ListOfNewDataAuthorAssistantFields.Add("Law Society Number Label");
                        ListOfNewDataAuthorAssistantFields.Add("Lawyer ID");
                        ListOfNewDataAuthorAssistantFields.Add("Author Employee ID");
                        ListOfNewDataAuthorAssistantFields.Add("User1");
                        ListOfNewDataAuthorAssistantFields.Add("User2");
                        ListOfNewDataAuthorAssistantFields.Add("User3");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Title");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Name");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Credentials");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Certifications");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Phone");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Email");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Employee ID");
                        ListOfNewDataAuthorAssistantFields.Add("Author's Initials");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant's Initials");
                        ListOfAuthorAssistantDataFields.ItemsSource = null;
                        ListOfAuthorAssistantDataFields.ItemsSource = ListOfNewDataAuthorAssistantFields;

                        // Only two recipient fields are offered for Other.
                        ListOfNewDataRecipientFields.Add("Recipient(s)");
                        ListOfNewDataRecipientFields.Add("To (Full Name)");
                        ListOfRecipientDataFields.ItemsSource = null;
                        ListOfRecipientDataFields.ItemsSource = ListOfNewDataRecipientFields;

                        ListOfNewDataFormattingElementsFields.Add("Our File Number Tag");
                        ListOfNewDataFormattingElementsFields.Add("Our File Number");
                        ListOfNewDataFormattingElementsFields.Add("Their File Number");
                        ListOfNewDataFormattingElementsFields.Add("Office Location");
                        ListOfNewDataFormattingElementsFields.Add("Date");
                        ListOfNewDataFormattingElementsFields.Add("Handling");
                        ListOfNewDataFormattingElementsFields.Add("Attention");
                        ListOfNewDataFormattingElementsFields.Add("Delivery");
                        ListOfNewDataFormattingElementsFields.Add("Separator");
                        ListOfNewDataFormattingElementsFields.Add("Re Line");
                        ListOfNewDataFormattingElementsFields.Add("Salutation");
                        ListOfNewDataFormattingElementsFields.Add("Closing");
                        ListOfNewDataFormattingElementsFields.Add("Enclosure");
                        ListOfFormattingElementsDataFields.ItemsSource = null;
                        ListOfFormattingElementsDataFields.ItemsSource = ListOfNewDataFormattingElementsFields;
                        break;
                    // AOS is the only type that can show the ListAOSDataFields group. Custom and
                    // inserted fields are set visible again here, although the defaults already
                    // showed them.
                    case TemplateType.AOS:
                        ExpanderFirmDataFields.Visibility = Visibility.Visible;
                        ExpanderAuthorAssistantDataFields.Visibility = Visibility.Visible;
                        ExpanderRecipientDataFields.Visibility = Visibility.Visible;
                        ExpanderFormattingElementsDataFields.Visibility = Visibility.Visible;
                        ExpanderCustomDataField.Visibility = Visibility.Visible;
                        ExpanderInsertedDataField.Visibility = Visibility.Visible;
                        // Hidden rather than Collapsed, so the expander still takes up its layout
                        // space when the web API reports no such feature. The check runs on every
                        // switch to AOS.
                        ExpanderInFORMAOSFields.Visibility = AdminPanelWebApi.GetHasInform() ? Visibility.Visible : Visibility.Hidden;
                        ListOfNewDataFields.Add("Company Logo");
                        ListOfNewDataFields.Add("Company Name Rich Text");
                        ListOfNewDataFields.Add("Company Name");
                        ListOfNewDataFields.Add("Company Description");
                        ListOfNewDataFields.Add("Company Tagline");
                        ListOfNewDataFields.Add("Company Address");
                        ListOfNewDataFields.Add("Company Address (Graphic)");
                        ListOfNewDataFields.Add("Company Address 2");
                        ListOfNewDataFields.Add("Company City");
                        ListOfNewDataFields.Add("Company Province");
                        ListOfNewDataFields.Add("Company Postal Code");
                        ListOfNewDataFields.Add("Company Country");
                        ListOfNewDataFields.Add("Company Phone");
                        ListOfNewDataFields.Add("Company Fax");
                        ListOfNewDataFields.Add("Company Website");
                        ListOfFirmDataFields.ItemsSource = null;
                        ListOfFirmDataFields.ItemsSource = ListOfNewDataFields;

                        ListOfNewDataAuthorAssistantFields.Add("Full Name");
                        ListOfNewDataAuthorAssistantFields.Add("Credentials");
                        ListOfNewDataAuthorAssistantFields.Add("Certifications");
                        ListOfNewDataAuthorAssistantFields.Add("Direct Telephone");
                        ListOfNewDataAuthorAssistantFields.Add("Mobile Phone");
                        ListOfNewDataAuthorAssistantFields.Add("Direct Fax");
                        ListOfNewDataAuthorAssistantFields.Add("Email");
                        ListOfNewDataAuthorAssistantFields.Add("Title");
                        ListOfNewDataAuthorAssistantFields.Add("Law Society Number Label");
                        ListOfNewDataAuthorAssistantFields.Add("Lawyer ID");
                        ListOfNewDataAuthorAssistantFields.Add("Author Employee ID");
                        ListOfNewDataAuthorAssistantFields.Add("User1");
                        ListOfNewDataAuthorAssistantFields.Add("User2");
                        ListOfNewDataAuthorAssistantFields.Add("User3");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Title");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Name");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Credentials");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Certifications");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Phone");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Email");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant Employee ID");
                        ListOfNewDataAuthorAssistantFields.Add("Author's Initials");
                        ListOfNewDataAuthorAssistantFields.Add("Assistant's Initials");
                        ListOfAuthorAssistantDataFields.ItemsSource = null;
                        ListOfAuthorAssistantDataFields.ItemsSource = ListOfNewDataAuthorAssistantFields;

                        ListOfNewDataRecipientFields.Add("Recipient(s)");
                        ListOfNewDataRecipientFields.Add("Recipient(s) (names only)");
                        ListOfNewDataRecipientFields.Add("To (Full Name)");
                        ListOfNewDataRecipientFields.Add("Courtesy Copy");
                        ListOfNewDataRecipientFields.Add("Blind Copy");
                        ListOfRecipientDataFields.ItemsSource = null;
                        ListOfRecipientDataFields.ItemsSource = ListOfNewDataRecipientFields;

                        ListOfNewDataFormattingElementsFields.Add("Office Location");
                        ListOfNewDataFormattingElementsFields.Add("Date");
                        ListOfNewDataFormattingElementsFields.Add("Separator");
                        ListOfNewDataFormattingElementsFields.Add("Re Line");
                        ListOfNewDataFormattingElementsFields.Add("Our File Number Tag");
                        ListOfNewDataFormattingElementsFields.Add("Our File Number");
                        ListOfNewDataFormattingElementsFields.Add("Their File Number");
                        ListOfNewDataFormattingElementsFields.Add("Delivery");
                        ListOfNewDataFormattingElementsFields.Add("Handling");
                        ListOfNewDataFormattingElementsFields.Add("Salutation");
                        ListOfNewDataFormattingElementsFields.Add("Closing");
                        ListOfNewDataFormattingElementsFields.Add("Enclosure");
                        ListOfFormattingElementsDataFields.ItemsSource = null;
                        ListOfFormattingElementsDataFields.ItemsSource = ListOfNewDataFormattingElementsFields;

                        // Sixteen affidavit-of-service field names. The buttons in this list go to
                        // AOSContAdd_Click, which tags the controls LX-INFORM-AOS.
                        ListOFAOSFields.Add("Documents Served");
                        ListOFAOSFields.Add("Party");
                        ListOFAOSFields.Add("Name");
                        ListOFAOSFields.Add("Party's Mailing Address");
                        ListOFAOSFields.Add("Party's Email Address");
                        ListOFAOSFields.Add("Lawyer(s)");
                        ListOFAOSFields.Add("Lawyer's Name");
                        ListOFAOSFields.Add("Lawyer's Mailing Address");
                        ListOFAOSFields.Add("Lawyer's Email Address");
                        ListOFAOSFields.Add("Served By");
                        ListOFAOSFields.Add("City");
                        ListOFAOSFields.Add("Region");
                        ListOFAOSFields.Add("Method of Service");
                        ListOFAOSFields.Add("Date of Service");
                        ListOFAOSFields.Add("Time of Service");
                        ListOFAOSFields.Add("Date sworn");
                        ListAOSDataFields.ItemsSource = null;
                        ListAOSDataFields.ItemsSource = ListOFAOSFields;

                        break;
                }
            }
            else if (selectedTemplate == null)
            {
                // With the prompt selected, everything the defaults made visible is collapsed, so
                // nothing can be inserted until a type is chosen. Unlike Blank, the hint text
                // keeps its default wording.
                ExpanderCustomDataField.Visibility = Visibility.Collapsed;
                ExpanderInsertedDataField.Visibility = Visibility.Collapsed;
                ExpanderFixedClauses.Visibility = Visibility.Collapsed;
                ExpanderMatterMaster.Visibility = Visibility.Collapsed;
                ExpanderInFORMAOSFields.Visibility = Visibility.Collapsed;
                ExpanderDropdownField.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Decides whether the matter-master expander is shown from the global data source type.
        /// </summary>
        private Visibility GetMatterMasterVisibility()
        {
            // Only the two data source types named here show the button. Any other type gets
            // Hidden, which keeps the layout space, unlike the Collapsed used elsewhere in the
            // panel.
            if (DataSourceManager.DataSourceType != DataSourceType.DbOnit && DataSourceManager.DataSourceType != DataSourceType.Filemaker)
            {
                return Visibility.Hidden;
            }

            return Visibility.Visible;
        }

        /// <summary>
        /// Inserts a standard template field at the cursor. The button sits inside a list item, so
        /// its DataContext is the field-name string from one of the lists bound in the selection
        /// handler.
        /// </summary>
        private void MainContAdd_Click(object sender, RoutedEventArgs e)
        {
            // The cast further down assumes the data context is a string. A null context, for
            // example from a button outside a list item, makes the handler do nothing.
            var value = (sender as Button).DataContext;

            if (value != null)
            {
                // Kept for consistency with the other handlers; this method never touches the
                // inserted list afterwards.
                ListOfInsertedDataField ??= new ListView();

                // Uses the live Word selection. Adding a content control to a non-collapsed range
                // wraps the selected text; a collapsed cursor creates an empty control showing the
                // placeholder.
                Microsoft.Office.Interop.Word.Range rng = Globals.ThisAddIn.Application.Selection.Range;
                try
                {
                    // Title and placeholder both carry the field name. The title is the key the
                    // remove handler matches; the placeholder is what the user sees until the
                    // field is filled.
                    ContentControl contentControl = rng.ContentControls.Add(
                        Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlRichText);
                    contentControl.Title = (string)value;
                    contentControl.SetPlaceholderText(null, null, (string)value);
                    // Controls tagged LX-TEMPLATE are not added to vsAll, so they never appear
                    // under inserted fields.
                    contentControl.Tag = CONTENT_CONTROL_TAG;
                }
                catch (NotImplementedException)
                {
                    // Word raises NotImplementedException for this operation on documents in
                    // compatibility mode. The handler passes an unstarted Task that would re-run
                    // itself with the same sender and arguments, so the helper can retry once the
                    // document is converted.
                    DocumentUtil.ShowCompatibilityModeError(new Task(() => MainContAdd_Click(sender, e)));
                }
            }
        }

        /// <summary>
        /// Removes from the document every LX-TEMPLATE control whose title equals the clicked field
        /// name, then drops that name from vsAll.
        /// </summary>
        private void MainContRem_Click(object sender, RoutedEventArgs e)
        {
            var value = (sender as Button).DataContext;
            if (value != null)
            {
                ListOfInsertedDataField ??= new ListView();

                var doc = ThisAddIn.Instance.Application.ActiveDocument;
                var docVars = doc.CustomDocumentProperties;

                // Every matching control is removed, not just the first, since the same field can
                // be inserted several times.
                foreach (ContentControl contentControl in DocumentUtil.GetAllContentControls())
                {
                    if (contentControl.Tag == CONTENT_CONTROL_TAG && contentControl.Title == (string)value)
                    {
                        // The range contents are deleted first and the control itself second.
                        // Deleting only the control would leave its text behind in the document.
                        contentControl.Range.Delete(System.Type.Missing, System.Type.Missing);
                        contentControl.Delete();
                    }
                }

                // List.Remove takes out the first equal entry and is a no-op when the name is
                // absent, which is the usual case for LX-TEMPLATE names.
                vsAll.Remove((string)value);
                // Re-binding refreshes the ListView after vsAll has changed in place.
                ListOfInsertedDataField.ItemsSource = null;
                ListOfInsertedDataField.ItemsSource = vsAll;
            }
        }

        /// <summary>
        /// Inserts a custom data field chosen from the inserted-field list. It tags the control
        /// "WordDA" and records its title in vsAll, so the field stays listed.
        /// </summary>
        private void MainContCustomAdd_Click(object sender, RoutedEventArgs e)
        {
            var value = (sender as Button).DataContext;

            if (value != null)
            {
                ListOfInsertedDataField ??= new ListView();

                Microsoft.Office.Interop.Word.Range rng = Globals.ThisAddIn.Application.Selection.Range;
                try
                {
                    var contentControl = rng.ContentControls.Add(
                        Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlRichText);
                    contentControl.Title = (string)value;
                    contentControl.SetPlaceholderText(null, null, (string)value);
                    // "WordDA" is one of the two tags the constructor and MainContCustomRem_Click
                    // treat as custom data fields.
                    contentControl.Tag = "WordDA";

                    // The document may end up with several controls that share a title, but each
                    // title is listed only once. Example: inserting "Client Name" twice adds two
                    // controls and one list entry.
                    if (!vsAll.Exists(ea => ea.Equals(contentControl.Title)))
                    {
                        vsAll.Add(contentControl.Title);
                        ListOfInsertedDataField.ItemsSource = null;
                        ListOfInsertedDataField.ItemsSource = vsAll;
                    }
                }
                catch (NotImplementedException)
                {
                    DocumentUtil.ShowCompatibilityModeError(new Task(() => MainContCustomAdd_Click(sender, e)));
                }
            }
        }

        /// <summary>
        /// Removes every custom data field control, tagged "WordDA" or "WordDA-HWE", whose title
        /// matches, and drops the title from the inserted list.
        /// </summary>
        private void MainContCustomRem_Click(object sender, RoutedEventArgs e)
        {
            var value = (sender as Button).DataContext;
            if (value != null)
            {
                ListOfInsertedDataField ??= new ListView();

                var doc = ThisAddIn.Instance.Application.ActiveDocument;
                var docVars = doc.CustomDocumentProperties;

                foreach (ContentControl contentControl in DocumentUtil.GetAllContentControls())
                {
                    // Both tags are removed, even though the add handlers here only create
                    // "WordDA". "WordDA-HWE" controls are the other kind the constructor picks up
                    // from the document.
                    if (contentControl.Tag == "WordDA" || contentControl.Tag == "WordDA-HWE")
                    {
                        if (contentControl.Title == (string)value)
                        {
                            contentControl.Range.Delete(System.Type.Missing, System.Type.Missing);
                            contentControl.Delete();
                        }
                    }
                }

                // The list entry is removed even if no control in the document matched, keeping
                // the list consistent with the click.
                vsAll.Remove((string)value);
                ListOfInsertedDataField.ItemsSource = null;
                ListOfInsertedDataField.ItemsSource = vsAll;
            }
        }

        /// <summary>
        /// Inserts a custom data field whose name is typed into CustomDataFieldTextBox rather than
        /// picked from a list. It follows the same tag and list rules as MainContCustomAdd_Click.
        /// </summary>
        private void CustomDataFieldAddBtn_Click(object sender, RoutedEventArgs e)
        {
            // The typed text is used exactly as entered, without trimming, for title, placeholder
            // and list entry.
            var value = CustomDataFieldTextBox.Text;
            if (value != null)
            {
                ListOfInsertedDataField ??= new ListView();

                // Reading the selection range is inside the try here, so an exception raised while
                // fetching it is also handled by the catch below.
                try
                {
                    Microsoft.Office.Interop.Word.Range rng = Globals.ThisAddIn.Application.Selection.Range;
                    var contentControl = rng.ContentControls.Add(
                        Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlRichText);
                    contentControl.Title = (string)value;
                    contentControl.SetPlaceholderText(null, null, (string)value);
                    contentControl.Tag = "WordDA";

                    // A name that is already listed, for example one typed a second time, is
                    // inserted into the document again but not listed twice.
                    if (!vsAll.Exists(ea => ea.Equals(contentControl.Title)))
                    {
                        vsAll.Add(contentControl.Title);
                        ListOfInsertedDataField.ItemsSource = null;
                        ListOfInsertedDataField.ItemsSource = vsAll;
                    }
                }
                catch (NotImplementedException)
                {
                    // On a compatibility-mode document, the handler queues itself for retry; the
                    // text box value is read again when the retry runs.
                    DocumentUtil.ShowCompatibilityModeError(new Task(() => CustomDataFieldAddBtn_Click(sender, e)));
                }
            }
        }

        /// <summary>
        /// Validates the type and name, resolves a possible name clash with an existing template,
        /// then saves a copy and uploads it. Each validation failure shows a red message and stops
        /// before any file is written.
        /// </summary>
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // SelectedValue is the nullable key of the chosen pair, so the "Choose Template Type"
            // entry yields null.
            TemplateType? templateType = (TemplateType?)selectedTemplateDesigner.SelectedValue;
            if (!templateType.HasValue)
            {
                FileNameMessageOnSave.Text = LanguageManager.GetTranslation(585, "Please select a template type.");
                FileNameMessageOnSave.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                FileNameMessageOnSave.Visibility = Visibility.Visible;
                return;
            }

            // Empty or whitespace-only names are rejected before any existence check or file work.
            if (string.IsNullOrWhiteSpace(FileNameForDocX.Text))
            {
                FileNameMessageOnSave.Text = LanguageManager.GetTranslation(586, "Please fill in a template name.");
                FileNameMessageOnSave.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                FileNameMessageOnSave.Visibility = Visibility.Visible;
                return;
            }

            // Becomes true only when the user confirms overwriting an existing, fully loaded
            // template.
            var overwriteTemplate = false;
            // Illegal filename characters are escaped first, then the .docx extension is added.
            // This name is used for the saved copy, and the upload later reads it from that path.
            var fileNameWithDocxExtension =
                BaseUtils.AddDocxToFilename(BaseUtils.EscapeIllegalFilenameCharacters(FileNameForDocX.Text));

            // The existence check gets the escaped name with its final extension stripped, along
            // with the template type, so it compares the name the upload would use.
            var templateExistence =
                BaseUtils.CheckIfTemplateAlreadyExists(Path.GetFileNameWithoutExtension(fileNameWithDocxExtension), templateType);
            // A fully loaded template with the same name can be replaced, but only after an
            // explicit Yes in the confirmation dialog.
            if (templateExistence == TemplateExistence.ExistsFullyLoaded)
            {
                var warningWindow = new VelvirenConfirmationWindow(LanguageManager.GetTranslation(587, "A template with this name already exists. Are you sure you want to overwrite it?"),
                LanguageManager.GetTranslation(1037, "Save template"), MessageBoxButton.YesNo);
                warningWindow.ShowDialog();
                // Any answer other than Yes leaves overwriteTemplate false, and the method then
                // ends without saving or changing the message.
                if (warningWindow.Result == MessageBoxResult.Yes)
                {
                    overwriteTemplate = true;
                }
            }
            else if (templateExistence == TemplateExistence.ExistsPartiallyLoaded ||
                     templateExistence == TemplateExistence.ExistsNotLoaded)
            {
                // Partially loaded or not-loaded templates cannot be overwritten from here. The
                // user is only told to choose another name, and the condition below then skips
                // saving.
                var warningWindow = new VelvirenConfirmationWindow(LanguageManager.GetTranslation(1038, "A template with this name already exists. Please give it a new name before saving."),
                LanguageManager.GetTranslation(1037, "Save template"), MessageBoxButton.OK);
                warningWindow.ShowDialog();
            }

            // && binds tighter than ||, so this reads as DoesNotExist, or ExistsFullyLoaded
            // together with a confirmed overwrite. Every other combination leaves the method
            // without writing a file.
            if (templateExistence == TemplateExistence.DoesNotExist ||
                templateExistence == TemplateExistence.ExistsFullyLoaded && overwriteTemplate)
            {
                // The type was checked above, so SaveDocument can safely read templateType.Value.
                // The path it returns is the one that gets uploaded.
                var fullDocumentPath = SaveDocument(fileNameWithDocxExtension, templateType);
                UploadDocument(fullDocumentPath, templateType, overwriteTemplate);

                // Nothing follows this block, so the return only marks the end of the save path.
                return;
            }
        }

        /// <summary>
        /// Stamps the template type into the active document, then writes a copy into a freshly
        /// created temp directory and returns the copy's path.
        /// </summary>
        private string SaveDocument(string fileNameWithExtension, TemplateType? templateType)
        {
            // The type is stored as its integer value, so the copy saved next carries it as a
            // document property. Example: an enum value of 2 is stored as "2".
            DocumentPropertyUtil.SaveShortProperty("LX-TEMPLATE-TYPE", ((int)templateType.Value).ToString(), true);

            // A random subfolder of the temp path lets the copy keep the user's chosen file name
            // without colliding with earlier saves that used the same name.
            var dirPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dirPath);

            // The copy is written to the path built here, and the method returns the path that
            // SaveCopyAs reports.
            return DocumentUtil.SaveCopyAs(Path.Combine(dirPath, fileNameWithExtension));
        }

        /// <summary>
        /// Uploads the saved copy with the selected language key (0 means all languages) and the
        /// overwrite flag, then shows the boolean result to the user.
        /// </summary>
        private void UploadDocument(string fullDocumentPath, TemplateType? templateType, bool overwriteTemplate = false)
            => ShowTemplateUploadMessage(Utils.UploadTemplate(fullDocumentPath, templateType, overwriteTemplate, LanguageCb.SelectedValue));

        /// <summary>
        /// Shows the upload outcome in the same text block the validation messages use, green on
        /// success and red on failure.
        /// </summary>
        private void ShowTemplateUploadMessage(bool uploadWasSuccessful)
        {
            FileNameMessageOnSave.Visibility = Visibility.Visible;
            if (uploadWasSuccessful)
            {
                FileNameMessageOnSave.Text = LanguageManager.GetTranslation(201, "Template uploaded successfully.");
                FileNameMessageOnSave.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Green);
            }
            else
            {
                FileNameMessageOnSave.Text = LanguageManager.GetTranslation(202, "Template upload was unsuccessfull.");
                FileNameMessageOnSave.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }


        /// <summary>
        /// Forwards the wheel movement from an expander to the outer scroll viewer, so scrolling
        /// over an expander moves the whole panel.
        /// </summary>
        private void Expander_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // The delta is halved by integer division and subtracted from the offset. Example: one
            // notch down reports -120, so the offset grows by 60; one notch up reports 120 and the
            // offset shrinks by 60.
            this.MainScrollViewer.ScrollToVerticalOffset(
                this.MainScrollViewer.VerticalOffset - e.Delta / 2);
        }

        /// <summary>
        /// Opens the library window in fixed-clause mode.
        /// </summary>
        private void BtnFixedClauses_Click(object sender, RoutedEventArgs e)
        {
            var window = new VelvirenWordDaLibraryWindow(fixedClauses: true, fixedClausesGroups: false);
            // The window is shown modally only when its Open flag is true; otherwise it is
            // constructed and then left unused.
            if (window.Open)
            {
                window.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the matter-master designer in a new custom task pane next to the document.
        /// </summary>
        private void BtnMatterMaster_Click(object sender, RoutedEventArgs e)
        {
            var matterMasterUC = new MatterMasterTemplateDesigner();
            var taskPane = CustomTaskPaneUtil.CreateCustomTaskPane("Velviren", matterMasterUC);
            // The pane is given a fixed width of 375 before it is shown.
            taskPane.Width = 375;
            taskPane.Visible = true;
        }

        /// <summary>
        /// Same window as BtnFixedClauses_Click, but in fixed-clause-groups mode.
        /// </summary>
        private void BtnFixedClauseGroups_Click(object sender, RoutedEventArgs e)
        {
            var window = new VelvirenWordDaLibraryWindow(fixedClauses: false, fixedClausesGroups: true);
            if (window.Open)
            {
                window.ShowDialog();
            }
        }

        /// <summary>
        /// Inserts an affidavit-of-service field from ListAOSDataFields at the cursor. It works
        /// like MainContAdd_Click but with its own tag, and does not touch vsAll.
        /// </summary>
        private void AOSContAdd_Click(object sender, RoutedEventArgs e)
        {
            var value = (sender as Button).DataContext;

            if (value != null)
            {
                ListOfInsertedDataField ??= new ListView();

                Microsoft.Office.Interop.Word.Range rng = Globals.ThisAddIn.Application.Selection.Range;
                try
                {
                    ContentControl contentControl = rng.ContentControls.Add(
                        Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlRichText);
                    contentControl.Title = (string)value;
                    contentControl.SetPlaceholderText(null, null, (string)value);
                    // AOSContRem_Click finds these controls by this tag together with the title.
                    contentControl.Tag = "LX-INFORM-AOS";
                }
                catch (NotImplementedException)
                {
                    DocumentUtil.ShowCompatibilityModeError(new Task(() => AOSContAdd_Click(sender, e)));
                }
            }
        }

        /// <summary>
        /// Removes every LX-INFORM-AOS control whose title matches the clicked field name, contents
        /// first and then the control.
        /// </summary>
        private void AOSContRem_Click(object sender, RoutedEventArgs e)
        {
            var value = (sender as Button).DataContext;
            if (value != null)
            {
                ListOfInsertedDataField ??= new ListView();

                var doc = ThisAddIn.Instance.Application.ActiveDocument;
                var docVars = doc.CustomDocumentProperties;

                foreach (ContentControl contentControl in DocumentUtil.GetAllContentControls())
                {
                    // Tag and title must both match, so a custom field with the same title but a
                    // WordDA tag is left in place.
                    if (contentControl.Tag == "LX-INFORM-AOS" && contentControl.Title == (string)value)
                    {
                        contentControl.Range.Delete(System.Type.Missing, System.Type.Missing);
                        contentControl.Delete();
                    }
                }

                // The name is also removed from vsAll when present there; in any case the inserted
                // list is re-bound.
                vsAll.Remove((string)value);
                ListOfInsertedDataField.ItemsSource = null;
                ListOfInsertedDataField.ItemsSource = vsAll;
            }
        }

        /// <summary>
        /// Adds a numbered bookmark at the selection and shows a confirmation label for three
        /// seconds.
        /// </summary>
        private void AOSERB_Click(object sender, RoutedEventArgs e)
        {
            var baseBookmarkName = "AOS_ERB_";

            var doc = ThisAddIn.Instance.Application.ActiveDocument;

            // Finds the lowest free index. Example: with AOS_ERB_0 and AOS_ERB_1 present the new
            // name is AOS_ERB_2; with only AOS_ERB_1 present it is AOS_ERB_0.
            var exists = true;
            var i = 0;
            while (exists)
            {
                exists = doc.Bookmarks.Exists(baseBookmarkName + i);
                if (exists)
                {
                    i++;
                }
            }
            // The bookmark covers the current selection range. A collapsed cursor gives an empty,
            // position-only bookmark.
            doc.Bookmarks.Add(baseBookmarkName + i, doc.Application.Selection.Range);

            // The label becomes visible at once; the timer below hides it again.
            BookmarkInserted.Visibility = Visibility.Visible;
            // A new timer is created on every click, and the field keeps only the latest one.
            this.messageTimer = new System.Timers.Timer();
            this.messageTimer.Elapsed += new System.Timers.ElapsedEventHandler(MessageTimer_Elapsed);
            // 3000 ms gives the three-second display. Setting Enabled already starts the timer, so
            // Start repeats that.
            this.messageTimer.Interval = 3000;
            this.messageTimer.Enabled = true;
            // Captured here, on the UI thread, because the Elapsed callback runs on a thread-pool
            // thread that cannot touch WPF elements directly.
            this.dispatcher = Dispatcher.CurrentDispatcher;
            this.messageTimer.Start();
        }

        /// <summary>
        /// Hides the bookmark confirmation label and retires the timer so it fires only once.
        /// </summary>
        private void MessageTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Invoke runs the change on the captured UI dispatcher and waits for it to finish
            // before the timer is stopped.
            this.dispatcher.Invoke(new Action(() =>
            {
                BookmarkInserted.Visibility = Visibility.Hidden;
            }), DispatcherPriority.Normal);

            // Stopping and clearing the field makes the timer one-shot; the next click creates a
            // fresh one.
            this.messageTimer.Stop();
            this.messageTimer = null;
        }

        /// <summary>
        /// Adds an author repeat-block bookmark at the selection. The separator option is encoded
        /// into the bookmark name, and a confirmation label is shown for three seconds.
        /// </summary>
        private void BtnAuthorRepeatBlock_Click(object sender, RoutedEventArgs e)
        {
            // Returns an empty string when the separator box is unchecked; otherwise returns an
            // encoded separator segment. Example: unchecked gives the base name "LXARB_", and a
            // separator of "-" gives "LXARB_LXARBS45_".
            var isARBUseSeparator = GetARBSeparator();
            var baseBookmarkName = "LXARB_" + isARBUseSeparator;

            var doc = ThisAddIn.Instance.Application.ActiveDocument;

            // Same lowest-free-index search as AOSERB_Click, run against the base name that
            // includes the separator. Example: with "LXARB_0" taken the new bookmark is "LXARB_1".
            var exists = true;
            var i = 0;
            while (exists)
            {
                exists = doc.Bookmarks.Exists(baseBookmarkName + i);
                if (exists)
                {
                    i++;
                }
            }
            // The final name is the base plus index, for example "LXARB_LXARBS45_0" for the first
            // block that uses "-" as separator.
            doc.Bookmarks.Add(baseBookmarkName + i, doc.Application.Selection.Range);

            // Shows the author confirmation label, which AuthorMessageTimer_Elapsed hides after
            // 3000 ms.
            AuthorBookmarkInserted.Visibility = Visibility.Visible;
            this.authorMessageTimer = new System.Timers.Timer();
            this.authorMessageTimer.Elapsed += new System.Timers.ElapsedEventHandler(AuthorMessageTimer_Elapsed);
            this.authorMessageTimer.Interval = 3000;
            this.authorMessageTimer.Enabled = true;
            // The same dispatcher field is shared with AOSERB_Click; both capture the UI thread's
            // dispatcher before starting their timer.
            this.dispatcher = Dispatcher.CurrentDispatcher;
            this.authorMessageTimer.Start();
        }

        /// <summary>
        /// Turns the separator option into a bookmark-name segment made only of letters, digits and
        /// underscores, which Word bookmark names accept.
        /// </summary>
        private string GetARBSeparator()
        {
            // A null (indeterminate) check state counts as unchecked, like false.
            if (ARBUseSeparator.IsChecked != true)
            {
                return string.Empty;
            }
            else
            {
                // Each character becomes its integer code, joined with "a" and wrapped in "LXARBS"
                // and "_". Example: ", " (codes 44 and 32) gives "LXARBS44a32_". An empty text box
                // gives "LXARBS_".
                var arbS = "LXARBS" + string.Join<int>("a", ARBSeparator.Text.Select(x => (int)x)) + "_";

                return arbS;
            }
        }
        /// <summary>
        /// Counterpart of MessageTimer_Elapsed for the author-block label: it hides the label on
        /// the UI thread, then stops and clears its timer.
        /// </summary>
        private void AuthorMessageTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Invoke is needed because this runs on a thread-pool thread; it blocks until the
            // label is hidden.
            this.dispatcher.Invoke(new Action(() =>
            {
                AuthorBookmarkInserted.Visibility = Visibility.Hidden;
            }), DispatcherPriority.Normal);

            // Clearing the field leaves the next click to create a fresh timer.
            this.authorMessageTimer.Stop();
            this.authorMessageTimer = null;
        }

        /// <summary>
        /// Inserts the parent part of the dropdown chosen in DropdownFieldCB. With nothing
        /// selected, the as-cast yields null and nothing happens.
        /// </summary>
        private void DropdownParentAdd_Click(object sender, RoutedEventArgs e)
        {
            var selectedItem = DropdownFieldCB.SelectedItem as DropdownField;
            if (selectedItem != null)
            {
                var rng = Globals.ThisAddIn.Application.Selection.Range;
                // newRange refers to the same Range object as rng, so collapsing it also collapses
                // rng. The control is therefore added empty at the end of the selection instead of
                // wrapping the selected text.
                var newRange = rng;
                object collapseEnd = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd;
                newRange.Collapse(ref collapseEnd);
                try
                {
                    // Added to rng, which the collapse above has already reduced to the insertion
                    // point.
                    ContentControl contentControl = rng.ContentControls.Add(
                        Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlRichText);
                    // The title holds the dropdown's key: its AlternativeId, or its numeric Id as
                    // text when no AlternativeId exists.
                    contentControl.Title = selectedItem.Id;
                    contentControl.SetPlaceholderText(null, null, selectedItem.ParentLabel);
                    // The parent tag separates this control from child controls that carry the
                    // same dropdown key as title.
                    contentControl.Tag = "LX-PARENT-DROPDOWN";
                }
                catch (NotImplementedException)
                {
                    DocumentUtil.ShowCompatibilityModeError(new Task(() => DropdownParentAdd_Click(sender, e)));
                }
            }
        }

        /// <summary>
        /// Inserts the child part of the selected dropdown at the end of the selection, using the
        /// same collapse step and the same title key as the parent handler.
        /// </summary>
        private void DropdownChildAdd_Click(object sender, RoutedEventArgs e)
        {
            var selectedItem = DropdownFieldCB.SelectedItem as DropdownField;
            if (selectedItem != null)
            {
                var rng = Globals.ThisAddIn.Application.Selection.Range;
                var newRange = rng;
                object collapseEnd = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd;
                newRange.Collapse(ref collapseEnd);
                try
                {
                    ContentControl contentControl = rng.ContentControls.Add(
                        Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlRichText);
                    contentControl.Title = selectedItem.Id;
                    // Uses the child label when it is set. A blank ChildLabel falls back to
                    // ParentLabel, so the placeholder never shows empty text from a missing child
                    // label.
                    contentControl.SetPlaceholderText(null, null, string.IsNullOrWhiteSpace(selectedItem.ChildLabel) ? selectedItem.ParentLabel : selectedItem.ChildLabel);
                    // Child controls share the parent's title and differ only by this tag.
                    contentControl.Tag = "LX-CHILD-DROPDOWN";
                }
                catch (NotImplementedException)
                {
                    DocumentUtil.ShowCompatibilityModeError(new Task(() => DropdownChildAdd_Click(sender, e)));
                }
            }
        }
    }
}
