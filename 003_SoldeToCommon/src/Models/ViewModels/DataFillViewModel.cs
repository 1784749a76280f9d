/*
 * Sorts the pane's fields by kind into five observable collections, so adding or removing an item
 * updates the bound list at once. Only ShowingQuestions raises a property change; replacing a
 * whole collection raises none.
 */
using System.Collections.ObjectModel;

namespace SoldeTo.Common.Models.ViewModels
{
    /// <summary>
    /// What the data-fill pane shows: the document's fields, and its questions when ShowingQuestions
    /// is set.
    /// </summary>
    public class DataFillViewModel : ViewModelBase
    {
        private bool _showingQuestions;

        public ObservableCollection<SimpleDataField> DataFields { get; set; } = new ObservableCollection<SimpleDataField>();
        public ObservableCollection<DropdownField> DropdownFields { get; set; } = new ObservableCollection<DropdownField>();
        public ObservableCollection<ConditionalDataField> Questions { get; set; } = new ObservableCollection<ConditionalDataField>();
        public ObservableCollection<IntegerConditionalDataField> IntegerQuestions { get; set; } = new ObservableCollection<IntegerConditionalDataField>();
        public ObservableCollection<PromptOrSpecialCharacterDataField> PromptAndSpecialCharacterFields { get; set; } = new ObservableCollection<PromptOrSpecialCharacterDataField>();

        public bool ShowingQuestions
        {
            get
            {
                return _showingQuestions;
            }
            set
            {
                _showingQuestions = value;
                // The name is passed as a literal string, so renaming the property means changing
                // this text too, or bound views stop updating.
                OnPropertyRaised("ShowingQuestions");
            }
        }
    }
}
