/*
 * Describes a relationship type: the person and company pairings it is valid for, its converse
 * type, strength defaults, permission grouping and the wording used for former relationships.
 * Other relationship data is referenced only by id strings, except PermissionGrouping, which is
 * nested whole. All members have Order 1 and serialize alphabetically.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
	[DataContract(Name = "RelationshipTypeData", Namespace = TransportConstants.DefaultNamespace)]
	public class RelationshipTypeData : TransportDataObject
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
		/// Four separate flags cover each direction of pairing, so person-to-company and
		/// company-to-person are set independently.
		/// </summary>
		[DataMember(Order = 1)]
		public bool IsValidForPersonToPerson { get; set; }

		[DataMember(Order = 1)]
		public bool IsValidForPersonToCompany { get; set; }

		[DataMember(Order = 1)]
		public bool IsValidForCompanyToPerson { get; set; }

		[DataMember(Order = 1)]
		public bool IsValidForCompanyToCompany { get; set; }

		[DataMember(Order = 1)]
		public string ConverseTypeId { get; set; }

		[DataMember(Order = 1)]
		public bool IsKey { get; set; }

		[DataMember(Order = 1)]
		public string CategoryName { get; set; }

		[DataMember(Order = 1)]
		public int WeightedOrder { get; set; }

		[DataMember(Order = 1)]
		public UserGroupingData PermissionGrouping { get; set; }

		[DataMember(Order = 1)]
		public bool IsFormerAllowed { get; set; }

		/// <summary>
		/// Held as a string, unlike the int WeightedOrder above, so the serializer passes it
		/// through without numeric parsing.
		/// </summary>
		[DataMember(Order = 1)]
		public string FormerWeightedOrder { get; set; }

		[DataMember(Order = 1)]
		public int DefaultStrength { get; set; }

		/// <summary>
		/// Refers to a range item by id and is held beside the numeric DefaultStrength. This class
		/// keeps no link between the two.
		/// </summary>
		[DataMember(Order = 1)]
		public string DefaultStrengthRangeItemId { get; set; }

		[DataMember(Order = 1)]
		public string StrengthRangeSetId { get; set; }

		[DataMember(Order = 1)]
		public string CalculatedStrengthRangeSetId { get; set; }

		[DataMember(Order = 1)]
		public bool IsAvailableForCleanup { get; set; }

		[DataMember(Order = 1)]
		public string FormerName { get; set; }

		[DataMember(Order = 1)]
		public string SentenceText { get; set; }

		[DataMember(Order = 1)]
		public string FormerSentenceText { get; set; }

		[DataMember(Order = 1)]
		public string UpdateAction { get; set; }

		[DataMember(Order = 1)]
		public bool IsSystem { get; set; }
	}
}
