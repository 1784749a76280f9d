/*
 * Carries one title entry with display text, language id, optional display order, audit strings
 * and an update action, matching SuffixData member for member.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
	public class TitleData : TransportDataObject
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string Id { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string DisplayValue { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string LanguageId { get; set; }

		/// <summary>
		/// Nullable, so a title without an order deserializes as null rather than 0.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public int? DisplayOrder { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string LastEditId { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string LastEditDateTime { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string CreateDateTime { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string UpdateAction { get; set; }
	}
}
