/*
 * Builds the nodes of the scheme tree. A top node holds one list of schemes and categories as
 * given, and a category holds its schemes and nested categories, with Items as the children a tree
 * view reads. Expanding or collapsing a whole branch starts at SetGeneralIsExpanded, which sets
 * the node's own flag and then recurses into every category below it. Schemes are skipped, since
 * they have no expansion state here.
 */
using SoldeTo.Windows.ParagraphNumbering.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SoldeTo.Windows.ParagraphNumbering
{
    /// <summary>
    /// A top node of the scheme tree (Active Document, Personal, Favorite, Firm, Default): its
    /// schemes and categories in one list.
    /// </summary>
    public class ParagraphNumberingSchemeType : ObservableModel, IExpandable
    {
        private IList<object> paragraphNumberingSchemesOrCategories;
        private bool isExpanded;

        public ParagraphNumberingSchemeType(string name, IList<object> paragraphNumberingSchemesOrCategories)
        {
            Name = name;
            // Stored as given, without a copy and without a change event.
            this.paragraphNumberingSchemesOrCategories = paragraphNumberingSchemesOrCategories;
        }

        public string Name { get; }
        public bool IsDefault { get; set; }
        public IList<object> ParagraphNumberingSchemesOrCategories
        {
            get => paragraphNumberingSchemesOrCategories;
            // Raises both names because Items only returns this list, so a binding on Items would
            // otherwise not see the replacement.
            set { Set(ref paragraphNumberingSchemesOrCategories, value); OnPropertyChanged(nameof(Items)); }
        }
        /// <summary>The tree's children.</summary>
        public IList<object> Items => ParagraphNumberingSchemesOrCategories;
        public bool IsExpanded { get => isExpanded; set => Set(ref isExpanded, value); }

        public void SetGeneralIsExpanded(bool value)
        {
            IsExpanded = value;
            // Only category entries are followed; OfType skips the schemes in the mixed list.
            foreach (var category in Items.OfType<ParagraphNumberingSchemeCategory>())
                category.SetGeneralIsExpanded(value);
        }

        public override string ToString() => Name;
    }

    /// <summary>
    /// A folder of the scheme tree: its schemes and nested categories. Items is the order the tree
    /// shows them in.
    /// </summary>
    public class ParagraphNumberingSchemeCategory : ObservableModel, IExpandable
    {
        private ObservableCollection<object> items;
        private bool isExpanded;

        public ParagraphNumberingSchemeCategory(string name, ObservableCollection<ParagraphNumberingScheme> paragraphNumberingSchemes,
            ObservableCollection<ParagraphNumberingSchemeCategory> nestedParagraphNumberingSchemeCategory = null)
        {
            Name = name;
            ParagraphNumberingSchemes = paragraphNumberingSchemes;
            NestedParagraphNumberingSchemeCategory = nestedParagraphNumberingSchemeCategory ?? new ObservableCollection<ParagraphNumberingSchemeCategory>();
            // Nested categories come first, then schemes. The new ObservableCollection copies both
            // sequences once, so later additions to ParagraphNumberingSchemes or
            // NestedParagraphNumberingSchemeCategory do not appear in Items. A null scheme
            // collection makes Concat throw.
            items = new ObservableCollection<object>(NestedParagraphNumberingSchemeCategory.Cast<object>().Concat(ParagraphNumberingSchemes));
        }

        public string Name { get; }
        public ObservableCollection<ParagraphNumberingScheme> ParagraphNumberingSchemes { get; }
        public ObservableCollection<ParagraphNumberingSchemeCategory> NestedParagraphNumberingSchemeCategory { get; }
        public ObservableCollection<object> Items { get => items; set => Set(ref items, value); }
        public bool IsExpanded { get => isExpanded; set => Set(ref isExpanded, value); }

        public void SetGeneralIsExpanded(bool value)
        {
            IsExpanded = value;
            // Recurses through the nested collection, not Items, so replacing Items does not
            // change which categories get the flag.
            foreach (var category in NestedParagraphNumberingSchemeCategory)
                category.SetGeneralIsExpanded(value);
        }

        public override string ToString() => Name;
    }
}
