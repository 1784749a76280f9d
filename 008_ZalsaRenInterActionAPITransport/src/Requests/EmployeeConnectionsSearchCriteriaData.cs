namespace ZalsaRen.InterAction.API.Transport.Requests
{
	using System.Runtime.Serialization;
	using ZalsaRen.InterAction.API.Common;
	using ZalsaRen.InterAction.API.Common.Enumeration;
	using ZalsaRen.InterAction.API.Common.Enumeration.Data;
	using Objects;

	#region EmployeeConnectionsSearchCriteriaData

	/// <summary>
	/// Contains the criteria that will be used to locate employee connections.
	/// </summary>
	[DataContract(Name = "EmployeeConnectionsSearchCriteriaData", Namespace = "http://www.crm-schemas.example/v6.1/API/Transport")]
	public class EmployeeConnectionsSearchCriteriaData : TransportDataObject
	{
		/// <summary>
		/// An InterAction internal contact identifier for the company. Contact Ids are 21 character strings that include four non-alphanumeric characters: hyphen, underscore, comma, and period.
		/// When using the API to reference other entities, make sure you use Contact Ids.
		/// When using the API to create other entities, make sure you populate the Contact Id with the AssignedEntityID value.
		/// </summary>
		[ContactIdProperty(AllowedEntityType = ContactEntityTypeIndicator.Company)]
		[DataMember(IsRequired = true)]
		public string CompanyContactId { get; set; }

		/// <summary>
		/// Identifies what group the connections will fall within. Allowable values are All Contacts, Boss Employees, and  Current Employees. Default is All Contacts.
		/// </summary>
		[EnumProperty(typeof(EmployeeConnectionType))]
		[DataMember]
		public string ConnectionType { get; set; }
	}
	#endregion EmployeeConnectionsSearchCriteriaData
}
