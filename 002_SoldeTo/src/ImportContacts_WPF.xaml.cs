using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Models;
using SoldeTo.Contacts;
using SoldeTo.Util;
using SoldeTo.Windows;

namespace SoldeTo
{
    /// <summary>
    /// The contact picker: one tab per contact source of the configured search sources (the
    /// firm's authors, the mail client, InterAction). Search fills the tabs, Add moves the chosen
    /// rows to the selected list through their source. On OK each newly picked contact is
    /// completed by its source; SelectedContacts holds the new ones, RemovedContacts those of the
    /// given recipients taken out, and the visibilities say which lines the recipient blocks get.
    /// </summary>
    public partial class ImportContacts_WPF : VelvirenWindow
    {
        private readonly RecipientType recipientType;
        private readonly int? authorId;
        private readonly bool withCompanyName, withEmail, withFax, withJobTitle, withDepartment;
        private readonly List<SelectedContact> initialContacts;
        private readonly ObservableCollection<SelectedContact> selectedView;
        private readonly Dictionary<ContactSearchTab, IContactSource> sources;
        private readonly Dictionary<ContactSearchTab, DataGrid> grids = new Dictionary<ContactSearchTab, DataGrid>();

        public bool ResultOk { get; private set; }
        public List<SelectedContact> SelectedContacts { get; private set; } = new List<SelectedContact>();
        public List<SelectedContact> RemovedContacts { get; private set; } = new List<SelectedContact>();
        public JobTitleVisibility JobTitleVisibility { get; private set; }
        public bool CompanyNameVisibility { get; private set; }
        public bool DepartmentVisibility { get; private set; }

        public ImportContacts_WPF(RecipientType recipientType, bool withAttention = false, DataGridSelectionMode selectionMode = DataGridSelectionMode.Extended,
            int? authorId = null, List<SelectedContact> selectedRecipientsDTO = null, bool withJobTitle = false, bool withCompanyName = false,
            bool withDepartment = false, bool withEmail = false, bool withFax = false, bool excludedRecipients = false, bool checkPopularListContacts = false,
            bool allowMultiSelect = false, bool allowNewContact = false, bool fullNameShouldNotBeInBrackets = true, bool AllowMultipleSelection = false)
        {
            InitializeComponent();
            this.recipientType = recipientType;
            this.authorId = authorId;
            this.withJobTitle = withJobTitle;
            this.withCompanyName = withCompanyName;
            this.withDepartment = withDepartment;
            this.withEmail = withEmail;
            this.withFax = withFax;
            initialContacts = selectedRecipientsDTO ?? new List<SelectedContact>();
            selectedView = new ObservableCollection<SelectedContact>(initialContacts);
            SelectedList.ItemsSource = selectedView;

            var searchSources = (ContactSearchSources)SettingsManager.GetGeneralSettingAsInt("ContactSearchSource");
            sources = ContactSourceManager.GetContactSourceList(searchSources, Dispatcher.CurrentDispatcher);
            foreach (var source in sources.Keys)
            {
                var grid = new DataGrid { IsReadOnly = true, AutoGenerateColumns = true, SelectionMode = selectionMode };
                grid.MouseDoubleClick += (s, e) => AddButton_Click(s, e);
                grids[source] = grid;
                SourceTabs.Items.Add(new TabItem { Header = source.ToString(), Content = grid, Tag = source });
            }
            if (grids.TryGetValue(ContactSearchTab.Local, out DataGrid localGrid))
            {
                localGrid.ItemsSource = (AdminPanelWebApi.GetAuthors() ?? new List<AuthorDTO>())
                    .Select(a => new LocalContact { Id = a.Id, FullName = a.FullName ?? a.DisplayName, FirstName = a.FirstName, LastName = a.LastName, JobTitle = a.JobTitle })
                    .ToList();
            }
            SourceTabs.SelectedIndex = 0;
        }

        /// <summary>
        /// The MultiPrint form: the recipient kind comes as selectionMode.
        /// </summary>
        public ImportContacts_WPF(bool showRecentSentSuggestions, RecipientType selectionMode, DataGridSelectionMode contactConnectListBoxSelectionMode)
            : this(selectionMode, selectionMode: contactConnectListBoxSelectionMode)
        {
        }

        private ContactSearchTab CurrentSource => (ContactSearchTab)((TabItem)SourceTabs.SelectedItem).Tag;

        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            ContactSearchTab source = CurrentSource;
            if (source == ContactSearchTab.Local)
                return;
            List<AuthorWithPathsDTO> found = sources[source].GetContacts(SearchBox.Text, CancellationToken.None, authorId: authorId) ?? new List<AuthorWithPathsDTO>();
            grids[source].ItemsSource = source == ContactSearchTab.InterAction
                ? (IEnumerable)found.Select(c => new InterActionContact { Id = c.EntryId, FullName = c.FullName, CompanyName = c.CompanyName, JobTitle = c.JobTitle }).ToList()
                : found.Select(c => new OutlookContact { EntryId = c.EntryId, SecondEntryId = c.SecondEntryId, StoreId = c.StoreId, FullName = c.FullName, CompanyName = c.CompanyName, JobTitle = c.JobTitle }).ToList();
        }

        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                SearchButton_Click(sender, e);
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            ContactSearchTab source = CurrentSource;
            sources[source].AddSelected(grids[source].SelectedItems, selectedView);
        }

        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (var contact in SelectedList.SelectedItems.Cast<SelectedContact>().ToList())
                selectedView.Remove(contact);
        }

        private void OptionsButton_Click(object sender, RoutedEventArgs e)
        {
            new ContactsOptions(recipientType, true, !withFax, !withEmail, !withCompanyName).ShowDialog();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (var contact in selectedView.Where(c => !initialContacts.Contains(c)))
            {
                if (sources.TryGetValue(contact.Source, out IContactSource source))
                    source.UpdateContact(contact);
                SelectedContacts.Add(contact);
            }
            RemovedContacts = initialContacts.Where(c => !selectedView.Contains(c)).ToList();

            ContactsOptionsValues options = ContactsOptions.GetValues();
            JobTitleVisibility = !withJobTitle || !options.UseJobTitle ? JobTitleVisibility.NoJobTitle
                : options.JobTitleOnTheSameRow ? JobTitleVisibility.SameRow : JobTitleVisibility.NextRow;
            CompanyNameVisibility = !withCompanyName || options.UseCompanyName;
            DepartmentVisibility = withDepartment && options.UseDepartment;
            ResultOk = true;
            Close();
        }
    }
}
