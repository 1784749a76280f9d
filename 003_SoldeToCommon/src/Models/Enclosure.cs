/*
 * Holds the singular and plural wording for an enclosure.
 */
namespace SoldeTo.Common.Models
{
	public class Enclosure
	{
		public string SingularValue { get; set; }

		public string PluralValue { get; set; }
	}
}
