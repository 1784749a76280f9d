using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using SoldeTo.Windows.ParagraphNumbering.Model.Enums;
using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.Windows.ParagraphNumbering
{
    /// <summary>
    /// A paragraph numbering scheme: up to nine levels that become one Word list template with a
    /// linked paragraph style per level (and continuation styles). Exported and imported as JSON
    /// with the fields below; the [JsonIgnore] ones are the state of the scheme in this session.
    /// </summary>
    public class ParagraphNumberingScheme : ObservableModel
    {
        private string displayName;
        private bool isSchemeFavorite, isSelected;

        [JsonConstructor]
        public ParagraphNumberingScheme()
        {
        }

        public ParagraphNumberingScheme(string name, string displayName, List<ParagraphNumberingLevel> paragraphNumberingLevels, string description = "",
            bool createContinuationParagraphStyles = true, string baseStyleName = null)
        {
            Name = name;
            DisplayName = displayName;
            ParagraphNumberingLevels = paragraphNumberingLevels;
            Description = description;
            CreateContinuationParagraphStyles = createContinuationParagraphStyles;
            BaseStyleName = baseStyleName;
        }

        /// <summary>Short name; the list template and the level styles are named after it.</summary>
        public string Name { get; set; }
        public string DisplayName { get => displayName; set => Set(ref displayName, value); }
        public string Description { get; set; }
        /// <summary>Style the level styles are based on; null or missing means the standard style.</summary>
        public string BaseStyleName { get; set; }
        /// <summary>Level styles are named prefix + level ("H2") when set, else Name + "_L" + level.</summary>
        public string RootStylePrefix { get; set; }
        /// <summary>Level styles carry the alias prefix + level as a Word alias when set.</summary>
        public string StyleAliasPrefix { get; set; }
        /// <summary>When read back from a document, keep only the values that differ from the base style.</summary>
        public bool SyncOnlyDifferences { get; set; }
        public bool CreateContinuationParagraphStyles { get; set; } = true;
        public List<ParagraphNumberingLevel> ParagraphNumberingLevels { get; set; } = new List<ParagraphNumberingLevel>();

        [JsonIgnore] public bool ForShow { get; set; }
        [JsonIgnore] public bool Changed { get; set; }
        [JsonIgnore] public bool? HasLinkedStyles { get; set; }
        [JsonIgnore] public bool IsAddedToDocument { get; set; }
        [JsonIgnore] public bool IsApplied { get; set; }
        [JsonIgnore] public bool IsSchemeFavorite { get => isSchemeFavorite; set => Set(ref isSchemeFavorite, value); }
        [JsonIgnore] public bool IsSelected { get => isSelected; set => Set(ref isSelected, value); }
        [JsonIgnore] public TreeViewStartLocation TreeStartLocation { get; set; }
        /// <summary>The document list template still to be read into this scheme.</summary>
        [JsonIgnore] public ListTemplate ToSync { get; set; }
        /// <summary>The scheme as last read from its list template.</summary>
        [JsonIgnore] public ParagraphNumberingScheme OriginalScheme { get; set; }

        /// <summary>A deep copy through the scheme's JSON form: same values, no session state.</summary>
        public ParagraphNumberingScheme Clone()
        {
            var clone = JsonConvert.DeserializeObject<ParagraphNumberingScheme>(JsonConvert.SerializeObject(this));
            clone.TreeStartLocation = TreeStartLocation;
            return clone;
        }

        /// <summary>
        /// A scheme of nine arabic levels "1.", "2."... stepping 0.5 in per level with a 0.5 in
        /// hanging indent, for list templates no known scheme matches; their own levels are read
        /// into it afterwards.
        /// </summary>
        public static ParagraphNumberingScheme CreateNew(string name, string displayName)
        {
            var levels = Enumerable.Range(1, 9).Select(i => new ParagraphNumberingLevel(i, $"%{i}.", WdListNumberStyle.wdListNumberStyleArabic,
                new ParagraphFormat(0f, 8f, null, 0f, 0.5f * (i - 1), 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false,
                    WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                0.5f * i, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0.5f * (i - 1), 1, TrailingCharacter.TAB)).ToList();
            return new ParagraphNumberingScheme(name, displayName, levels);
        }

        public override string ToString() => DisplayName ?? Name;
    }
}
