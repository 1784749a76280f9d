using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SoldeTo.Util;

namespace SoldeTo.Windows.WordDa.Library
{
    /// <summary>
    /// Picks a clause of a clause library (its flat WordprocessingML): the groups as a tree with
    /// their clauses, or only the clauses of one group when a group path is given. UpdateActiveDocument
    /// brings the library's data-fill questions into the active document.
    /// </summary>
    public partial class VelvirenWordDaLibraryClauseInsertionWindow : VelvirenWindow
    {
        private readonly string clauseLibraryXml;

        public List<Clause> SelectedClauses { get; } = new List<Clause>();

        public VelvirenWordDaLibraryClauseInsertionWindow(string clauseLibraryXml, bool allowMultipleSelection, string clauseName, bool unformatted, List<string> groupNames)
        {
            InitializeComponent();
            this.clauseLibraryXml = clauseLibraryXml;
            Unformatted.IsChecked = unformatted;

            List<ClauseGroup> groups = new ClauseLibraryHelper(clauseLibraryXml).GetAllClauseGroups();
            if (groupNames != null)
            {
                ClauseGroup group = null;
                foreach (string name in groupNames)
                {
                    group = groups?.FirstOrDefault(g => g.Id == name);
                    groups = group?.NestedClauseGroups;
                }
                if (group != null)
                    AddClauses(ClauseTree.Items, group, clauseName);
            }
            else
            {
                AddGroups(ClauseTree.Items, groups, clauseName);
            }
        }

        private static void AddGroups(ItemCollection items, List<ClauseGroup> groups, string clauseName)
        {
            foreach (var group in groups ?? new List<ClauseGroup>())
            {
                var item = new TreeViewItem { Header = group.Id };
                AddGroups(item.Items, group.NestedClauseGroups, clauseName);
                AddClauses(item.Items, group, clauseName);
                items.Add(item);
            }
        }

        private static void AddClauses(ItemCollection items, ClauseGroup group, string clauseName)
        {
            foreach (var clause in group.Clauses)
                items.Add(new TreeViewItem { Header = clause.Name, Tag = clause, IsSelected = clause.Name == clauseName });
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (!((ClauseTree.SelectedItem as TreeViewItem)?.Tag is Clause clause))
                return;
            SelectedClauses.Add(clause);
            Close();
        }

        /// <summary>
        /// Merges the library's question files (document properties in pieces) into those of the
        /// active document; a question of the same id takes the library's definition.
        /// </summary>
        public void UpdateActiveDocument() => WordDaLibrary.UpdateActiveDocument(clauseLibraryXml);
    }
}
