namespace ZalsaRen.InterAction.API.Transport.Responses
{
	using System.Runtime.Serialization;
	using System.Collections.Generic;
	using Objects;

	#region FindEmployeeConnectionsResponse

	/// <summary>
	/// Returns the employee connections that meet the search criteria.
	/// </summary>
	[DataContract( Name = "FindEmployeeConnectionsResponse", Namespace = "http://www.crm-schemas.example/v6.1/API/Transport" )]
	public class FindEmployeeConnectionsResponse : BaseSearchResponse
	{
		/// <summary>
		/// Identifies the collection of employee connections.
		/// </summary>
		[DataMember(IsRequired = false)]
		public List<EmployeeConnectionData> Connections { get; set; }

		/// <summary>
		/// Identifies the collection of contacts along with their relationships that are associated to the connection. The relationships in each connection are identified by this collection's RelationshipDataMember.
		/// </summary>
		[DataMember(IsRequired = false)]
		public List<ContactData> Contacts { get; set; }

		/// <summary>
		/// Connections and Contacts stay null until set, and both inherit paging members from
		/// BaseSearchResponse.
		/// </summary>
		public FindEmployeeConnectionsResponse() : base()
		{
		}
	}
	#endregion FindEmployeeConnectionsResponse
}
