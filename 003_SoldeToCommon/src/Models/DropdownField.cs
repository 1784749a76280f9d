/*
 * Models a one- or two-level dropdown field whose options come from a shared list of DropdownDTO
 * entries. GetOptions finds the matching entry and copies its labels and children into Options.
 * AddNoneOptionToParentsWithSingleChildren then pads single-child parents with an empty first
 * choice, which the FirstLevelItem setter relies on to preselect the lone real child. The selected
 * items and Options are kept out of JSON, while ids and values are serialized.
 */
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Models.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SoldeTo.Common.Models
{
    public class DropdownField : ViewModelBase, IDataField
    {
        private DropdownDTO firstLevelItem;
        private DropdownDTO secondLevelItem;
    
        public string ParentLabel { get; set; }
        public string ChildLabel { get; set; }

        public Visibility VisibilityStatus
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ChildLabel))
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }
        public string Id { get; set; }
        public string FirstLevelValue { get; set; }

        public string SecondLevelValue { get; set; }

        public string AlternativeId { get; set; }

        [JsonIgnore]
        public DropdownDTO FirstLevelItem
        {
            get { return firstLevelItem;  }
            set
            {
                firstLevelItem = value;
                // A padded parent has exactly two children, the first with an empty ParentLabel,
                // so the real child at index 1 is selected. A null ParentLabel does not match
                // string.Empty and selects nothing.
                if(value?.Children?.Count == 2)
                {
                    if (value?.Children[0].ParentLabel == string.Empty)
                    {
                        SecondLevelItem = value.Children[1];
                    }
                }
            }
        }

        [JsonIgnore]
        public DropdownDTO SecondLevelItem
        {
            get { return secondLevelItem; }
            set
            {
                secondLevelItem = value;
                OnPropertyRaised("SecondLevelItem");
            }
        }

        /// <summary>
        /// With AlternativeId "A1" and ParentLabel "Client", the result is "A1"; a blank
        /// AlternativeId gives "Client".
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrWhiteSpace(AlternativeId))
            {
                return AlternativeId;
            }

            return ParentLabel;
        }

        public bool IsMultiLevel { get; set; }

        [JsonIgnore]
        public List<DropdownDTO> Options { get; set; }

        public string Name
        {
            get
            {
                return ParentLabel;
            }
        }


        public int OrderRangeStartPosition { get; set; }

        public void GetOptions(List<DropdownDTO> allDropdowns)
        {
            if (this.Id != null && allDropdowns != null)
            {
                // Both sides are trimmed before comparing, so an Id of " 5 " matches an entry
                // whose Id text is "5".
                DropdownDTO secondLevelField = allDropdowns.FirstOrDefault(x => x.Id.ToString() == this.Id.Trim() || x.AlternativeId?.Trim() == this.Id.Trim());

                // When Answer File does not have an ID, but Label is available, we should get the LabelId from templatefields
                if (secondLevelField == null)
                {
                    secondLevelField = allDropdowns.FirstOrDefault(x => x.ParentLabel == this.Id.Trim());
                }

                if (secondLevelField != null)
                {
                    this.ParentLabel = secondLevelField.ParentLabel;
                    this.ChildLabel = secondLevelField.ChildLabel;
                    // ToList gives Options its own list, so adding or removing options leaves the
                    // source entry's Children list as it was.
                    this.Options = secondLevelField.Children.ToList();
                    this.IsMultiLevel = this.Options.Any(x => x.Children != null && x.Children.Count > 0);
                }
            }
        }

        public void AddNoneOptionToParentsWithSingleChildren()
        {
            if (this.Options != null)
            {
                // Call this only after GetOptions has filled Options. A parent with one child gets
                // an empty-label entry at index 0 of its Children list, raising the count to 2. A
                // second call therefore skips that parent and adds no extra placeholder.
                foreach (DropdownDTO cc in this.Options.Where(x => x.Children != null && x.Children.Count == 1))
                {
                    cc.Children.Insert(0, new DropdownDTO() { ParentLabel = string.Empty });
                }
            }
        }
    }
}
