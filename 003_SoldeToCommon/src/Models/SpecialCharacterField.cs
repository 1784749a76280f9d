/*
 * Holds a named special-character value that starts empty and notifies bound views when Value or
 * its order position changes.
 */
using SoldeTo.Common.Models.ViewModels;

namespace SoldeTo.Common.Models
{
	public class SpecialCharacterField : ViewModelBase, IDataField
	{
		private string _value;

		public string Name { get; set; }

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

		/// <summary>
		/// Setting this backing property directly raises no notice; OrderRangeStartPosition raises
		/// one under the name "Order".
		/// </summary>
		public int _orderRangeStartPosition { get; set; }

		public int OrderRangeStartPosition
		{
			get
			{
				return _orderRangeStartPosition;
			}
			set
			{
				_orderRangeStartPosition = value;
				OnPropertyRaised("Order");
			}
		}

		public SpecialCharacterField(string name)
		{
			Name = name;
			Value = string.Empty;
		}
	}
}
