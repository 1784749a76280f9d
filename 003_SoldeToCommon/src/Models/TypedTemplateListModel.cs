/*
 * Adds a template type and shows it as a LanguageManager label placed before the display name.
 */
using SoldeTo.Common.Language;

namespace SoldeTo.Common.Models
{
	public class TypedTemplateListModel : TemplateListModel
	{
		public TemplateType Type { get; set; }

		/// <summary>
		/// A Letter named "Welcome" yields the Letter label followed by ": Welcome". A type not
		/// listed returns DisplayName alone, and Custom shows no category here.
		/// </summary>
		public override string ToString()
		{
			string text = string.Empty;
			switch (Type)
			{
				case TemplateType.BlankDocument:
					text = LanguageManager.GetTranslation(1, "Blank Document");
					break;
				case TemplateType.Letter:
					text = LanguageManager.GetTranslation(43, "Letter");
					break;
				case TemplateType.Fax:
					text = LanguageManager.GetTranslation(45, "Fax");
					break;
				case TemplateType.Memo:
					text = LanguageManager.GetTranslation(44, "Memo");
					break;
				case TemplateType.Envelope:
					text = LanguageManager.GetTranslation(46, "Envelope");
					break;
				case TemplateType.Labels:
					text = LanguageManager.GetTranslation(47, "Labels");
					break;
				case TemplateType.Custom:
					text = LanguageManager.GetTranslation(185, "Other");
					break;
				default:
					return DisplayName;
			}
			return text + ": " + DisplayName;
		}
	}
}
