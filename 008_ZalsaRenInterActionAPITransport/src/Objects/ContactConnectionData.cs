namespace ZalsaRen.InterAction.API.Transport.Objects
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	#region ContactConnectionData

	/// <summary>
	/// Contains summary data for a contact, where the contact is connected either as a coworker or an employee.
	/// </summary>
	[DataContract(Name = "ContactConnectionData", Namespace = "http://www.crm-schemas.example/v6.1/API/Transport")]
	public class ContactConnectionData : TransportDataObject
	{
		/// <summary>
		/// The unique ID of the contact that is a conected coworker or an employee
		/// </summary>
		[DataMember(IsRequired = false)]
		public string ContactId { get; set; }

		/// <summary>
		/// The Display Name of the contact.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string DisplayName { get; set; }

		/// <summary>
		/// The title of the contact, mr., mrs., ms..
		/// </summary>
		[DataMember(IsRequired = false)]
		public string Title { get; set; }

		/// <summary>
		/// The contact's company name.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string CompanyName { get; set; }

		/// <summary>
		/// The contact's state.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string ContactSate { get; set; }

		/// <summary>
		/// Contact ids of the contact that this contact is connect with
		/// </summary>
		[DataMember(IsRequired = false)]
		public List<string> ConnectedContactIds { get; set; }
	}
	#endregion ContactConnectionData
}
