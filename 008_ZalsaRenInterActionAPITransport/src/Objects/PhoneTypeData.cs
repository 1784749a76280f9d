/*
 * Defines the serialized shape of a phone type record. All members share Order 1, so they are
 * written alphabetically after any members inherited from TransportDataObject.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
	[DataContract(Name = "PhoneTypeData", Namespace = TransportConstants.DefaultNamespace)]
	public class PhoneTypeData : TransportDataObject
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string Id { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string Name { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public bool? IsActive { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public int? WeightedOrder { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string UpdateAction { get; set; }

		/// <summary>
		/// This is the only non-nullable member here, so an absent element leaves it false, the
		/// same as an explicit false.
		/// </summary>
		[DataMember(Order = 1)]
		public bool IsSystem { get; set; }
	}
}
