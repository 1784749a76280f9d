/*
 * Holds a language's Office language ID together with its internal and display names.
 */
namespace SoldeTo.Common.MultiLanguage
{
	using Microsoft.Office.Core;

	public class MLanguage
	{
		public MsoLanguageID Id { get; set; }

		public string Name { get; set; }

		public string DisplayName { get; set; }
	}
}
