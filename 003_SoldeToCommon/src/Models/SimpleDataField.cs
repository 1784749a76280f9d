using SoldeTo.Common.Models.ViewModels;

namespace SoldeTo.Common.Models
{
    /// <summary>
    /// A data field taken from a tagged content control: its name (the control's title), the value
    /// the user edits, and the kind of input it shows.
    /// </summary>
    public class SimpleDataField : ViewModelBase, IDataField
    {
        private string _value;

        public string Name { get; set; }
        public DataFieldType Type { get; set; }
        public int OrderRangeStartPosition { get; set; }

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                OnPropertyRaised("Value");
            }
        }

        public SimpleDataField(string name, string value, DataFieldType type)
        {
            Name = name;
            Value = value;
            Type = type;
        }
    }
}
