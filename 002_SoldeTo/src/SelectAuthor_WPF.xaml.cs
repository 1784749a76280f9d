/*
 * Builds the sorted author list once in the constructor and binds it; each keystroke in the filter
 * box rebinds the list to a filtered copy, and OK stores the highlighted author and closes.
 * ResultOk stays false and SelectedAuthor null until OK runs with an author selected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeTo.Common.DTOs;

namespace SoldeTo
{
    /// <summary>
    /// Picks one author from the server's author list, favourites first; the box above the list
    /// filters by name. SelectedAuthor is the choice when ResultOk.
    /// </summary>
    public partial class SelectAuthor_WPF : VelvirenWindow
    {
        private readonly List<AuthorDTO> authors;

        public bool ResultOk { get; private set; }
        public AuthorDTO SelectedAuthor { get; private set; }

        public SelectAuthor_WPF()
        {
            InitializeComponent();
            // A null reply becomes an empty list, so the window opens empty instead of failing;
            // sorting on the bool puts favourites (true) ahead of the rest.
            authors = (AdminPanelWebApi.GetAuthors() ?? new List<AuthorDTO>())
                .OrderByDescending(a => a.IsFavorite).ThenBy(a => a.DisplayName).ToList();
            AuthorList.ItemsSource = authors;
        }

        private void FilterBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string filter = FilterBox.Text.Trim();
            // An empty or blank filter brings back the full list. Otherwise matching is a
            // case-insensitive substring test on DisplayName, or on first and last name when
            // DisplayName is null: "ann" matches "Joanna Smith".
            AuthorList.ItemsSource = filter.Length == 0 ? authors
                : authors.Where(a => (a.DisplayName ?? a.FirstName + " " + a.LastName).IndexOf(filter, System.StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected, OK does nothing and the window stays open.
            if (!(AuthorList.SelectedItem is AuthorDTO author))
                return;
            SelectedAuthor = author;
            ResultOk = true;
            Close();
        }
    }
}
