using System.ComponentModel;

namespace SoldeTo.Common.Models.ViewModels
{
    /// <summary>
    /// Base of the bindable models: raises PropertyChanged for a named property.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyRaised(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
