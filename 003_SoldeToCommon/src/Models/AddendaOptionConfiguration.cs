/*
 * Describes an addenda option: which configuration applies, a paragraph numbering level and a
 * preceding numbered Word paragraph.
 */
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Common.Models
{
	public class AddendaOptionConfiguration
	{
		public AddendaConfigurationEnum ConfigurationId { get; set; }

		public string ParagraphNumberingLevel { get; set; }

		public Paragraph PrecedingNumericParagraph { get; set; }

		public AddendaOptionConfiguration()
		{
			// Starting at None lets an unconfigured instance be told apart from any chosen
			// configuration.
			ConfigurationId = AddendaConfigurationEnum.None;
		}
	}
}
