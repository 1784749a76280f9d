/*
 * Carries a named, activatable set of strength range items together with audit strings and an
 * update action. Each contained RelationshipStrengthRangeItemData is serialized inline as part of
 * the set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
	[DataContract(Name = "RelationshipStrengthRangeSetData", Namespace = TransportConstants.DefaultNamespace)]
	public class RelationshipStrengthRangeSetData : TransportDataObject
	{
		[DataMember(Order = 1)]
		public string Id { get; set; }

		[DataMember(Order = 1)]
		public string Name { get; set; }

		[DataMember(Order = 1)]
		public string Description { get; set; }

		[DataMember(Order = 1)]
		public bool IsActive { get; set; }

		/// <summary>
		/// Items are written in list order. The serializer does not sort them, so any ordering by
		/// DisplayRank is up to the sender.
		/// </summary>
		[DataMember(Order = 1)]
		public List<RelationshipStrengthRangeItemData> Items { get; set; }

		[DataMember(Order = 1)]
		public string LastEditDateTime { get; set; }

		[DataMember(Order = 1)]
		public string LastEditId { get; set; }

		[DataMember(Order = 1)]
		public string CreateDateTime { get; set; }

		[DataMember(Order = 1)]
		public string CreateId { get; set; }

		[DataMember(Order = 1)]
		public string UpdateAction { get; set; }
	}
}
