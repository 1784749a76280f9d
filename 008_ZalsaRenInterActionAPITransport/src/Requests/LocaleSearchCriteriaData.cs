namespace ZalsaRen.InterAction.API.Transport.Requests
{
	using System.Runtime.Serialization;
	using Common;
	using Objects;

	#region LocaleSearchCriteriaData

	/// <summary>
	/// Defines the search criteria that can be used to locate items.
	/// </summary>
	[DataContract( Name = "LocaleSearchCriteriaData", Namespace = "http://www.crm-schemas.example/v6.1/API/Transport" )]
	public class LocaleSearchCriteriaData : TransportDataObject
	{
		/// <summary>
		/// A client string that identifies the locale search option
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public string SearchOption { get; set; }

		/// <summary>
		/// An InterAction internal firm contact identifier. Contact Ids are 21 character strings that include four non-alphanumeric characters: hyphen, underscore, comma, and period.
		/// When using the API to reference other entities, make sure you use Contact Ids.
		/// When using the API to create other entities, make sure you populate the Contact Id with the AssignedEntityID value.
		/// </summary>
		[ContactIdProperty]
		[DataMember( IsRequired = false, Order = 1 )]
		public string FirmContactId { get; set; }
	}
	#endregion LocaleSearchCriteriaData
}
