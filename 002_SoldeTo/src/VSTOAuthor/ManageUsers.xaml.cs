/*
 * Shows a window where the user keeps a list of favourite authors, picks which of them is the
 * current author and which is the current assistant, and sets each one's company, office location
 * and language. When its content is first rendered it loads authors, favourites, companies,
 * addresses and languages from AdminPanelWebApi, builds a ManageUsersViewModel and binds it as the
 * DataContext. Adding or removing a favourite calls the web API at once and refreshes the author
 * and assistant summary. The combo-box handlers mark edited rows, and saving passes the view model
 * to CurrentAuthorSettings, reloads the lists if the language changed and resets the static
 * CurrentAuthor cache so it is fetched again.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Language;
using SoldeTo.Common.Models;
using SoldeTo.Common.MultiLanguage;
using SoldeTo.Common.OfflineMode;
using SoldeTo.Windows;
using SoldeTo.Windows.ParagraphNumbering.Util;
using Microsoft.Office.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
namespace SoldeTo.VSTOAuthor
{
    /// <summary>
    /// Interaction logic for ManageUsers.xaml
    /// </summary>
    public partial class ManageUsers : VelvirenWindow
    {
        /// <summary>
        /// Author and assistant ids and their office location ids, parsed from
        /// CurrentAuthorSettings; parsed again after every add, remove or save so the summary text
        /// blocks follow the saved state.
        /// </summary>
        public CurrentUsers currentUsers;
        /// <summary>
        /// Full author list from the server; it fills the author picker and is searched when the
        /// user adds a favourite.
        /// </summary>
        public List<AuthorDTO> authors;
        public List<FavouriteAuthorDTO> favouriteAuthors;
        public List<ACompanyDTO> aCompanies;
        public List<AuthorAddressDTO> officeLocations;
        public List<UserAssignedRole> assignedRoles;
        public List<MLanguage> multiLanguages;

        /// <summary>
        /// Cached result of GetCurrentAuthor, shared by all instances because it is static.
        /// </summary>
        private static AuthorWithPathsDTO? currentAuthor;
        /// <summary>
        /// Separate flag so that a null result is also cached and the web API is not called again
        /// until this flag is reset by a remove or a save.
        /// </summary>
        private static bool currentAuthorGot = false;

        /// <summary>
        /// Fetches the current author on the first read and returns the cached value after that,
        /// even when the value is null.
        /// </summary>
        public static AuthorWithPathsDTO CurrentAuthor
        {
            get
            {
                if (currentAuthorGot == false)
                {
                    currentAuthor = AdminPanelWebApi.GetCurrentAuthor();
                    currentAuthorGot = true;
                }

                return currentAuthor;
            }
        }

        /// <summary>
        /// Language id of the current author's own favourite entry, or null when there is none;
        /// SaveFavouriteAuthors compares against it to decide whether the lists must be reloaded.
        /// </summary>
        int? authorsLanguage = null;
        public ManageUsers()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The current author's company, office and language (CurrentAuthorSettings.Current).
        /// </summary>
        public static CurrentAuthorSettings CurrentAuthorSettings => SoldeTo.VSTOAuthor.CurrentAuthorSettings.Current;

        /// <summary>
        /// Loads every list and builds the view model; the loading wrapper is disposed at the end
        /// of the using block, so it only covers this initial load.
        /// </summary>
        private void OnContentRendered(object sender, EventArgs e)
        {
            using (LoadingWindowWrapper wrapper = new LoadingWindowWrapper(true, null)) // Set the loading wrapper only while the window opens
            {
                // Get the users
                currentUsers = ParseCurrentUsers();
                // Favourites are first fetched with no language so the current author's entry, and
                // its language, can be found.
                favouriteAuthors = AdminPanelWebApi.GetFavouriteAuthors(MsoLanguageID.msoLanguageIDNone);
                var currentFavouriteAuthor = favouriteAuthors?.FirstOrDefault(x => x.Id == currentUsers.AuthorId);
                authorsLanguage = currentFavouriteAuthor?.LanguageId;
                // Fetches the favourites again, this time filtered by that language; with no
                // matching entry the id falls back to 0 and is cast to MsoLanguageID, while
                // GetAuthors is given null.
                favouriteAuthors = AdminPanelWebApi.GetFavouriteAuthors((MsoLanguageID)(currentFavouriteAuthor?.LanguageId ?? 0));
                authors = AdminPanelWebApi.GetAuthors(currentFavouriteAuthor?.LanguageId);

                aCompanies = AdminPanelWebApi.GetCompanies();
                officeLocations = AdminPanelWebApi.GetAddresses(1);
                // The language list starts with a "Select" placeholder whose id is
                // msoLanguageIDNone, so that rows with no language select it and it counts as one
                // item in the Count == 2 checks in AddUserAsFavourite_Click.
                multiLanguages = new List<MLanguage>() { new MLanguage { Id = MsoLanguageID.msoLanguageIDNone, Name = "- " + LanguageManager.GetTranslation(103, "Select") + " -" } };
                multiLanguages.AddRange(AdminPanelWebApi.GetMLanguages());
                // Holds every value of the enum; ParseUserAssignedRoles only checks that it is not
                // null.
                assignedRoles = Enum.GetValues(typeof(UserAssignedRole)).Cast<UserAssignedRole>().ToList();

                viewModel = new ManageUsersViewModel
                {
                    Authors = ParseAuthors(authors),
                    FavouriteAuthors = ParseFavouriteAuthors(favouriteAuthors),
                    ACompanies = ParseACompanies(aCompanies),
                    OfficeLocations = ParseOfficeLocations(officeLocations),
                    AssignedRoles = ParseUserAssignedRoles(assignedRoles),
                    Languages = new ObservableCollection<MLanguage>(multiLanguages)
                };

                // Assigned only once the view model is fully built, so the bindings see the filled
                // collections.
                this.DataContext = viewModel;

                RefreshAuthorAndAssistantTextBlocks();
            }
        }

        /// <summary>
        /// Built in OnContentRendered; the handlers below read its FavouriteAuthors and lookup
        /// lists.
        /// </summary>
        public ManageUsersViewModel viewModel;

        /// <summary>
        /// Saves with isOkButtonClicked set, which suppresses the result message, then closes.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            SaveFavouriteAuthors(true);
            this.Close();
        }

        /// <summary>
        /// Closes without saving the grid edits; additions and removals are already on the server
        /// because they are sent as soon as they are made.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Delegates to CurrentAuthorSettings, so the result reflects whatever that class currently
        /// holds.
        /// </summary>
        private static CurrentUsers ParseCurrentUsers() => SoldeTo.VSTOAuthor.CurrentAuthorSettings.ParseCurrentUsers();

        /// <summary>
        /// Builds the author picker: a key-0 "Select" entry, then the favourites in input order,
        /// then the remaining authors sorted by last name, with no id listed twice. Example: Lee(5,
        /// favourite), Baker(9), Adams(3) gives 0 Select, 5 Lee, 3 Adams, 9 Baker. A null list
        /// gives only the placeholder.
        /// </summary>
        public static List<KeyValuePair<int, string>> ParseAuthors(List<AuthorDTO> authors)
        {
            var favouriteAuthors = authors?.Where(x => x.IsFavorite).ToList();
            var keyValuePairList = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(0, "- " + LanguageManager.GetTranslation(103, "Select") + " -")
            };

            if (favouriteAuthors?.Count > 0)
            {
                foreach (AuthorDTO favouriteAuthor in favouriteAuthors)
                {
                    keyValuePairList.Add(new KeyValuePair<int, string>(favouriteAuthor.Id, ParseAuthorFullNameAndJobTitle(favouriteAuthor)));
                }
            }

            if (authors?.Count > 0)
            {
                // Sorting happens after the favourites were taken, so the favourites keep their
                // original order at the top.
                authors = authors.OrderBy(x => x.LastName).ToList();
            }

            if (authors != null)
            {
                foreach (var author in authors)
                {
                    // Skips ids already listed, which removes the favourites added above and any
                    // duplicate ids in the input.
                    if (!keyValuePairList.Any(x => x.Key == author.Id))
                    {
                        keyValuePairList.Add(new KeyValuePair<int, string>(author.Id, ParseAuthorFullNameAndJobTitle(author)));
                    }
                }
            }

            return keyValuePairList;
        }

        /// <summary>
        /// Turns each favourite DTO into an editable row. A missing company or office becomes 0 and
        /// a missing language becomes msoLanguageIDNone, which match the "Select" placeholders.
        /// Every row starts with CurrentlyAdded true so the selection handlers treat their first
        /// event as setup rather than an edit.
        /// </summary>
        private ObservableCollection<FavouriteAuthor> ParseFavouriteAuthors(List<FavouriteAuthorDTO> favouriteAuthors)
        {
            ObservableCollection<FavouriteAuthor> result = new ObservableCollection<FavouriteAuthor>();

            if (favouriteAuthors != null)
            {
                foreach (var favouriteAuthor in favouriteAuthors)
                {
                    FavouriteAuthor user = new FavouriteAuthor
                    {
                        Id = favouriteAuthor.Id,
                        Name = (favouriteAuthor.FirstName + " " + favouriteAuthor.LastName).Trim(),
                        JobTitle = favouriteAuthor.JobTitle,
                        Company = favouriteAuthor.Company,
                        ACompanyId = favouriteAuthor.CurrentACompanyId.GetValueOrDefault(),
                        OfficeLocationId = favouriteAuthor.OfficeLocationId.GetValueOrDefault(),
                        Role = UserAssignedRole.Unassigned,
                        LanguageID = (MsoLanguageID)(favouriteAuthor.LanguageId ?? 0),
                        CurrentlyAdded = true,
                    };

                    // The author check comes first, so an id equal to both AuthorId and
                    // AssistantId gets CurrentAuthor.
                    if (favouriteAuthor.Id == currentUsers.AuthorId)
                    {
                        user.Role = UserAssignedRole.CurrentAuthor;
                    }
                    else if (favouriteAuthor.Id == currentUsers.AssistantId)
                    {
                        user.Role = UserAssignedRole.CurrentAssistant;
                    }

                    result.Add(user);
                }
            }

            return result;
        }
        
        /// <summary>
        /// Company options, headed by a key-0 placeholder that matches a row with no company.
        /// </summary>
        private ObservableCollection<KeyValuePair<int, string>> ParseACompanies(List<ACompanyDTO> aCompanies)
        {
            var result = new ObservableCollection<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(0, "- " + LanguageManager.GetTranslation(103, "Select") + " -")
            };

            if (aCompanies != null)
            {
                foreach (var aCompany in aCompanies)
                {
                    result.Add(new KeyValuePair<int, string>(aCompany.Id, aCompany.Name));
                }
            }

            return result;
        }

        /// <summary>
        /// Office location options with a key-0 placeholder; each label is built by
        /// ParseAuthorOfficeLocation.
        /// </summary>
        private ObservableCollection<KeyValuePair<int, string>> ParseOfficeLocations(List<AuthorAddressDTO> officeLocations)
        {
            var result = new ObservableCollection<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(0, "- " + LanguageManager.GetTranslation(103, "Select") + " -")
            };

            if (officeLocations != null)
            {
                foreach (var officeLocation in officeLocations)
                {
                    result.Add(new KeyValuePair<int, string>(officeLocation.Id, ParseAuthorOfficeLocation(officeLocation)));
                }
            }

            return result;
        }
        
        /// <summary>
        /// The contents of the argument are not read; when it is not null the three roles are added
        /// in a fixed order with translated labels, and when it is null the collection stays empty.
        /// </summary>
        private ObservableCollection<KeyValuePair<UserAssignedRole, string>> ParseUserAssignedRoles(List<UserAssignedRole> userAssignedRoles)
        {
            var result = new ObservableCollection<KeyValuePair<UserAssignedRole, string>>();

            if (userAssignedRoles != null)
            {
                result.Add(new KeyValuePair<UserAssignedRole, string>(UserAssignedRole.Unassigned, LanguageManager.GetTranslation(581, "Unassigned")));
                result.Add(new KeyValuePair<UserAssignedRole, string>(UserAssignedRole.CurrentAuthor, LanguageManager.GetTranslation(582, "Current Author")));
                result.Add(new KeyValuePair<UserAssignedRole, string>(UserAssignedRole.CurrentAssistant, LanguageManager.GetTranslation(583, "Current Assistant")));
            }

            return result;
        }

        /// <summary>
        /// Joins the parts that are not empty with a space: ("Ann", null) gives "Ann", ("Ann",
        /// "Lee") gives "Ann Lee", and two empty parts give an empty string.
        /// </summary>
        public static string ParseAuthorFullName(string? firstName, string? lastName)
        {
            List<string> nameItems = new List<string>();

            if (!string.IsNullOrEmpty(firstName))
            {
                nameItems.Add(firstName);
            }

            if (!string.IsNullOrEmpty(lastName))
            {
                nameItems.Add(lastName);
            }

            return string.Join(" ", nameItems.ToArray());
        }

        /// <summary>
        /// Adds the job title after a comma when present: "Ann Lee, Partner"; with no job title the
        /// result is just "Ann Lee".
        /// </summary>
        public static string ParseAuthorFullNameAndJobTitle(AuthorDTO author)
        {
            List<string> nameItems = new List<string>();

            var name = ParseAuthorFullName(author.FirstName, author.LastName);

            if (!string.IsNullOrEmpty(name))
            {
                nameItems.Add(name);
            }

            if (!string.IsNullOrEmpty(author.JobTitle))
            {
                nameItems.Add(author.JobTitle);
            }

            return string.Join(", ", nameItems.ToArray());
        }

        /// <summary>
        /// Joins name and city with " - ", leaving out empty parts: "Main - Leeds", or just "Leeds"
        /// when the name is empty.
        /// </summary>
        public static string ParseAuthorOfficeLocation(AuthorAddressDTO officeLocation)
        {
            List<string> locationItems = new List<string>();

            if (!string.IsNullOrEmpty(officeLocation.Name))
            {
                locationItems.Add(officeLocation.Name);
            }

            if (!string.IsNullOrEmpty(officeLocation.City))
            {
                locationItems.Add(officeLocation.City);
            }

            return string.Join(" - ", locationItems.ToArray());
        }
        
        /// <summary>
        /// Adds the author chosen in the picker to the favourites: it calls the server first and
        /// changes the local grid only when that call succeeds.
        /// </summary>
        private void AddUserAsFavourite_Click(object sender, RoutedEventArgs e)
        {
            object selectedValue = AuthorsList.SelectedValue;
            if (selectedValue != null && authors != null)
            {
                // The selected value is turned into an int through its string form; 0 is the
                // "Select" placeholder and is ignored.
                int selectedAuthorId = Convert.ToInt32(selectedValue.ToString());

                if (selectedAuthorId != 0)
                {
                    var foundAuthor = authors.Where(x => x.Id == selectedAuthorId).FirstOrDefault();
                    var foundAssociateAuthor = viewModel.FavouriteAuthors.Where(x => x.Id == selectedAuthorId).FirstOrDefault();

                    // Goes ahead only for a known author who is not yet in the grid; otherwise the
                    // "already added" message is shown.
                    if (foundAuthor != null && foundAssociateAuthor == null)
                    {
                        var result = AdminPanelWebApi.SetFavouriteAuthor(selectedAuthorId, true);

                        if (result)
                        {
                            // Drops the cached current-author data so the next read gets the new
                            // favourites list.
                            OfflineModeManager.ClearCache("CurrentAuthor"); // Clear the changed values

                            FavouriteAuthor user = new FavouriteAuthor
                            {
                                Id = foundAuthor.Id,
                                Name = ParseAuthorFullName(foundAuthor.FirstName, foundAuthor.LastName),
                                JobTitle = foundAuthor.JobTitle,
                            };

                            // The role is set from the saved current users; because the assistant
                            // check runs second, an id matching both ends up as CurrentAssistant
                            // here.
                            if (foundAuthor.Id == currentUsers.AuthorId)
                            {
                                user.Role = UserAssignedRole.CurrentAuthor;
                            }

                            if (foundAuthor.Id == currentUsers.AssistantId)
                            {
                                user.Role = UserAssignedRole.CurrentAssistant;
                            }

                            // A count of 2 means the placeholder plus one real option, so that
                            // option is chosen for the new row.
                            if (viewModel.ACompanies.Count == 2) // If only one option is present besides the Select option we want it to be selected
                            {
                                user.ACompanyId = viewModel.ACompanies.Last().Key;
                            }

                            if (viewModel.Languages.Count == 2) // If only one option is present besides the Select option we want it to be selected
                            {
                                user.LanguageID = viewModel.Languages.Last().Id;
                            }

                            if (viewModel.OfficeLocations.Count == 2) // If only one option is present besides the Select option we want it to be selected
                            {
                                user.OfficeLocationId = viewModel.OfficeLocations.Last().Key;
                            }

                            // Marks the new row so the first SelectionChanged raised when its
                            // combo boxes bind is absorbed instead of flagging it as changed.
                            user.CurrentlyAdded = true;

                            viewModel.FavouriteAuthors.Add(user);
                            // Parsed again because the cache was cleared above.
                            currentUsers = ParseCurrentUsers();
                            RefreshAuthorAndAssistantTextBlocks();

                            VelvirenInformationWindow successWindow = new VelvirenInformationWindow(LanguageManager.GetTranslation(104, "User successfully added to the Frequent Users list!"));
                            successWindow.Show();
                        }
                    }
                    else
                    {
                        VelvirenInformationWindow errorWindow = new VelvirenInformationWindow(LanguageManager.GetTranslation(105, "User already added to favourites!"));
                        errorWindow.Show();
                    }

                    // Puts the picker back on the placeholder after either outcome.
                    AuthorsList.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Removes a favourite after confirmation; the button's Tag carries the row's author id,
        /// and 0 or an unknown id does nothing.
        /// </summary>
        private void RemoveUserFromFavourite_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;

            int favouriteUserId = Convert.ToInt32(button.Tag);

            if (favouriteUserId != 0)
            {
                var foundUser = viewModel.FavouriteAuthors.Where(x => x.Id == favouriteUserId).FirstOrDefault();
                if (foundUser != null)
                {
                    VelvirenConfirmationWindow confirmationWindow = new VelvirenConfirmationWindow(LanguageManager.GetTranslation(106, "Do you want to remove this user from the Current Users list?"), null, MessageBoxButton.OKCancel);
                    confirmationWindow.ShowDialog();

                    if (confirmationWindow.Result == MessageBoxResult.OK)
                    {
                        // The local row is removed only when the server reports success.
                        var result = AdminPanelWebApi.SetFavouriteAuthor(favouriteUserId, false);

                        if (result)
                        {
                            OfflineModeManager.ClearCache("CurrentAuthor"); // Clear the changed values
                            // Clears CurrentAuthorSettings and this window's static cache so the
                            // next read of either fetches fresh data.
                            SoldeTo.VSTOAuthor.CurrentAuthorSettings.current = null;
                            currentAuthor = null;
                            currentAuthorGot = false;

                            // If the removed user held a role, the server-side current author or
                            // assistant id is set to 0, which the summary shows as "None
                            // Assigned".
                            if (foundUser.Role == UserAssignedRole.CurrentAuthor)
                            {
                                AdminPanelWebApi.GetSetCurrentAuthorId(0);
                            }

                            if (foundUser.Role == UserAssignedRole.CurrentAssistant)
                            {
                                AdminPanelWebApi.GetSetCurrentAssistantId(0);
                            }

                            viewModel.FavouriteAuthors.Remove(foundUser);
                            currentUsers = ParseCurrentUsers();
                            RefreshAuthorAndAssistantTextBlocks();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs when a row's role changes. It walks every row: rows still marked
        /// CurrentAlreadyAdded... see below for the rule.
        /// </summary>
        private void AssignedRole_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores selection events raised before the window has loaded.
            if (!IsLoaded)
            {
                return;
            }

            var comboBox = (ComboBox)sender;

            if (comboBox != null)
            {
                // The combo box's Tag holds the id of the row it belongs to; 0 means no row.
                int selectedAuthorId = int.Parse(comboBox.Tag.ToString());
                if (selectedAuthorId != 0 && viewModel.FavouriteAuthors != null && viewModel.FavouriteAuthors.Count > 0)
                {
                    // Every row is visited: any row still marked CurrentlyAdded just has that mark
                    // cleared, whichever combo box fired, and only an already-cleared row whose id
                    // matches the Tag is flagged HasChanged.
                    foreach (var favouriteAuthor in viewModel.FavouriteAuthors)
                    {
                        if (!favouriteAuthor.CurrentlyAdded)
                        {
                            if (favouriteAuthor.Id == selectedAuthorId)
                            {
                                // The handler is detached while the row is updated so a selection
                                // change this raises on the same combo box does not re-enter it.
                                comboBox.SelectionChanged -= AssignedRole_SelectionChanged;
                                viewModel.FavouriteAuthors.Where(x => x.Id == favouriteAuthor.Id).First().HasChanged = true;
                                comboBox.SelectionChanged += AssignedRole_SelectionChanged;
                            }
                        }
                        else
                        {
                            comboBox.SelectionChanged -= AssignedRole_SelectionChanged;
                            viewModel.FavouriteAuthors.Where(x => x.Id == favouriteAuthor.Id).First().CurrentlyAdded = false;
                            comboBox.SelectionChanged += AssignedRole_SelectionChanged;
                        }

                        UserAssignedRole? selectedRole = (comboBox.SelectedItem as KeyValuePair<UserAssignedRole, string>?)?.Key;

                        // Keeps at most one current author and one current assistant: another row
                        // already holding the chosen role is set back to Unassigned. Example: row
                        // 7 is CurrentAuthor and row 12's combo picks CurrentAuthor, so row 7
                        // becomes Unassigned.
                        if (selectedRole != null && favouriteAuthor.Id != (int)comboBox.Tag)
                        {
                            if (selectedRole == UserAssignedRole.CurrentAuthor || selectedRole == UserAssignedRole.CurrentAssistant)
                            {
                                if (selectedRole == favouriteAuthor.Role)
                                {
                                    comboBox.SelectionChanged -= AssignedRole_SelectionChanged;
                                    viewModel.FavouriteAuthors.Where(x => x.Id == favouriteAuthor.Id).First().Role = UserAssignedRole.Unassigned;
                                    comboBox.SelectionChanged += AssignedRole_SelectionChanged;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same row-marking rule as the role handler, for the office location column, with no role
        /// checks.
        /// </summary>
        private void OfficeLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }

            var comboBox = (ComboBox)sender;

            if (comboBox != null)
            {
                int selectedAuthorId = int.Parse(comboBox.Tag.ToString());
                if (selectedAuthorId != 0 && viewModel.FavouriteAuthors != null && viewModel.FavouriteAuthors.Count > 0)
                {
                    foreach (var favouriteAuthor in viewModel.FavouriteAuthors)
                    {
                        if (!favouriteAuthor.CurrentlyAdded)
                        {
                            if (favouriteAuthor.Id == selectedAuthorId)
                            {
                                comboBox.SelectionChanged -= OfficeLocation_SelectionChanged;
                                viewModel.FavouriteAuthors.Where(x => x.Id == favouriteAuthor.Id).First().HasChanged = true;
                                comboBox.SelectionChanged += OfficeLocation_SelectionChanged;
                            }
                        }
                        else
                        {
                            comboBox.SelectionChanged -= OfficeLocation_SelectionChanged;
                            viewModel.FavouriteAuthors.Where(x => x.Id == favouriteAuthor.Id).First().CurrentlyAdded = false;
                            comboBox.SelectionChanged += OfficeLocation_SelectionChanged;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same row-marking rule as the role handler, for the language column.
        /// </summary>
        private void Language_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }

            var comboBox = (ComboBox)sender;

            if (comboBox != null)
            {
                int selectedAuthorId = int.Parse(comboBox.Tag.ToString());
                if (selectedAuthorId != 0 && viewModel.FavouriteAuthors != null && viewModel.FavouriteAuthors.Count > 0)
                {
                    foreach (var favouriteAuthor in viewModel.FavouriteAuthors)
                    {
                        if (!favouriteAuthor.CurrentlyAdded)
                        {
                            if (favouriteAuthor.Id == selectedAuthorId)
                            {
                                comboBox.SelectionChanged -= Language_SelectionChanged;
                                viewModel.FavouriteAuthors.Where(x => x.Id == favouriteAuthor.Id).First().HasChanged = true;
                                comboBox.SelectionChanged += Language_SelectionChanged;
                            }
                        }
                        else
                        {
                            comboBox.SelectionChanged -= Language_SelectionChanged;
                            viewModel.FavouriteAuthors.Where(x => x.Id == favouriteAuthor.Id).First().CurrentlyAdded = false;
                            comboBox.SelectionChanged += Language_SelectionChanged;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves and shows the result message, since isOkButtonClicked stays false.
        /// </summary>
        private void UpdateUsersBtn_Click(object sender, RoutedEventArgs e)
        {
            SaveFavouriteAuthors();
        }

        /// <summary>
        /// CurrentAuthorSettings.SaveFavouriteAuthors sends the changes, reports through sent
        /// whether anything went out, and returns a language id used below.
        /// </summary>
        private void SaveFavouriteAuthors(bool isOkButtonClicked = false)
        {
            int languageId = SoldeTo.VSTOAuthor.CurrentAuthorSettings.SaveFavouriteAuthors(viewModel, authorsLanguage, out bool sent);

            // Messages are shown only for a non-empty grid and only for the Update button; the OK
            // path saves silently.
            if (viewModel.FavouriteAuthors != null && viewModel.FavouriteAuthors.Count > 0)
            {
                if (sent)
                {
                    currentUsers = ParseCurrentUsers();
                    RefreshAuthorAndAssistantTextBlocks();

                    if (!isOkButtonClicked)
                    {
                        VelvirenInformationWindow successWindow = new VelvirenInformationWindow(LanguageManager.GetTranslation(107, "Current Users list successfully updated!"));
                        successWindow.Show();
                    }
                }
                else
                {
                    if (!isOkButtonClicked)
                    {
                        VelvirenInformationWindow successWindow = new VelvirenInformationWindow(LanguageManager.GetTranslation(108, "No changes made to the Current Users list! Nothing to update!"));
                        successWindow.Show();
                    }
                }
            }

            // A null authorsLanguage counts as 0 here. If the returned language differs, for
            // example 0 against 1033, both lists are fetched again for the new language and the
            // grid is rebuilt, so unsaved row flags are discarded.
            if (languageId != authorsLanguage.GetValueOrDefault())
            {
                authors = AdminPanelWebApi.GetAuthors(languageId);
                viewModel.Authors = ParseAuthors(authors);

                favouriteAuthors = AdminPanelWebApi.GetFavouriteAuthors((MsoLanguageID)languageId);
                viewModel.FavouriteAuthors = ParseFavouriteAuthors(favouriteAuthors);

                authorsLanguage = languageId;
            }

            // Cleared after every save, whether or not anything was sent, so the current author is
            // read again from the server next time.
            SoldeTo.VSTOAuthor.CurrentAuthorSettings.current = null;
            currentAuthor = null;
            currentAuthorGot = false;
        }

        /// <summary>
        /// Resets all four labels to "None Assigned", then fills each one whose id is set by
        /// fetching that author or address from the web API; an id of 0, a null office id, or a
        /// failed lookup keeps the default.
        /// </summary>
        private void RefreshAuthorAndAssistantTextBlocks() 
        {
            CurrentAuthorName.Text = LanguageManager.GetTranslation(109, "None Assigned");
            CurrentAuthorOfficeLocation.Text = LanguageManager.GetTranslation(1086, "None Assigned");

            CurrentAssistantName.Text = LanguageManager.GetTranslation(109, "None Assigned");
            CurrentAssistantOfficeLocation.Text = LanguageManager.GetTranslation(1086, "None Assigned");

            if (this.currentUsers != null)
            {
                if (this.currentUsers.AuthorId != 0)
                {
                    var author = AdminPanelWebApi.GetAuthor(
                        this.currentUsers.AuthorId,
                        MsoLanguageID.msoLanguageIDNone);

                    if (author != null)
                    {
                        CurrentAuthorName.Text = ParseAuthorFullName(author.FirstName, author.LastName);
                    }
                }

                if (this.currentUsers.AuthorOfficeLocationId != null && this.currentUsers.AuthorOfficeLocationId != 0)
                {
                    var officeLocation = AdminPanelWebApi.GetAddress(
                        this.currentUsers.AuthorOfficeLocationId,
                        MsoLanguageID.msoLanguageIDNone);

                    if (officeLocation != null)
                    {
                        CurrentAuthorOfficeLocation.Text = ParseAuthorOfficeLocation(officeLocation);
                    }
                }

                if (this.currentUsers.AssistantId != 0)
                {
                    var assistant = AdminPanelWebApi.GetAuthor(
                        this.currentUsers.AssistantId,
                        MsoLanguageID.msoLanguageIDNone);

                    if (assistant != null)
                    {
                        CurrentAssistantName.Text = ParseAuthorFullName(assistant.FirstName, assistant.LastName);
                    }
                }

                if (this.currentUsers.AssistantOfficeLocationId != null && this.currentUsers.AssistantOfficeLocationId != 0)
                {
                    var officeLocation = AdminPanelWebApi.GetAddress(
                        this.currentUsers.AssistantOfficeLocationId,
                        MsoLanguageID.msoLanguageIDNone);

                    if (officeLocation != null)
                    {
                        CurrentAssistantOfficeLocation.Text = ParseAuthorOfficeLocation(officeLocation);
                    }
                }
            }
        }

        /// <summary>
        /// Same row-marking rule as the role handler, for the company column.
        /// </summary>
        private void Company_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }

            var comboBox = (ComboBox)sender;

            if (comboBox != null)
            {
                int selectedAuthorId = int.Parse(comboBox.Tag.ToString());
                if (selectedAuthorId != 0 && viewModel.FavouriteAuthors != null && viewModel.FavouriteAuthors.Count > 0)
                {
                    foreach (var favouriteAuthor in viewModel.FavouriteAuthors)
                    {
                        if (!favouriteAuthor.CurrentlyAdded)
                        {
                            if (favouriteAuthor.Id == selectedAuthorId)
                            {
                                comboBox.SelectionChanged -= Company_SelectionChanged;
                                viewModel.FavouriteAuthors.Where(x => x.Id == favouriteAuthor.Id).First().HasChanged = true;
                                comboBox.SelectionChanged += Company_SelectionChanged;
                            }
                        }
                        else
                        {
                            comboBox.SelectionChanged -= Company_SelectionChanged;
                            viewModel.FavouriteAuthors.Where(x => x.Id == favouriteAuthor.Id).First().CurrentlyAdded = false;
                            comboBox.SelectionChanged += Company_SelectionChanged;
                        }
                    }
                }
            }
        }
    }
}
