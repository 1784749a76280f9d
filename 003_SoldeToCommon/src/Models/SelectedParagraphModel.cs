/*
 * Captures a selected paragraph's level number, Word list type and Word range.
 */
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Common.Models
{
	public class SelectedParagraphModel
	{
		public string LevelNumber { get; set; }

		public WdListType Type { get; set; }

		public Range Range { get; set; }
	}
}
