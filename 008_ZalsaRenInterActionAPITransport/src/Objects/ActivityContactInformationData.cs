namespace ZalsaRen.InterAction.API.Transport.Objects
{
	using System.Runtime.Serialization;

	#region ActivityContactInformationData

	/// <summary>
	/// Describes the Contact for the Associated Activity 
	/// </summary>
	[DataContract( Name = "ActivityContactInformationData", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class ActivityContactInformationData : TransportDataObject
	{
		/// <summary>
		/// Contact Id
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public string ContactId { get; set; }

		/// <summary>
		/// Contact Display Name.
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public string DisplayName { get; set; }

		/// <summary>
		/// Contact Entity Type
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public string ContactEntityType { get; set; }

		/// <summary>
		/// State of the contact when associated to the activity
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public string ContactState { get; set; }

		/// <summary>
		/// Contact Primary EMail
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public string PrimaryEmail { get; set; }

		/// <summary>
		/// CompanyId of the Contact
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public string CompanyId { get; set; }

		/// <summary>
		/// Company Name of the Contact
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public string CompanyName { get; set; }

		/// <summary>
		/// Company Contact State
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public string CompanyContactState { get; set; }

		/// <summary>
		/// Date and Time when the contact was added to the activity 
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public string ContactAddedToActivityDateTime { get; set; }

		/// <summary>
		/// This is a public field rather than a property, but DataMember still serializes it. It
		/// shares Order 1 with the other members, so it is placed alphabetically among them, and it
		/// is null when the full contact is not returned.
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public ContactData Contact;

		/// <summary>
		/// Indicate if the participant is restricted contact or not
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public bool? IsRestrictedContact;
	}
	#endregion ActivityContactInformationData
}
