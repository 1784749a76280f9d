using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeTo.Common;
using SoldeTo.Common.Language;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows.WordDa.Library
{
    /// <summary>
    /// For template design: lists the firm's clause libraries (WordDA templates) and inserts at
    /// the selection a content control that names a fixed clause (library, group path, clause,
    /// unformatted flag) or a fixed clause group (library, group path). Data fill later fills the
    /// control from the library. Open is false when there is no library to offer.
    /// </summary>
    public partial class VelvirenWordDaLibraryWindow : VelvirenWindow
    {
        private readonly bool fixedClauses;

        public bool Open { get; }

        public VelvirenWordDaLibraryWindow(bool fixedClauses, bool fixedClausesGroups)
        {
            InitializeComponent();
            this.fixedClauses = fixedClauses;
            Unformatted.Visibility = fixedClauses ? Visibility.Visible : Visibility.Collapsed;
            List<ClauseLibrary> libraries = WordDaLibrary.FetchClauseLibraries();
            Open = libraries.Count > 0;
            if (!Open)
            {
                new VelvirenInformationWindow(LanguageManager.GetTranslation(LanguageConstants.NoTemplatesClauseLibrary, "There are no clause libraries.")).ShowDialog();
                return;
            }
            Libraries.ItemsSource = libraries;
            Libraries.SelectedIndex = 0;
        }

        private void Libraries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClauseTree.Items.Clear();
            if (Libraries.SelectedItem is ClauseLibrary library)
                AddGroups(ClauseTree.Items, new ClauseLibraryHelper(WordDaLibrary.FetchClauseLibraryAsXml(library.Id)).GetAllClauseGroups(), "");
        }

        /// <summary>
        /// Each item's Tag is its title: "FCGroup~name" per group down the path, then for a clause
        /// "FCClause~name".
        /// </summary>
        private void AddGroups(ItemCollection items, List<ClauseGroup> groups, string path)
        {
            foreach (var group in groups ?? new List<ClauseGroup>())
            {
                string groupPath = path + "FCGroup~" + group.Id;
                var item = new TreeViewItem { Header = group.Id, Tag = groupPath };
                AddGroups(item.Items, group.NestedClauseGroups, groupPath);
                if (fixedClauses)
                {
                    foreach (var clause in group.Clauses)
                        item.Items.Add(new TreeViewItem { Header = clause.Name, Tag = groupPath + "FCClause~" + clause.Name });
                }
                items.Add(item);
            }
        }

        private void InsertButton_Click(object sender, RoutedEventArgs e)
        {
            var item = ClauseTree.SelectedItem as TreeViewItem;
            WordDaLibrary.InsertClauseReference(Libraries.SelectedItem as ClauseLibrary, item?.Tag as string, item?.Header as string, fixedClauses, Unformatted.IsChecked);
        }
    }
}
