/*
 * Builds a dialog that loads the parties linked to the currently loaded matter, each with a
 * mailing address and a joined list of its representatives, and lets the user tick which parties
 * were served. The constructor fills the party grid, then loads the served-by, city and region
 * fields from the registry, then offers role-based filters read from a setting. Choosing a filter
 * rewrites the ticks. PopulateFromResult can reapply an earlier result after construction. OK
 * packs the form and the ticked parties into Result and writes the three text fields back to the
 * registry, while Cancel closes without touching Result.
 */
using SoldeTo.Common.Language;
using System;
using System.Collections.Generic;

using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using SoldeTo.Util;

namespace SoldeTo.Windows.Inform
{
    /// <summary>
    /// Interaction logic for AOSDialog.xaml
    /// </summary>
    public partial class AOSDialog : VelvirenWindow
    {
        /// <summary>
        /// Stays empty when the matter has no entity rows, so the select, filter and restore loops
        /// then do nothing.
        /// </summary>
        public List<Party> Parties { get; set; } = new List<Party>();

        /// <summary>
        /// Set only by OK_Click, so a cancelled dialog leaves it at its prior value, which is null
        /// unless a caller assigned it.
        /// </summary>
        public AOSDialogResult Result { get; set; }

        public AOSDialog()
        {
            InitializeComponent();

            PopulateParties();            

            SetDefaults();

            ShowAndPopulateFilter();
        }

        /// <summary>
        /// Must be called after construction, and input and its SelectedParties must be non-null.
        /// Text fields overwrite the registry defaults, and a party is ticked only if its EN_Key
        /// appears in the input. Example: the input holds keys 5 and 9 and the grid holds 5 and 7,
        /// so 5 is ticked with its saved time, date and service, 7 is unticked, and 9 is ignored.
        /// </summary>
        public void PopulateFromResult(AOSDialogResult input)
        {
            DocumentsServed.Text = input.DocumentsServed;
            City.Text = input.City;
            Region.Text = input.Region;
            ServedBy.Text = input.ServedBy;
            SwornDate.SelectedDate = input.SwornDate;

            var selectedIds = input.SelectedParties.Select(x => x.EN_Key);
            foreach(var party in Parties)
            {
                party.Use = selectedIds.Contains(party.EN_Key);
                if (party.Use)
                {
                    // If the input holds the same key twice, the first entry's values are used.
                    var p = input.SelectedParties.Where(x => x.EN_Key == party.EN_Key).FirstOrDefault();
                    if(p != null)
                    {
                        party.Time = p.Time;
                        party.DateOfService = p.DateOfService;
                        party.Service = p.Service;
                    }
                }
            }
        }

        /// <summary>
        /// The sworn date always starts as today; the other three fields come from what
        /// StoreDefaults saved on the last OK.
        /// </summary>
        private void SetDefaults()
        {
            SwornDate.SelectedDate = DateTime.Today;
            ServedBy.Text = RegistryManager.GetStringRegistryValue("InformAOSServedBy");
            City.Text = RegistryManager.GetStringRegistryValue("InformAOSCity");
            Region.Text = RegistryManager.GetStringRegistryValue("InformAOSRegion");
        }

        /// <summary>
        /// Only these three fields persist between openings; documents served and party choices do
        /// not.
        /// </summary>
        private void StoreDefaults()
        {
            RegistryManager.SaveToRegistry("InformAOSServedBy", ServedBy.Text);
            RegistryManager.SaveToRegistry("InformAOSCity", City.Text);
            RegistryManager.SaveToRegistry("InformAOSRegion", Region.Text);
        }

        /// <summary>
        /// Does nothing when the setting is null, leaving the panel at its markup visibility.
        /// Entries are separated by ';', and each entry is a label followed by comma-separated role
        /// codes. For example, "Plaintiffs, PL, CP; Defence, DF" yields Plaintiffs → [PL, CP] and
        /// Defence → [DF].
        /// </summary>
        private void ShowAndPopulateFilter()
        {
            var filterSetting = SettingsManager.GetSetting("SelectEntityFilters", "MatterMaster");

            if (filterSetting != null)
            {
                List<KeyValuePair<string, List<string>>> options = new List<KeyValuePair<string, List<string>>>();

                // The empty role list means that choosing this option unticks every party.
                options.Add(new KeyValuePair<string, List<string>>(LanguageManager.GetTranslation(350, "None"), new List<string>()));

                var filters = filterSetting.Split(';').Select(x => x.Trim()).ToArray();
                foreach (var f in filters)
                {
                    var ts = f.Split(',').Select(x => x.Trim()).ToArray();
                    // An entry needs a label plus at least one role code, so a label with no comma
                    // is dropped.
                    if (ts.Length > 1)
                    {
                        options.Add(new KeyValuePair<string, List<string>>(ts[0], ts.Skip(1).ToList()));
                    }
                }

                Filter.DisplayMemberPath = "Key";
                FilterStackPanel.Visibility = Visibility.Visible;
                Filter.ItemsSource = options;
                // Starts the filter on the "None" entry.
                Filter.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Replaces rather than adds: each party is ticked exactly when its RoleCode is in the
        /// chosen list, so manual ticks are lost. The match is exact, case-sensitive string
        /// equality.
        /// </summary>
        private void Filter_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if((sender as System.Windows.Controls.ComboBox).SelectedItem is KeyValuePair<string, List<string>> filter)
            {
                var roles = filter.Value;
                foreach (var p in Parties)
                {
                    p.Use = roles.Contains(p.RoleCode);
                }
            }
        }

        /// <summary>
        /// The row fields are read by position, so the select list order matters: 0 party number, 1
        /// client flag, 2 role description, 3 rep-role flag, 4–8 name parts and company flag, 11–15
        /// rep keys, 16 EN_Key, 17 the second EN_Email, 18 role code.
        /// </summary>
        private void PopulateParties()
        {
            var entityData = DataSource.DataSourceManager.GetData(
                    "Entities",
                    "EX_MM_Key = " + DataSource.DataSourceManager.LoadedMatter.Id,
                        "EX_PartyNo, EX_IsClient, ER_Description, ER_IsRepRole, " +
                        "EN_Name_First, EN_Name_Middle, EN_Name_Last, EN_Company_Name," +
                        "EN_Is_Company, EN_Email, EN_MailingAddress, " +
                        "EX_EN_Rep, EX_Rep1, EX_Rep2, EX_Rep3, EX_Rep4, EN_Key, EN_Email, ER_Code",
                    "EntityXref",
                    "EX_EN_Key = EN_Key",
                    "EntityRoles",
                    "ER_Code = EX_ER_Code");

            if (entityData != null && entityData.Rows?.Count > 0)
            {
                List<Party> parties = new List<Party>();
                foreach (DataRow row in entityData.Rows)
                {
                    // A null or non-int value becomes 0, and the address lookups then use key 0.
                    int enKey = (row[16] as int?) ?? 0;

                    // Looks up one address per party, first through the mailing or company address
                    // key, then falling back to the address cross-reference join; only the first
                    // row found is used.
                    var addressData = DataSource.DataSourceManager.GetData("Entities",
                        $"EN_Key = {enKey}",
                        "AD_Street, AD_City, AD_Prov, AD_Postal, AD_Country",
                        "Addresses",
                        "EN_MailingAddress = AD_Key OR EN_Company_Address = AD_Key");

                    if (addressData == null || !(addressData.Rows?.Count > 0))
                    {
                        addressData = DataSource.DataSourceManager.GetData(
                        "Entities",
                        $"EN_Key = {enKey}",
                        "AD_Street, AD_City, AD_Prov, AD_Postal, AD_Country",
                        "AddressXref",
                        "AX_EN_Key = EN_Key",
                        "Addresses",
                        "AX_AD_Key = AD_Key");
                    }

                    DataRow addressDataRow = null;
                    if (addressData != null && addressData.Rows?.Count > 0)
                    {
                        addressDataRow = addressData.Rows[0];
                    }

                    // The `as` casts turn DBNull or a value of another type into the default, here
                    // false.
                    var isClient = (row[1] as bool?) ?? false;

                    // The party number is read as short; any other column type gives 0, which
                    // PartyNoStr shows as blank.
                    parties.Add(new Party
                    {
                        IsClient = isClient,
                        PartyNo = (row[0] as short?) ?? 0,
                        Name = DataSource.MatterMasterPaneUtils.GetEntityFullName(row, 4, 5, 6, null, 8, 7),   //Get full name or company name
                        Role = row[2]?.ToString(),
                        Use = false,
                        IsRepRole = (row[3] as bool?) ?? false,
                        Rep = (row[11] as int?) ?? 0,
                        Rep1 = (row[12] as int?) ?? 0,
                        Rep2 = (row[13] as int?) ?? 0,
                        Rep3 = (row[14] as int?) ?? 0,
                        Rep4 = (row[15] as int?) ?? 0,
                        EN_Key = (row[16] as int?) ?? 0,
                        Email = row[17].ToString(),
                        Address = addressDataRow != null ? DataSource.MatterMasterPaneUtils.ReplaceParagraphMarks(DataSource.MatterMasterPaneUtils.GetFullAddress(addressDataRow, 0, 1, 2, 3, 4)) : null,
                        DateOfService = DateTime.Today,
                        RoleCode = row[18]?.ToString()
                    });
                }

                // Runs as a second pass so rep keys can be resolved against the full party list.
                // Each of the five rep keys adds "Self-represented" when it equals the party's own
                // key, or the matching party's name when one exists; otherwise it adds nothing.
                // Only Rep sets Lawyer.
                foreach (var party in parties)
                {
                    var lawyers = new List<string>();

                    var selfStr = "Self-represented";
                    Party lawyer = null;
                    if (party.Rep == party.EN_Key)
                    {
                        lawyers.Add(selfStr);
                        party.Lawyer = party;
                    }
                    else if ((lawyer = parties.Where(x => x.EN_Key == party.Rep).FirstOrDefault()) != null)
                    {
                        lawyers.Add(lawyer.Name);
                        party.Lawyer = lawyer;
                    }

                    if (party.Rep1 == party.EN_Key)
                    {
                        lawyers.Add(selfStr);
                    }
                    else if ((lawyer = parties.Where(x => x.EN_Key == party.Rep1).FirstOrDefault()) != null)
                    {
                        lawyers.Add(lawyer.Name);
                    }

                    if (party.Rep2 == party.EN_Key)
                    {
                        lawyers.Add(selfStr);
                    }
                    else if ((lawyer = parties.Where(x => x.EN_Key == party.Rep2).FirstOrDefault()) != null)
                    {
                        lawyers.Add(lawyer.Name);
                    }

                    if (party.Rep3 == party.EN_Key)
                    {
                        lawyers.Add(selfStr);
                    }
                    else if ((lawyer = parties.Where(x => x.EN_Key == party.Rep3).FirstOrDefault()) != null)
                    {
                        lawyers.Add(lawyer.Name);
                    }

                    if (party.Rep4 == party.EN_Key)
                    {
                        lawyers.Add(selfStr);
                    }
                    else if ((lawyer = parties.Where(x => x.EN_Key == party.Rep4).FirstOrDefault()) != null)
                    {
                        lawyers.Add(lawyer.Name);
                    }

                    // Builds an English list: ["A","B","C"] gives "A, B" joined with "C", so "A, B
                    // and C". With one name, the first part is "" and is filtered out, leaving
                    // "A". Lawyers stays null when no rep resolves.
                    if (lawyers.Count > 0)
                        party.Lawyers = string.Join(" and ", new[] { string.Join(", ", lawyers.Take(lawyers.Count - 1)), lawyers.Last() }.Where(x => !string.IsNullOrWhiteSpace(x)));
                }

                Parties = parties;
                // The grid is bound to the same Party objects that Result later filters, so ticks
                // in the grid are what OK collects.
                PartiesGrid.ItemsSource = Parties;
            }
        }

        /// <summary>
        /// A cleared sworn date falls back to today. Registry defaults are saved only on this path.
        /// </summary>
        private void OK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Result = new AOSDialogResult
            {
                DocumentsServed = DocumentsServed.Text,
                City = City.Text,
                Region = Region.Text,
                SwornDate = SwornDate.SelectedDate ?? DateTime.Today,
                ServedBy = ServedBy.Text,
                SelectedParties = Parties.Where(x => x.Use).ToList(),
            };

            StoreDefaults();

            Close();
        }

        private void Cancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The grid checkboxes refresh because Use raises PropertyChanged.
        /// </summary>
        private void SelectAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach(var party in Parties)
            {
                party.Use = true;
            }
        }

        private void DeselectAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (var party in Parties)
            {
                party.Use = false;
            }
        }
    }

    /// <summary>
    /// Row model for the grid. Only Use raises change notification, so other properties changed
    /// after binding do not refresh the display.
    /// </summary>
    public class Party : System.ComponentModel.INotifyPropertyChanged
    {
        private bool use;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public bool Use 
        { 
            get => use;
            set
            {
                use = value;
                OnPropertyChanged(nameof(Use));
            }
        }
        public int EN_Key { get; set; }
        public int PartyNo { get; set; }
        /// <summary>
        /// A party number of zero or less shows as an empty cell.
        /// </summary>
        public string PartyNoStr => PartyNo > 0 ? PartyNo.ToString() : "";
        public bool IsClient { get; set; }
        public string Role { get; set; }
        public string RoleCode { get; set; }
        public string Name { get; set; }
        public string Lawyers { get; set; }
        public string Service { get; set; }
        public bool IsRepRole { get; set; }
        public string Time { get; set; }

        /// <summary>
        /// These hold entity keys and are compared with EN_Key; 0 when the column was null.
        /// </summary>
        public int Rep { get; set; }  //serving lawyer
        public int Rep1 { get; set; }
        public int Rep2 { get; set; }
        public int Rep3 { get; set; }
        public int Rep4 { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public DateTime DateOfService { get; set; }
        /// <summary>
        /// Set only from Rep; points to the party itself when it is self-represented.
        /// </summary>
        public Party Lawyer { get; set; }
    }
}
