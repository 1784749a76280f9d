/*
 * Holds author and assistant ids; their office location ids are nullable and can be unset.
 */
namespace SoldeTo.Common.Models
{
	public class CurrentUsers
	{
		public int AuthorId { get; set; }

		public int AssistantId { get; set; }

		public int? AuthorOfficeLocationId { get; set; }

		public int? AssistantOfficeLocationId { get; set; }
	}
}
