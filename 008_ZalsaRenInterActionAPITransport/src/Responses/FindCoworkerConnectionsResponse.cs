namespace ZalsaRen.InterAction.API.Transport.Responses
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using Objects;

	#region FindCoworkerConnectionsResponse

	/// <summary>
	/// Returns the coworker connections that meet the search criteria.
	/// </summary>
	[DataContract( Name = "FindCoworkerConnectionsResponse", Namespace = "http://www.crm-schemas.example/v6.1/API/Transport" )]
	public class FindCoworkerConnectionsResponse : BaseSearchResponse
	{
		/// <summary>
		/// Identifies the collection of coworker connections.
		/// </summary>
		[DataMember(IsRequired = false)]
		public List<CoworkerConnectionData> Connections { get; set; }

		/// <summary>
		/// Identifies the collection of contacts along with their relationships that are associated to the connection. The relationships in each connection are identified by this collection's RelationshipDataMember.
		/// </summary>
		[DataMember(IsRequired = false)]
		public List<ContactData> Contacts { get; set; }

		/// <summary>
		/// Connections and Contacts stay null until set, and both inherit paging members from
		/// BaseSearchResponse.
		/// </summary>
		public FindCoworkerConnectionsResponse() : base()
		{
		}
	}
	#endregion FindCoworkerConnectionsResponse
}
