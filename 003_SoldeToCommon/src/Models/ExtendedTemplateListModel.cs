/*
 * Extends the typed template entry with a category, description, list position and a separate
 * ViewAsType that picks its label.
 */
namespace SoldeTo.Common.Models
{
	public class ExtendedTemplateListModel : TypedTemplateListModel
	{
		public string Category { get; set; }

		public string Description { get; set; }

		public TemplateType ViewAsType { get; set; }

		public int Position { get; set; }

		/// <summary>
		/// This switches on ViewAsType, not on the inherited Type. For Custom with Category "Legal"
		/// and DisplayName "Contract", the result is the Other label followed by ": Legal:
		/// Contract". An empty Category drops the middle part, and any value not listed returns
		/// DisplayName alone.
		/// </summary>
		public override string ToString()
		{
			string s = string.Empty;
			switch (ViewAsType)
			{
				case TemplateType.BlankDocument:
					s = SoldeTo.Common.Language.LanguageManager.GetTranslation(1, "Blank Document");
					break;
				case TemplateType.Letter:
					s = SoldeTo.Common.Language.LanguageManager.GetTranslation(43, "Letter");
					break;
				case TemplateType.Fax:
					s = SoldeTo.Common.Language.LanguageManager.GetTranslation(45, "Fax");
					break;
				case TemplateType.Memo:
					s = SoldeTo.Common.Language.LanguageManager.GetTranslation(44, "Memo");
					break;
				case TemplateType.Envelope:
					s = SoldeTo.Common.Language.LanguageManager.GetTranslation(46, "Envelope");
					break;
				case TemplateType.Labels:
					s = SoldeTo.Common.Language.LanguageManager.GetTranslation(47, "Labels");
					break;
				case TemplateType.Custom:
					{
						s = SoldeTo.Common.Language.LanguageManager.GetTranslation(185, "Other");
						if (!string.IsNullOrEmpty(Category))
						{
							s = s + ": " + Category;
						}
						break;
					}
				default:
					{
						return DisplayName;
					}
			}
			return s + ": " + DisplayName;
		}
	}
}
