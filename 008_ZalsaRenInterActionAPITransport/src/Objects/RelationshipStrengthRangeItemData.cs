/*
 * Carries one named band of a relationship strength scale, with integer bounds, a display rank and
 * audit strings. Sets of these are nested in RelationshipStrengthRangeSetData.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
	[DataContract(Name = "RelationshipStrengthRangeItemData", Namespace = TransportConstants.DefaultNamespace)]
	public class RelationshipStrengthRangeItemData : TransportDataObject
	{
		[DataMember(Order = 1)]
		public string Id { get; set; }

		[DataMember(Order = 1)]
		public string Description { get; set; }

		/// <summary>
		/// Both bounds are plain ints carried as given, and an absent element reads as 0.
		/// </summary>
		[DataMember(Order = 1)]
		public int MinimumValue { get; set; }

		[DataMember(Order = 1)]
		public int MaximumValue { get; set; }

		[DataMember(Order = 1)]
		public int DisplayRank { get; set; }

		[DataMember(Order = 1)]
		public string LastEditDateTime { get; set; }

		[DataMember(Order = 1)]
		public string LastEditId { get; set; }

		[DataMember(Order = 1)]
		public string CreateDateTime { get; set; }

		[DataMember(Order = 1)]
		public string CreatedByUser { get; set; }

		[DataMember(Order = 1)]
		public string UpdateAction { get; set; }
	}
}
