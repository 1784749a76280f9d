/*
 * Lets the user list, pick, create and edit authors stored behind a web API, and make one of them
 * the current author. The constructor fills AuthorsList from GetAuthors, shows the current author
 * through refreshSelected, and reads the job title, prefix and suffix lists from settings before
 * binding DataContext to the window itself. Each REST call builds a RestClient on
 * Common.ConfigSettings.WebApiUrl, puts the key from AdminPanelWebApi.GetAuthKey in the query
 * string, and acts only when the JSON reply's StatusCode is 200. AllComboBoxItemByName ties each
 * entry's display text to its JSON record, and Edit_Click, Select_Click and OK_Click reach authors
 * through that text. textHasChanged, set by the TextChanged and SelectionChanged handlers, decides
 * when a discard prompt appears and whether OK saves before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SoldeTo.Windows;
using SoldeTo.Util;

namespace SoldeTo.VSTOAuthor
{
    /// <summary>
    /// Interaction logic for AuthorInfo.xaml
    /// </summary>
    public partial class AuthorInfo : VelvirenWindow
    {
        /// <summary>
        /// List of job titles.
        /// </summary>
        public List<string> JobTitles { get; private set; }

        /// <summary>
        /// List of salutation prefixes.
        /// </summary>
        public List<string> SalutationPrefixes { get; private set; }

        /// <summary>
        /// List of salutation suffixes.
        /// </summary>
        public List<string> SalutationSuffixes { get; private set; }

        /// <summary>
        /// Indicates whether to use `ComboJobTitles` combobox instead of `JobTitle` textbox.
        /// </summary>
        public bool UseJobTitleComboBox
        {
            get => useJobTitleComboBox;
            // Setting either flag also sets the other to the opposite value, so after any setter
            // runs exactly one job title control is in use.
            set
            {
                useJobTitleComboBox = value;
                useJobTitleTextBox = !value;
            }
        }

        /// <summary>
        /// Indicates whether to use `JobTitle` textbox instead of `ComboJobTitles` combobox.
        /// </summary>
        public bool UseJobTitleTextBox
        {
            get => useJobTitleTextBox;
            // Mirrors the UseJobTitleComboBox setter, keeping the two flags opposite.
            set
            {
                useJobTitleTextBox = value;
                useJobTitleComboBox = !value;
            }
        }

        /// <summary>
        /// Both backing flags start false; UpdateJobTitles in the constructor then makes exactly
        /// one of them true.
        /// </summary>
        bool useJobTitleComboBox = false;
        bool useJobTitleTextBox = false;
        /// <summary>
        /// Index into JobTitles that New_Click preselects in ComboJobTitles; -1 means no
        /// preselection and is always used in text box mode.
        /// </summary>
        int defaultJobTitleIndex;
        #region
        /// <summary>
        /// Replaced with a fresh instance on every SetListOfAuthors call, so it only ever holds the
        /// entries currently in AuthorsList.
        /// </summary>
        ComboBoxItemByNameClass AllComboBoxItemByName = new ComboBoxItemByNameClass();
        /// <summary>
        /// Pairs an entry's display text with the ComboBoxItem shown in AuthorsList and the JSON
        /// record returned for it by GetAuthors.
        /// </summary>
        public class ComboBoxItemClass
        {
            public string name;
            public ComboBoxItem cbi;
            public JToken jToken;
        }
        /// <summary>
        /// Name lookup backed by a plain list rather than a dictionary, so keys are not unique.
        /// </summary>
        public class ComboBoxItemByNameClass
        {
            private List<ComboBoxItemClass> all_sections = new List<ComboBoxItemClass>();
            /// <summary>
            /// The getter scans in insertion order and returns the first entry whose name matches
            /// exactly, or null. The setter stamps the key into value.name and appends. If two
            /// authors share the text "Ann Lee, Clerk", both are stored and a lookup always returns
            /// the one added first.
            /// </summary>
            public ComboBoxItemClass this[string i]
            {
                get
                {
                    foreach (var section in all_sections)
                    {
                        if (i == section.name)
                        {
                            return section;
                        }
                    }
                    return null;

                }
                set
                {
                    value.name = i;
                    all_sections.Add(value);
                }

            }
        }
        #endregion

        /// <summary>
        /// Order matters: UpdateJobTitles must run before UpdateDefaultJobTitleIndex, which reads
        /// UseJobTitleTextBox and JobTitles. refreshSelected runs while selectedAuthor is still
        /// null, so it always asks the server for the current author here. DataContext is set last,
        /// once the lists it exposes exist.
        /// </summary>
        public AuthorInfo()
        {
            InitializeComponent();
            SetListOfAuthors();
            refreshSelected();
            // Starts the form with no pending edits after the list has been filled and the labels
            // set.
            textHasChanged = false;
            RightSide.Visibility = Visibility.Hidden;
            UpdateJobTitles();
            UpdateDefaultJobTitleIndex();
            UpdateSalutationPrefixes();
            UpdateSalutationSuffixes();
            DataContext = this;
            this.Loaded += OnWindowLoaded;
        }

        /// <summary>
        /// Clears the change flag again once the window has loaded, so the form opens with no
        /// unsaved state.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            textHasChanged = false;
        }

        /// <summary>
        /// Reads "Titles" from the "Glossary" section. A missing or empty value switches to free
        /// text entry and leaves JobTitles null. Otherwise the value is split on commas, passed
        /// through SettingsManager.UnescapeCommaCharacter, and each piece is trimmed, so spaces
        /// after the commas are dropped.
        /// </summary>
        private void UpdateJobTitles()
        {
            var inputSetting = SettingsManager.GetSetting("Titles", "Glossary");
            if (string.IsNullOrEmpty(inputSetting))
            {
                JobTitles = null;
                UseJobTitleTextBox = true;
            }
            else
            {
                JobTitles = SettingsManager.UnescapeCommaCharacter(inputSetting.Split(','))
                    .Select(it => it.Trim()).ToList();

                UseJobTitleComboBox = true;
            }
        }

        /// <summary>
        /// Text box mode has no list, so the index is always -1 there. Otherwise "TitlesDefaultIdx"
        /// (default -1) is kept only if it falls inside JobTitles. With three titles, 0 to 2 are
        /// kept, while 3 or -1 become -1.
        /// </summary>
        private void UpdateDefaultJobTitleIndex()
        {
            if (UseJobTitleTextBox)
            {
                defaultJobTitleIndex = -1;
                return;
            }
            int setting = SettingsManager.GetSettingAsInt("TitlesDefaultIdx", "Glossary", -1);
            if (setting < 0 || setting > JobTitles.Count - 1)
            {
                defaultJobTitleIndex = -1;
                return;
            }
            defaultJobTitleIndex = setting;
        }
        /// <summary>
        /// Only a null setting falls back to the built-in list; any other value, empty included, is
        /// split, unescaped and trimmed like the job titles.
        /// </summary>
        private void UpdateSalutationPrefixes()
        {
            var inputGeneralSetting = SettingsManager.GetGeneralSetting("SalFilter");
            if (inputGeneralSetting == null)
            {
                SalutationPrefixes = new List<string>() { "None", "Miss", "Mrs", "Mr", "Mx", "Dr", "Atty", "Prof",
                    "Hon" };
            }
            else
            {
                SalutationPrefixes = SettingsManager.UnescapeCommaCharacter(inputGeneralSetting.Split(','))
                    .Select(it => it.Trim()).ToList();
            }
        }
        /// <summary>
        /// Same rule as the prefixes, using the "SalPostFix" setting and its own built-in list.
        /// </summary>
        private void UpdateSalutationSuffixes()
        {
            var inputGeneralSetting = SettingsManager.GetGeneralSetting("SalPostFix");
            if (inputGeneralSetting == null)
            {
                SalutationSuffixes = new List<string>() { "None", "Jr", "Sr", "2nd", "II", "III", "IV", "Esq",
                    "CPA", "MD", "PhD" };
            }
            else
            {
                SalutationSuffixes = SettingsManager.UnescapeCommaCharacter(inputGeneralSetting.Split(','))
                    .Select(it => it.Trim()).ToList();
            }
        }

        /// <summary>
        /// Rebuilds AuthorsList and the name lookup from GetAuthors (type=0). Without an auth key,
        /// or without a 200 reply, the list stays empty. Any pending selection index into the list
        /// is dropped as well.
        /// </summary>
        private void SetListOfAuthors()
        {
            AuthorsList.Items.Clear();
            AuthorsList.SelectedItem = null;
            AllComboBoxItemByName = new ComboBoxItemByNameClass();
            var authKey = AdminPanelWebApi.GetAuthKey();
            if (!string.IsNullOrWhiteSpace(authKey))
            {
                var client = new RestClient(Common.ConfigSettings.WebApiUrl);
                var request = new RestRequest($"api/WebApi/GetAuthors?authKey={authKey}&type=0");
                var response = client.Execute(request);
                // An empty reply body gives a null object, which makes statusCode 0, so nothing is
                // added.
                var responseObject = string.IsNullOrEmpty(response.Content) ? null : JsonConvert.DeserializeObject<JObject>(response.Content);
                int statusCode = responseObject?["StatusCode"]?.ToObject<int>() ?? 0;
                if (statusCode == 200)
                {
                    var data = responseObject["Data"];
                    // Count is the number of child tokens in Data; zero leaves the list empty.
                    if (data.Count() > 0)
                    {
                        var value = data.Value<JArray>();
                        var list_model = value.ToList();
                        foreach (var list_model_el in list_model)
                        {
                            ComboBoxItemClass cbi0 = new ComboBoxItemClass
                            {
                                jToken = list_model_el,
                                cbi = new ComboBoxItem()
                            };

                            //Create comboBox item
                            string cmbi0 = list_model_el["FirstName"] + " " + list_model_el["LastName"] + ", " + list_model_el["JobTitle"];
                            // The text is built as "First Last, JobTitle". A missing field becomes
                            // an empty part, for example " Lee, " with no first name and no job
                            // title.
                            cbi0.cbi.Content = cmbi0;
                            AuthorsList.Items.Add(cbi0.cbi);

                            //Selected word in comboBox
                            if (list_model_el["IsFavorite"].ToString() == "true")
                            {
                                cbi0.cbi.IsSelected = true;
                            }

                            // Registered under the same text used as Content, which is how
                            // Edit_Click, Select_Click and refreshSelected find the record again
                            // from the selected item.
                            AllComboBoxItemByName[cmbi0] = cbi0;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// With nothing selected, nothing happens. Otherwise, after an optional discard prompt, the
        /// item's text is looked up to get its Id. GetAuthor is then called for the full record,
        /// and its fields are copied into the right-hand form, which switches to "Update" mode.
        /// </summary>
        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            ComboBoxItem cbi0 = AuthorsList.SelectedValue as ComboBoxItem;
            if (cbi0 == null)
            {
                return;
            }
            // Cancelling the prompt leaves both the form and its unsaved state untouched.
            if (textHasChanged == true)
            {
                VelvirenConfirmationWindow warn = new VelvirenConfirmationWindow("You made changes to the author and didn't save.\nIf you switch to a different author now your changes will be lost.", "Discard Changes?", System.Windows.MessageBoxButton.OKCancel);
                warn.ShowDialog();
                if (warn.Result == MessageBoxResult.Cancel)
                {
                    return;
                }
            }
            var cmbi0 = AllComboBoxItemByName[cbi0.Content.ToString()];
            var authKey = AdminPanelWebApi.GetAuthKey();
            // Requires the lookup to have found the item and its JSON to carry an Id; if not, the
            // form is left as it was.
            if (!string.IsNullOrWhiteSpace(authKey) && cmbi0 != null && cmbi0.jToken != null && cmbi0.jToken["Id"] != null)
            {
                var client = new RestClient(Common.ConfigSettings.WebApiUrl);
                var request = new RestRequest($"api/WebApi/GetAuthor?authKey={authKey}&authorId={cmbi0.jToken["Id"].ToString()}");
                var response = client.Execute(request);
                var responseObject = JsonConvert.DeserializeObject<JObject>(response.Content);
                int statusCode = responseObject["StatusCode"].ToObject<int>();
                if (statusCode == 200)
                {
                    var data = responseObject["Data"];
                    if (data.Count() > 0)
                    {
                        RightSide.Visibility = Visibility.Visible;
                        SaveBtn.Content = "Update";
                        LabelSave.Text = "Edit Author";

                        // EditId holds the author's Id, and SaveBtn_Click uses it to choose
                        // UpdateAuthor over CreateAuthor.
                        EditId.Text = (data["Id"]) != null ? data["Id"].ToString() : "";
                        Prefix.Text = (data["Prefix"]) != null ? data["Prefix"].ToString() : "";
                        Sufix.Text = (data["Suffix"]) != null ? data["Suffix"].ToString() : "";
                        FirstName.Text = (data["FirstName"]) != null ? data["FirstName"].ToString() : "";
                        MiddleName.Text = (data["MiddleName"]) != null ? data["MiddleName"].ToString() : "";
                        LastName.Text = (data["LastName"]) != null ? data["LastName"].ToString() : "";
                        Initials.Text = (data["Initials"]) != null ? data["Initials"].ToString() : "";

                        string jobTitle = (data["JobTitle"])?.ToString() ?? "";
                        if (UseJobTitleTextBox)
                        {
                            JobTitle.Text = jobTitle;
                        }
                        else
                        {
                            // IndexOf returns -1 when the stored title is not in JobTitles, which
                            // leaves the combo with no selection.
                            ComboJobTitles.SelectedIndex = JobTitles.IndexOf(jobTitle);
                        }

                        EmployeeID.Text = (data["EmployeeId"]) != null ? data["EmployeeId"].ToString() : "";
                        Lawyer.Text = (data["LawyerNumber"]) != null ? data["LawyerNumber"].ToString() : "";
                        Credentials.Text = (data["Credentials"]) != null ? data["Credentials"].ToString() : "";
                        Certification.Text = (data["Certification"]) != null ? data["Certification"].ToString() : "";
                        // Cleared first, so an author with no addresses does not keep showing the
                        // previous author's address.
                        AddressID.Text = "";
                        Address1.Text = "";
                        Address2.Text = "";
                        City.Text = "";
                        ProvState.Text = "";
                        Postal_ZipCode.Text = "";
                        Country.Text = "";
                        if (data["Addresses"] != null)
                        {
                            var addressValue = data["Addresses"].Value<JArray>();
                            var addressList = addressValue.ToList();
                            // Each address overwrites the fields, so with several addresses only
                            // the last one in the array is shown and later saved.
                            foreach (var add in addressList)
                            {
                                AddressID.Text = add["Id"] != null ? add["Id"].ToString() : "";
                                Address1.Text = add["Address1"] != null ? add["Address1"].ToString() : "";
                                Address2.Text = add["Address2"] != null ? add["Address2"].ToString() : "";
                                City.Text = add["City"] != null ? add["City"].ToString() : "";
                                ProvState.Text = add["Province"] != null ? add["Province"].ToString() : "";
                                Postal_ZipCode.Text = add["PostalCode"] != null ? add["PostalCode"].ToString() : "";
                                Country.Text = add["Country"] != null ? add["Country"].ToString() : "";
                            }
                        }
                        // Cleared first for the same reason as the address fields.
                        PhoneID.Text = "";
                        MobileCellID.Text = "";
                        EmailID.Text = "";
                        FaxID.Text = "";
                        Phone.Text = "";
                        MobileCell.Text = "";
                        Email.Text = "";
                        Fax.Text = "";
                        if (data["ContactInformations"] != null)
                        {
                            var contactValue = data["ContactInformations"].Value<JArray>();
                            var contactList = contactValue.ToList();
                            foreach (var contact in contactList)
                            {
                                // Only the types Phone, Mobile, Email and Fax are shown. Any other
                                // type is skipped, and a repeated type shows its last entry.
                                if (contact["Type"] != null)
                                {
                                    if (contact["Type"].ToString() == "Phone")
                                    {
                                        PhoneID.Text = (contact["Id"]) != null ? (contact["Id"]).ToString() : "";
                                        Phone.Text = (contact["Details"]) != null ? (contact["Details"]).ToString() : "";
                                    }
                                    else if (contact["Type"].ToString() == "Mobile")
                                    {
                                        MobileCellID.Text = (contact["Id"]) != null ? (contact["Id"]).ToString() : "";
                                        MobileCell.Text = (contact["Details"]) != null ? (contact["Details"]).ToString() : "";
                                    }
                                    else if (contact["Type"].ToString() == "Email")
                                    {
                                        EmailID.Text = (contact["Id"]) != null ? (contact["Id"]).ToString() : "";
                                        Email.Text = (contact["Details"]) != null ? (contact["Details"]).ToString() : "";
                                    }
                                    else if (contact["Type"].ToString() == "Fax")
                                    {
                                        FaxID.Text = (contact["Id"]) != null ? (contact["Id"]).ToString() : "";
                                        Fax.Text = (contact["Details"]) != null ? (contact["Details"]).ToString() : "";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Clears the flag so the values just loaded don't count as edits. It runs even when
            // the fetch fails, since the user has already agreed to discard.
            textHasChanged = false;
        }
        /// <summary>
        /// Stores the selected entry as the pending author and updates the label. It doesn't
        /// contact the server; OK_Click does that. If nothing is selected, the earlier pending
        /// author is kept. If the text isn't found, the pending author becomes null.
        /// </summary>
        private void Select_Click(object sender, RoutedEventArgs e)
        {
            ComboBoxItem cbi0 = AuthorsList.SelectedValue as ComboBoxItem;
            if (!string.IsNullOrWhiteSpace(cbi0?.Content?.ToString()))
            {
                selectedAuthor = AllComboBoxItemByName[cbi0.Content.ToString()];
            }
            refreshSelected();
        }
        /// <summary>
        /// A pending selection wins: it shows "you have selected" with the entry's text. Otherwise
        /// the server's current author is fetched from GetCurrentAuthor and shown in the same
        /// "First Last, JobTitle" form. If that fails, both labels stay hidden.
        /// </summary>
        private void refreshSelected()
        {
            YouHaveSelectedAuthor.Visibility = Visibility.Hidden;
            CurrentAuthorIs.Visibility = Visibility.Hidden;
            if (selectedAuthor != null && !string.IsNullOrWhiteSpace(selectedAuthor.cbi.Content.ToString()))
            {
                YouHaveSelectedAuthor.Visibility = Visibility.Visible;
                selectedAuthorName.Text = selectedAuthor.cbi.Content.ToString() + ".";
            }
            else
            {
                var authKey = AdminPanelWebApi.GetAuthKey();
                if (!string.IsNullOrWhiteSpace(authKey))
                {
                    var client = new RestClient(Common.ConfigSettings.WebApiUrl);
                    var request = new RestRequest($"api/WebApi/GetCurrentAuthor?authKey={authKey}");
                    var response = client.Execute(request);
                    // Same empty-body guard as in SetListOfAuthors; a failed reply leaves both
                    // labels hidden.
                    var responseObject = string.IsNullOrEmpty(response.Content) ? null : JsonConvert.DeserializeObject<JObject>(response.Content);
                    int statusCode = responseObject?["StatusCode"]?.ToObject<int>() ?? 0;
                    if (statusCode == 200)
                    {
                        var data = responseObject["Data"];
                        if (data.Count() > 0)
                        {
                            CurrentAuthorIs.Visibility = Visibility.Visible;
                            currentAuthorName.Text = data["FirstName"] + " " + data["LastName"] + ", " + data["JobTitle"];
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Pending author choice. It is set by Select_Click, read by refreshSelected and OK_Click,
        /// and null until the user selects.
        /// </summary>
        ComboBoxItemClass selectedAuthor;

        /// <summary>
        /// After an optional discard prompt, this opens an empty form in "Add" mode. Clearing
        /// EditId and every hidden Id field makes the next save call CreateAuthor and send "0" for
        /// the address and contact Ids.
        /// </summary>
        private void New_Click(object sender, RoutedEventArgs e)
        {
            if (textHasChanged == true)
            {
                VelvirenConfirmationWindow warn = new VelvirenConfirmationWindow("You made changes to the author and didn't save.\nIf you create a different author now your changes will be lost.", "Discard Changes?", System.Windows.MessageBoxButton.OKCancel);
                warn.ShowDialog();
                if (warn.Result == MessageBoxResult.Cancel)
                {
                    return;
                }
            }
            RightSide.Visibility = Visibility.Visible;
            SaveBtn.Content = "Add";
            LabelSave.Text = "Add New Author";
            EditId.Text = "";
            FirstName.Text = "";
            MiddleName.Text = "";
            LastName.Text = "";
            Initials.Text = "";
            if (UseJobTitleTextBox)
            {
                JobTitle.Text = "";
            }
            else
            {
                // Uses the index prepared by UpdateDefaultJobTitleIndex; -1 leaves the combo
                // empty.
                ComboJobTitles.SelectedIndex = defaultJobTitleIndex;
            }
            EmployeeID.Text = "";
            Lawyer.Text = "";
            Credentials.Text = "";
            Certification.Text = "";
            Address1.Text = "";
            Address2.Text = "";
            City.Text = "";
            ProvState.Text = "";
            Postal_ZipCode.Text = "";
            Country.Text = "";
            Phone.Text = "";
            MobileCell.Text = "";
            Email.Text = "";
            Fax.Text = "";
            AddressID.Text = "";
            PhoneID.Text = "";
            MobileCellID.Text = "";
            EmailID.Text = "";
            FaxID.Text = "";
            // Clears the flag so the blanking above does not count as an edit.
            textHasChanged = false;
        }

        /// <summary>
        /// Validates first, then posts. First name, last name and job title are required. When any
        /// is blank, each blank field is highlighted, each filled one is reset to white, and no
        /// request is sent. For example, "Ann", blank, "Clerk" highlights only LastName.
        /// </summary>
        private void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            string jobTitle;
            Control jobTitleControlToHighlight;
            // The job title is taken from whichever control is active, and that same control is
            // the one highlighted.
            if (UseJobTitleTextBox)
            {
                jobTitleControlToHighlight = JobTitle;
                jobTitle = JobTitle.Text;
            }
            else
            {
                jobTitleControlToHighlight = ComboJobTitles;
                jobTitle = ComboJobTitles.SelectedItem as string;
            }

            if (string.IsNullOrWhiteSpace(FirstName.Text) || string.IsNullOrWhiteSpace(LastName.Text) || string.IsNullOrWhiteSpace(jobTitle))
            {
                if (string.IsNullOrWhiteSpace(FirstName.Text))
                {
                    FirstName.Background = new SolidColorBrush(Color.FromArgb(255, 218, 165, 32));
                }
                else
                {
                    FirstName.Background = Brushes.White;
                }
                if (string.IsNullOrWhiteSpace(LastName.Text))
                {

                    LastName.Background = new SolidColorBrush(Color.FromArgb(255, 218, 165, 32));
                }
                else
                {
                    LastName.Background = Brushes.White;
                }
                if (string.IsNullOrWhiteSpace(jobTitle))
                {
                    jobTitleControlToHighlight.Background = new SolidColorBrush(Color.FromArgb(255, 218, 165, 32));
                }
                else
                {
                    jobTitleControlToHighlight.Background = Brushes.White;
                }
            }
            else
            {
                FirstName.Background = Brushes.White;
                LastName.Background = Brushes.White;
                jobTitleControlToHighlight.Background = Brushes.White;
                var authKey = AdminPanelWebApi.GetAuthKey();
                if (!string.IsNullOrWhiteSpace(authKey))
                {
                    var client = new RestClient(Common.ConfigSettings.WebApiUrl);
                    RestRequest request;
                    // An empty EditId means a new author, so CreateAuthor is called; otherwise
                    // UpdateAuthor is. Both are POSTs with the same body layout.
                    if (string.IsNullOrWhiteSpace(EditId.Text))
                    {
                        request = new RestRequest($"api/WebApi/CreateAuthor?authKey={authKey}", RestSharp.Method.Post);
                    }
                    else
                    {
                        request = new RestRequest($"api/WebApi/UpdateAuthor?authKey={authKey}", RestSharp.Method.Post);
                    }
                    // Id is sent as the raw EditId text, which is empty for a new author.
                    var sendObject = new Dictionary<string, dynamic>
                    {
                        { "Id", EditId.Text },
                        { "FirstName", FirstName.Text },
                        { "LastName", LastName.Text },
                        { "MiddleName", MiddleName.Text }
                    }; if (Prefix.SelectedValue != null)
                    {
                        // A selected value that isn't a string is sent as an empty prefix.
                        sendObject.Add("Prefix", Prefix.SelectedValue as string ?? string.Empty);
                    }
                    else
                    {
                        sendObject.Add("Prefix", "");
                    }
                    if (Sufix.SelectedValue != null)
                    {
                        sendObject.Add("Suffix", Sufix.SelectedValue as string ?? string.Empty);
                    }
                    else
                    {
                        sendObject.Add("Suffix", "");
                    }
                    // GetJobTitle makes the same text box or combo choice as the validation above.
                    sendObject.Add("JobTitle", GetJobTitle());
                    sendObject.Add("Credentials", Credentials.Text);
                    sendObject.Add("LawyerNumber", Lawyer.Text);
                    sendObject.Add("EmployeeId", EmployeeID.Text);
                    sendObject.Add("Initials", Initials.Text);
                    // DisplayName, Companies and IsFavorite are always sent with fixed values
                    // (empty, an empty array and false), not taken from the form.
                    sendObject.Add("DisplayName", "");
                    sendObject.Add("Companies", new JsonArray().ToArray());
                    sendObject.Add("Certification", Certification.Text);
                    sendObject.Add("IsFavorite", false);

                    // A blank hidden Id is sent as "0". A new author with AddressID "" therefore
                    // posts Id "0", while an edited one posts the Id loaded by Edit_Click.
                    var Address = new Dictionary<string, dynamic>
                    {
                        { "Id", string.IsNullOrWhiteSpace(AddressID.Text) ? "0" : AddressID.Text },
                        { "Name", ""},
                        { "Address1", Address1.Text },
                        { "Address2", Address2.Text },
                        { "City", City.Text },
                        { "Province", ProvState.Text },
                        { "PostalCode", Postal_ZipCode.Text },
                        { "Country", Country.Text }
                    };

                    var AddressJson = new JsonObject();

                    foreach (KeyValuePair<string, dynamic> kv in Address)
                    {
                        AddressJson.Add(kv);
                    }

                    // Addresses is always sent as a one-element array holding the single address
                    // on the form.
                    var AddressList = new JsonArray
                    {
                        AddressJson
                    }; sendObject.Add("Addresses", AddressList.ToArray());

                    // All four contacts are always sent in the order Phone, Email, Fax, Mobile,
                    // each with "0" for a blank Id, even when their Details are empty.
                    var Contacts = new JsonArray();

                    var Phone_contact = new Dictionary<string, dynamic>
                    {
                        { "Id", string.IsNullOrWhiteSpace(PhoneID.Text) ? "0" : PhoneID.Text },
                        { "Type", "Phone" },
                        { "Details", Phone.Text }
                    }; var Phone_contactList = new JsonObject();
                    foreach (KeyValuePair<string, dynamic> kv in Phone_contact)
                    {
                        Phone_contactList.Add(kv);
                    }
                    Contacts.Add(Phone_contactList);

                    var Email_contact = new Dictionary<string, dynamic>
                    {
                        { "Id", string.IsNullOrWhiteSpace(EmailID.Text) ? "0" : EmailID.Text },
                        { "Type", "Email" },
                        { "Details", Email.Text }
                    }; var Email_contactList = new JsonObject();
                    foreach (KeyValuePair<string, dynamic> kv in Email_contact)
                    {
                        Email_contactList.Add(kv);
                    }
                    Contacts.Add(Email_contactList);

                    var Fax_contact = new Dictionary<string, dynamic>
                    {
                        { "Id", string.IsNullOrWhiteSpace(FaxID.Text) ? "0" : FaxID.Text },
                        { "Type", "Fax" },
                        { "Details", Fax.Text }
                    }; var Fax_contactList = new JsonObject();
                    foreach (KeyValuePair<string, dynamic> kv in Fax_contact)
                    {
                        Fax_contactList.Add(kv);
                    }
                    Contacts.Add(Fax_contactList);

                    var Mobile_contact = new Dictionary<string, dynamic>
                    {
                        { "Id", string.IsNullOrWhiteSpace(MobileCellID.Text) ? "0" : MobileCellID.Text },
                        { "Type", "Mobile" },
                        { "Details", MobileCell.Text }
                    }; var Mobile_contactList = new JsonObject();
                    foreach (KeyValuePair<string, dynamic> kv in Mobile_contact)
                    {
                        Mobile_contactList.Add(kv);
                    }
                    Contacts.Add(Mobile_contactList);
                    sendObject.Add("ContactInformations", Contacts.ToArray());
                    // The dictionary is copied entry by entry into the object that becomes the
                    // request body.
                    var sendJson = new JsonObject();
                    foreach (KeyValuePair<string, dynamic> kv in sendObject)
                    {
                        sendJson.Add(kv);
                    }

                    request.AddHeader("Content-Type", "application/json");
                    request.AddJsonBody(sendJson);
                    var response = client.Execute(request);
                    var responseObject = JsonConvert.DeserializeObject<JObject>(response.Content);
                    int statusCode = responseObject["StatusCode"].ToObject<int>();
                    // On success, the list is reloaded, the flag cleared and a confirmation shown.
                    // Any other status leaves the form and the flag as they were, with no message.
                    if (statusCode == 200)
                    {
                        // Reloading rebuilds the lookup, so selectedAuthor still points at the
                        // record from before the save.
                        SetListOfAuthors();
                        textHasChanged = false;
                        new VelvirenInformationWindow("Author has been saved.").ShowDialog();
                    }
                }
            }
        }
        private void OK_Click(object sender, RoutedEventArgs e)
        {

            // The server call happens only when a pending author exists and has non-blank display
            // text and Id. Otherwise only the save and close steps below apply.
            if (!(selectedAuthor == null || string.IsNullOrWhiteSpace(selectedAuthor.cbi.Content.ToString()) || string.IsNullOrWhiteSpace(selectedAuthor.jToken["Id"].ToString())))
            {
                var authKey = AdminPanelWebApi.GetAuthKey();
                if (!string.IsNullOrWhiteSpace(authKey))
                {
                    var client = new RestClient(Common.ConfigSettings.WebApiUrl);
                    // Makes the pending author the server's current author. The window then goes
                    // on to save and close whatever the reply says.
                    var request = new RestRequest($"api/WebApi/GetSetCurrentAuthorId?authKey={authKey}&authorId={selectedAuthor.jToken["Id"].ToString()}");
                    var response = client.Execute(request);
                    var responseObject = JsonConvert.DeserializeObject<JObject>(response.Content);
                    int statusCode = responseObject["StatusCode"].ToObject<int>();
                }
            }
            // OK goes through SaveBtn_Click only when the form has unsaved changes. A filled form
            // is then posted as a create or an update depending on EditId. A blank form only gets
            // its required fields highlighted. The window closes on the next line either way.
            if (textHasChanged)
            {
                SaveBtn_Click(sender, e);
            }
            this.Close();
        }

        /// <summary>
        /// Closes without saving the form or sending the pending selection to the server.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Pending edit flag. It is set by both change handlers and cleared after loading, after
        /// Edit_Click fills the form, after New_Click blanks it and after a successful save.
        /// </summary>
        bool textHasChanged = false;
        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            textHasChanged = true;
        }
        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            textHasChanged = true;
        }
        /// <summary>
        /// Returns null in combo mode when nothing is selected or the selected item isn't a string.
        /// </summary>
        private string GetJobTitle()
        {
            if (UseJobTitleTextBox)
            {
                return JobTitle.Text;
            }
            return ComboJobTitles.SelectedItem as string;
        }
    }
}
