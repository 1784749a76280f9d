/*
 * Carries one name-suffix entry with its display text, language id, optional display order and
 * audit fields. Every member is optional on input, and the nullable DisplayOrder lets a missing
 * order stay null rather than zero.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
	[DataContract(Name = "SuffixData", Namespace = TransportConstants.DefaultNamespace)]
	public class SuffixData : TransportDataObject
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string Id { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string DisplayValue { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string LanguageId { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public int? DisplayOrder { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string LastEditId { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string LastEditDateTime { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string CreateDateTime { get; set; }

		/// <summary>
		/// UpdateAction travels as free text, and this class places no limit on its value.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public string UpdateAction { get; set; }
	}
}
