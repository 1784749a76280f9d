/*
 * A WPF window that lets the user choose the current assistant from the authors a web API returns,
 * and mark or unmark authors as favorites. The constructor first loads the list into the combo
 * box, the favorites grid and a name-keyed lookup through SetListOfAuthors, then asks the API for
 * the current assistant id and shows the matching author. The selection handlers set
 * currentAuthorData, the shown name and the favorite box. The favorite handlers flip IsFavorite on
 * the AuthorData objects that the lookup and the grid list share, then rebind the grid. Nothing
 * reaches the server until OK, which sends every author's favorite flag and then the chosen
 * assistant id; Cancel only closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeTo.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace SoldeTo.VSTOAuthor
{
    /// <summary>
    /// Interaction logic for CurrentAssistant.xaml
    /// </summary>
    public partial class CurrentAssistant : VelvirenWindow
    {
        /// <summary>
        /// One author parsed from a GetAuthors entry; FullName is built as "First Last, Title" and
        /// is both the text shown in the combo box and the key used to find the author again.
        /// </summary>
        public class AuthorData
        {
            public int Id { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string JobTitle { get; set; }
            public string FullName { get; set; }
            public bool IsFavorite { get; set; }
            public bool IsPublic { get; set; }
            public bool IsEditable { get; set; }
        }

        /// <summary>
        /// Set only by a combo box or favorites grid selection, not by the constructor, so OK sends
        /// an assistant id only after the user picks someone.
        /// </summary>
        AuthorData currentAuthorData = null;

        /// <summary>
        /// Ties one author's data to the ComboBoxItem that displays it, under the name key that the
        /// indexer stamps on it.
        /// </summary>
        public class ComboBoxItemClass
        {
            public string name;
            public ComboBoxItem cbi;
            public AuthorData authorData;
        }
        public class ComboBoxItemByNameClass
        {
            public List<ComboBoxItemClass> all_sections = new List<ComboBoxItemClass>();

            /// <summary>
            /// Lookup by exact, case-sensitive string equality in a linear scan; get returns the
            /// first match or null.
            /// </summary>
            public ComboBoxItemClass this[string i]
            {
                get
                {
                    foreach (ComboBoxItemClass cb in all_sections)
                    {
                        if (i == cb.name)
                        {
                            return cb;
                        }
                    }
                    return null;
                }
                set
                {
                    // The setter never replaces an entry: it stamps the key and appends, so
                    // storing the same full name twice keeps both, and get then only ever finds
                    // the first.
                    value.name = i;
                    all_sections.Add(value);
                }
            }
        }


        /// <summary>
        /// Rebuilt by SetListOfAuthors; every handler resolves authors here by full name.
        /// </summary>
        ComboBoxItemByNameClass AllComboBoxItemByName;
        public CurrentAssistant()
        {
            AllComboBoxItemByName = new ComboBoxItemByNameClass();
            InitializeComponent();
            // The list must be loaded before the current assistant is looked up, because the id is
            // matched against the loaded entries.
            SetListOfAuthors();

            string authKeyString = AdminPanelWebApi.GetAuthKey();
            if (!String.IsNullOrWhiteSpace(authKeyString))
            {
                var client = new RestClient(ConfigSettings.WebApiUrl);
                var request = new RestRequest("api/WebApi/GetCurrentAssistantId" + "?authKey=" + authKeyString);
                // A null body becomes an empty string, which deserializes to null; the next line
                // turns that into status 0, so nothing more is done.
                var result = JsonConvert.DeserializeObject<JObject>(client.Execute(request).Content ?? "");
                int statusCode = result == null ? 0 : result["StatusCode"].ToObject<Int32>();
                if (statusCode == 200)
                {
                    var data = result["Data"];
                    try
                    {
                        // Data is expected to hold the bare id. A value that does not convert
                        // throws, and the empty catch swallows it, leaving the name and favorite
                        // box unchanged.
                        int currentAuthorId = Convert.ToInt32(data.ToString());
                        // The scan does not stop at the first match, so if ids repeat, the last
                        // matching entry is the one shown.
                        foreach (ComboBoxItemClass cb in AllComboBoxItemByName.all_sections)
                        {
                            if (currentAuthorId == cb.authorData.Id)
                            {
                                currentAuthorFavorite.IsChecked = cb.authorData.IsFavorite;
                                currentAuthorName.Text = cb.authorData.FullName;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

        }

        /// <summary>
        /// Clears the combo box and the lookup, then fetches type 0 authors with the stored auth
        /// key. On status 200 with a non-empty Data array, it adds one ComboBoxItem and one lookup
        /// entry per author and binds the favorites to the grid. With no key, another status or no
        /// data, the combo box stays empty and the grid's ItemsSource is not assigned.
        /// </summary>
        private void SetListOfAuthors()
        {
            AuthorsList.Items.Clear();
            AuthorsList.SelectedItem = null;
            AllComboBoxItemByName = new ComboBoxItemByNameClass();
            string authKeyString = AdminPanelWebApi.GetAuthKey();
            if (!String.IsNullOrWhiteSpace(authKeyString))
            {
                var client = new RestClient(ConfigSettings.WebApiUrl);
                var request = new RestRequest("api/WebApi/GetAuthors" + "?authKey=" + authKeyString + "&type=0");
                var result = JsonConvert.DeserializeObject<JObject>(client.Execute(request).Content ?? "");
                int statusCode = result == null ? 0 : result["StatusCode"].ToObject<Int32>();
                if (statusCode == 200)
                {
                    var data = result["Data"];
                    // Count() counts the children of the Data token, so an empty array skips both
                    // the loop and the grid binding.
                    if (data.Count() > 0)
                    {
                        var jsonArray = data.Value<JArray>();
                        List<JToken> all_companies = jsonArray.ToList();
                        List<AuthorData> favoriteAuthors = new List<AuthorData>();
                        foreach (JToken token in all_companies)
                        {
                            ComboBoxItemClass cb = new ComboBoxItemClass();
                            cb.authorData = new AuthorData();
                            cb.cbi = new ComboBoxItem();
                            // Each field is read as text and converted. A missing field, or a
                            // value that is not a number or true/false, throws here and is not
                            // caught.
                            cb.authorData.Id = Convert.ToInt32(token["Id"].ToString());
                            cb.authorData.FirstName = token["FirstName"].ToString();
                            cb.authorData.LastName = token["LastName"].ToString();
                            cb.authorData.JobTitle = token["JobTitle"].ToString();
                            cb.authorData.IsFavorite = Convert.ToBoolean(token["IsFavorite"].ToString());
                            cb.authorData.IsEditable = Convert.ToBoolean(token["IsEditable"].ToString());
                            cb.authorData.IsPublic = Convert.ToBoolean(token["IsPublic"].ToString());
                            // With FirstName "First", LastName "Last" and JobTitle "Title", this
                            // gives "First Last, Title", the exact text later read back from the
                            // combo box to find this entry.
                            cb.authorData.FullName = cb.authorData.FirstName + " " + cb.authorData.LastName + ", " + cb.authorData.JobTitle;
                            cb.cbi.Content = cb.authorData.FullName;
                            AuthorsList.Items.Add(cb.cbi);
                            if (cb.authorData.IsFavorite)
                            {
                                // The grid list holds the same AuthorData instances as the lookup,
                                // so a later IsFavorite change is seen through both.
                                favoriteAuthors.Add(cb.authorData);
                            }
                            AllComboBoxItemByName[cb.authorData.FullName] = cb;

                        }
                        FavoriteAuthorsDataGrid.ItemsSource = favoriteAuthors;

                    }
                }
            }
        }

        /// <summary>
        /// For each loaded author, sends one GetSetIsFavorite request carrying its current flag,
        /// which C# prints as True or False. It then sends the assistant id if one was selected.
        /// Responses are not checked, and the window closes even when there is no auth key.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            String authKeyString = AdminPanelWebApi.GetAuthKey();
            if (!String.IsNullOrWhiteSpace(authKeyString))
            {
                var client = new RestClient(ConfigSettings.WebApiUrl);
                foreach (ComboBoxItemClass cb in AllComboBoxItemByName.all_sections)
                {
                    var reqFavorite = new RestRequest("api/WebApi/GetSetIsFavorite" + "?authKey=" + authKeyString + "&authorId=" + cb.authorData.Id.ToString() + "&IsFav=" + cb.authorData.IsFavorite);
                    var resFav = client.Execute(reqFavorite);
                }

                if (currentAuthorData != null)
                {
                    var req = new RestRequest("api/WebApi/GetSetCurrentAssistantId" + "?authKey=" + authKeyString + "&assistantId=" + currentAuthorData.Id.ToString());
                    var res = client.Execute(req);
                }
            }
            this.Close();
        }

        /// <summary>
        /// Closes without any request, so favorite changes made in this window are not sent.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Finds the selected author's entry again through the full name that the ComboBoxItem
        /// displays.
        /// </summary>
        private void AuthorsListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            String fullName = (AuthorsList.SelectedValue as ComboBoxItem).Content.ToString();
            if (AllComboBoxItemByName[fullName] != null)
            {
                currentAuthorName.Text = fullName;
                currentAuthorData = AllComboBoxItemByName[fullName].authorData;
                currentAuthorFavorite.IsChecked = AllComboBoxItemByName[fullName].authorData.IsFavorite;
            }
        }

        /// <summary>
        /// Runs for a CheckBox in a favorites grid row, whose DataContext is that row's AuthorData.
        /// It clears the author's favorite flag, drops the author from the grid list, and unchecks
        /// the favorite box if that author is the one currently shown.
        /// </summary>
        private void RemoveClick(object sender, RoutedEventArgs e)
        {
            AuthorData currentAuthor = (sender as CheckBox).DataContext as AuthorData;
            if (currentAuthor != null)
            {
                ComboBoxItemClass cb = AllComboBoxItemByName[currentAuthor.FullName];
                if (cb != null && cb.authorData != null)
                {
                    List<AuthorData> favoritedSections = FavoriteAuthorsDataGrid.ItemsSource as List<AuthorData>;
                    cb.authorData.IsFavorite = false;
                    favoritedSections.Remove(cb.authorData);
                    if (currentAuthorName.Text == currentAuthor.FullName)
                    {
                        currentAuthorFavorite.IsChecked = false;
                    }
                    // Setting ItemsSource to null and back makes the grid re-read the same List,
                    // because a plain List raises no change notifications.
                    FavoriteAuthorsDataGrid.ItemsSource = null;
                    FavoriteAuthorsDataGrid.ItemsSource = favoritedSections;
                }
            }
        }

        /// <summary>
        /// Acts only when the grid's current column has a DisplayIndex above 0, so selections made
        /// in the first column do not choose an author.
        /// </summary>
        private void FavoriteAuthorSelected(object sender, SelectionChangedEventArgs e)
        {
            if (FavoriteAuthorsDataGrid.CurrentColumn != null && FavoriteAuthorsDataGrid.CurrentColumn.DisplayIndex > 0)
            {
                AuthorData currentSelection = (sender as DataGrid).SelectedValue as AuthorData;
                if (currentSelection != null)
                {
                    currentAuthorName.Text = currentSelection.FullName;
                    currentAuthorFavorite.IsChecked = currentSelection.IsFavorite;
                    currentAuthorData = currentSelection;
                }
            }
        }

        /// <summary>
        /// Looks up the author by the name shown in currentAuthorName, flips that author's flag,
        /// then adds or removes that same object in the grid list before rebinding. If the shown
        /// name matches no entry, the flag and the list stay as they are.
        /// </summary>
        private void currentAuthorFavorite_Click(object sender, RoutedEventArgs e)
        {
            ComboBoxItemClass cb = AllComboBoxItemByName[currentAuthorName.Text];
            List<AuthorData> favoritedSections = FavoriteAuthorsDataGrid.ItemsSource as List<AuthorData>;

            if (cb != null && cb.authorData != null)
            {
                cb.authorData.IsFavorite = !cb.authorData.IsFavorite;

                if (cb.authorData.IsFavorite)
                {
                    favoritedSections.Add(cb.authorData);
                }
                else
                {
                    favoritedSections.Remove(cb.authorData);
                }

                FavoriteAuthorsDataGrid.ItemsSource = null;
                FavoriteAuthorsDataGrid.ItemsSource = favoritedSections;
            }
        }

    }
}
