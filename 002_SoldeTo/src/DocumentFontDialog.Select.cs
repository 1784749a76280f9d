using System.Windows.Controls;
using Microsoft.Office.Interop.Word;

namespace SoldeTo
{
	public partial class DocumentFontDialog
	{
		/// <summary>
		/// The font of the active document's Normal style, or Calibri when there is none.
		/// </summary>
		private string GetFontToSelect()
		{
			string name = NormalStyle()?.Font.Name;
			return string.IsNullOrEmpty(name) ? DEFAULT_FONT : name;
		}

		/// <summary>
		/// Fills the size list with the whole sizes from 6 to 14 and returns the Normal style's
		/// size when it is one of them, else 11.
		/// </summary>
		private int GetSizeToSelect()
		{
			for (int size = MIN_SIZE; size <= MAX_SIZE; size++)
				SizeComboBox.Items.Add(new ComboBoxItem { Content = size.ToString() });

			float? normalSize = NormalStyle()?.Font.Size;
			if (normalSize.HasValue && normalSize.Value == (int)normalSize.Value && normalSize.Value >= MIN_SIZE && normalSize.Value <= MAX_SIZE)
				return (int)normalSize.Value;
			return DEFAULT_SIZE;
		}

		private static Style NormalStyle()
		{
			Document document = ThisAddIn.Instance.Application.Documents.Count > 0 ? ThisAddIn.Instance.Application.ActiveDocument : null;
			object normal = WdBuiltinStyle.wdStyleNormal;
			return document?.Styles[normal];
		}
	}
}
