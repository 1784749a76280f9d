/*
 * Carries a sponsor link between a user and a contact, scoped by a folder id, with a primary flag,
 * audit strings and an update action. All references are id strings, not nested objects.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
	[DataContract(Name = "SponsorData", Namespace = TransportConstants.DefaultNamespace)]
	public class SponsorData : TransportDataObject
	{
		[DataMember(Order = 1)]
		public string Id { get; set; }

		[DataMember(Order = 1)]
		public string UserId { get; set; }

		[DataMember(Order = 1)]
		public string ContactId { get; set; }

		[DataMember(Order = 1)]
		public string FolderId { get; set; }

		/// <summary>
		/// A plain bool, so an absent element deserializes as false and a sender must include it to
		/// mark a primary sponsor.
		/// </summary>
		[DataMember(Order = 1)]
		public bool IsPrimary { get; set; }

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
