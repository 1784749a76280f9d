/*
 * Holds a named text value for a prompt or special character, optionally multi-line. It raises
 * change notices when Value or its order position changes.
 */
using SoldeTo.Common.Language;
using SoldeTo.Common.Models.ViewModels;

namespace SoldeTo.Common.Models
{
	public class PromptOrSpecialCharacterDataField : ViewModelBase, IDataField
	{
		private string _value;

		public string Name { get; set; }

		public bool MultiLine { get; set; }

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
		/// This public backing property raises no notice when set directly; only
		/// OrderRangeStartPosition raises one, under the name "Order".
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

		public PromptOrSpecialCharacterDataField(string name, bool multiLine = false)
		{
			Name = name;
			Value = string.Empty;
			MultiLine = multiLine;
		}
	}
}
