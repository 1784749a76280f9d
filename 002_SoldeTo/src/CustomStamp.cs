/*
 * Holds a named, tab-indexed stamp whose Checked state raises PropertyChanged so bound views
 * refresh; Name and TabIndex change silently.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SoldeTo
{
	public class CustomStamp : INotifyPropertyChanged
	{
		private bool isChecked;

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public string Name { get; set; }

		public bool Checked
		{
			get
			{
				return isChecked;
			}
			set
			{
				isChecked = value;
				// CallerMemberName supplies "Checked" as the property name.
				OnPropertyChanged();
			}
		}

		public int TabIndex { get; set; }
	}
}
