namespace ZalsaRen.InterAction.API.Transport.Requests
{
	using System.Runtime.Serialization;
	using Common;
	using Objects;

	#region CoworkerConnectionSearchCriteriaData

	/// <summary>
	/// Contains the criteria that will be used to locate coworker connections.
	/// </summary>
	[DataContract( Name = "CoworkerConnectionSearchCriteriaData", Namespace = "http://www.crm-schemas.example/v6.1/API/Transport" )]
	public class CoworkerConnectionSearchCriteriaData : TransportDataObject
	{
		/// <summary>
		/// An InterAction internal contact identifier for a coworker. Contact Ids are 21 character strings that include four non-alphanumeric characters: hyphen, underscore, comma, and period.
		/// When using the API to reference other entities, make sure you use Contact Ids.
		/// When using the API to create other entities, make sure you populate the Contact Id with the AssignedEntityID value.
		/// </summary>
		[ContactIdProperty]
		[DataMember(IsRequired = true)]
		public string ContactId { get; set; }
	}
	#endregion CoworkerConnectionSearchCriteriaData
}
