/*
 * A WPF window for choosing the current author from the authors a web API returns, and for marking
 * or unmarking favorites. Construction loads the combo box, the favorites grid and the name-keyed
 * lookup first, then fetches the current author object and shows the entry whose Id matches. The
 * selection handlers set currentAuthorData and the shown name. The favorite box and the grid's
 * remove box change IsFavorite on the AuthorData objects shared by the lookup and the grid list.
 * OK sends every favorite flag and then the selected author id before closing, while Cancel closes
 * without a request.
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
    /// Interaction logic for CurrentAuthor.xaml
    /// </summary>
    public partial class CurrentAuthor : VelvirenWindow
    {
        /// <summary>
        /// Author record filled from a GetAuthors entry; FullName "First Last, Title" doubles as
        /// the display text and the lookup key.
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
        /// Filled only by a selection in the combo box or the favorites grid; while it is null, OK
        /// sends no author id.
        /// </summary>
        AuthorData currentAuthorData = null;

        /// <summary>
        /// One author's data together with its ComboBoxItem and the name it is stored under.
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
            /// Linear, case-sensitive lookup by name that returns the first hit or null.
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
                    // Always appends after setting the name, so a repeated full name leaves a
                    // second entry that get cannot reach.
                    value.name = i;
                    all_sections.Add(value);
                }
            }
        }


        /// <summary>
        /// Replaced on every SetListOfAuthors call; handlers find authors through it by the
        /// displayed full name.
        /// </summary>
        ComboBoxItemByNameClass AllComboBoxItemByName;
        public CurrentAuthor()
        {
            AllComboBoxItemByName = new ComboBoxItemByNameClass();
            InitializeComponent();
            // Loading comes first, because the current author is found by comparing ids against
            // the loaded entries.
            SetListOfAuthors();

            string authKeyString = AdminPanelWebApi.GetAuthKey();
            if (!String.IsNullOrWhiteSpace(authKeyString))
            {
                var client = new RestClient(ConfigSettings.WebApiUrl);
                var request = new RestRequest("api/WebApi/GetCurrentAuthor" + "?authKey=" + authKeyString);
                // A missing body is turned into an empty string, which deserializes to null and
                // then gives status 0 on the next line.
                var result = JsonConvert.DeserializeObject<JObject>(client.Execute(request).Content ?? "");
                int statusCode = result != null ? result["StatusCode"].ToObject<Int32>() : 0;
                if (statusCode == 200)
                {
                    var data = result["Data"];
                    // Here Data is an object, and Count() counts its properties, so an empty
                    // object skips the match.
                    if (data.Count() > 0)
                    {
                        // The Id is read from the returned object. Nothing catches a missing or
                        // non-numeric Id, so that throws out of the constructor.
                        int currentAuthorId = Convert.ToInt32(data["Id"].ToString());
                        // Every entry is checked, so with duplicate ids the last match sets the
                        // name and box; currentAuthorData is left null.
                        foreach (ComboBoxItemClass cb in AllComboBoxItemByName.all_sections)
                        {
                            if (currentAuthorId == cb.authorData.Id)
                            {
                                currentAuthorFavorite.IsChecked = cb.authorData.IsFavorite;
                                currentAuthorName.Text = cb.authorData.FullName;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Empties the combo box and the lookup, then requests type 0 authors. Only on status 200
        /// with a non-empty Data array does it create one ComboBoxItem and lookup entry per author
        /// and bind the favorites list to the grid. Otherwise the grid's ItemsSource is not
        /// assigned.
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
                int statusCode = result != null ? result["StatusCode"].ToObject<Int32>() : 0;
                if (statusCode == 200)
                {
                    var data = result["Data"];
                    // An empty Data array has no children, so the loop and the grid binding are
                    // skipped.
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
                            // Values are converted from their text form, and a bad or missing
                            // field throws uncaught.
                            cb.authorData.Id = Convert.ToInt32(token["Id"].ToString());
                            cb.authorData.FirstName = token["FirstName"].ToString();
                            cb.authorData.LastName = token["LastName"].ToString();
                            cb.authorData.JobTitle = token["JobTitle"].ToString();
                            cb.authorData.IsFavorite = Convert.ToBoolean(token["IsFavorite"].ToString());
                            cb.authorData.IsEditable = Convert.ToBoolean(token["IsEditable"].ToString());
                            cb.authorData.IsPublic = Convert.ToBoolean(token["IsPublic"].ToString());
                            // For names "First" and "Last" with title "Title", the result is
                            // "First Last, Title", which the selection handler later reads back
                            // from the ComboBoxItem.
                            cb.authorData.FullName = cb.authorData.FirstName + " " + cb.authorData.LastName + ", " + cb.authorData.JobTitle;
                            cb.cbi.Content = cb.authorData.FullName;
                            AuthorsList.Items.Add(cb.cbi);
                            if (cb.authorData.IsFavorite)
                            {
                                // These are the same instances stored in the lookup, so later
                                // favorite changes apply to both.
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
        /// Sends GetSetIsFavorite once per loaded author, with the flag written as True or False,
        /// then GetSetCurrentAuthorId if an author was selected. Results are ignored, and the
        /// window closes whether or not an auth key exists.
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
                    var req = new RestRequest("api/WebApi/GetSetCurrentAuthorId" + "?authKey=" + authKeyString + "&authorId=" + currentAuthorData.Id.ToString());
                    var res = client.Execute(req);
                }
            }
            this.Close();
        }

        /// <summary>
        /// Closes without contacting the API, so favorite toggles in this window are not sent.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Goes from the selected ComboBoxItem's text back to the lookup entry for that full name.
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
        /// The clicked CheckBox's DataContext is the AuthorData of its grid row. That author loses
        /// the favorite flag and leaves the grid list, and the favorite box is unchecked when that
        /// author is the one on display.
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
                    // Resetting ItemsSource to null and then to the same List forces the grid to
                    // redraw, since a List does not notify the grid of changes.
                    FavoriteAuthorsDataGrid.ItemsSource = null;
                    FavoriteAuthorsDataGrid.ItemsSource = favoritedSections;
                }
            }
        }

        /// <summary>
        /// Ignores selections while the current column is the first one (DisplayIndex 0) or unset.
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
        /// Finds the author by the text in currentAuthorName and toggles the favorite flag, keeping
        /// the grid list in step by adding or removing the same object. When no entry has that
        /// name, nothing changes.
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
