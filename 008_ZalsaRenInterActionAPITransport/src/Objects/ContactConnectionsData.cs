namespace ZalsaRen.InterAction.API.Transport.Objects
{
	using System.Runtime.Serialization;

	#region ConnectionsSummaryData

	/// <summary>
	/// Contains summary data for connections between contacts. When the input search criteria includes both the Coworker Contact Id and the Employer Contact Id, the connections summary will only have a Connection Count data member.
	/// </summary>
	[DataContract( Name = "ContactConnectionsData", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class ContactConnectionsData : TransportDataObject
	{
		/// <summary>
		/// Identifies the total number of connections between contacts that meet the given criteria.
		/// </summary>
		[DataMember( IsRequired = false, Order = 1)]
		public int? ConnectionCount { get; set; }

		/// <summary>
		/// Identifies the first name of the contact associated to the Contact Id. Returned only when the data member represented by CoworkerContactId is populated.
		/// </summary>
		[DataMember( IsRequired = false, Order = 1)]
		public string FirstName { get; set; }

		/// <summary>
		/// Identifies the last name of the contact associated to the Contact Id. Returned only when the data member represented by CoworkerContactId is populated.
		/// </summary>
		[DataMember( IsRequired = false, Order = 1)]
		public string LastName { get; set; }

		/// <summary>
		/// Identifies the Contact Id for the contact that is the connected coworker or employee in the connection summary.
		/// </summary>
		[DataMember( IsRequired = false, Order = 1)]
		public string ContactId { get; set; }
	}
	#endregion ConnectionsSummaryData
}
