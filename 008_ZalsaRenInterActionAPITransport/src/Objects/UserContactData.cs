/*
 * Holds three contracts for per-user contact data: custom field values, extended data and
 * per-field visibility settings. UserContactExtendedData nests a list of
 * UserContactFieldVisibilityData, one other address, phone and email object, and firm-related
 * strings. Unlike the other transport objects, these classes do not derive from
 * TransportDataObject, so nothing is inherited into their serialized form.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
	#region UserContactCustomFieldData

	/// <summary>
	/// Each custom field is an id paired with a value plus an update action, and the value is
	/// always carried as text.
	/// </summary>
	[DataContract(Name = "UserContactCustomFieldData", Namespace = TransportConstants.DefaultNamespace)]
	public class UserContactCustomFieldData
	{
		[DataMember(Order = 1)]
		public string FieldId { get; set; }

		[DataMember(Order = 1)]
		public string FieldValue { get; set; }

		[DataMember(Order = 1)]
		public string UpdateAction { get; set; }
	}

	#endregion UserContactCustomFieldData

	#region UserContactExtendedData

	[DataContract(Name = "UserContactExtendedData", Namespace = TransportConstants.DefaultNamespace)]
	public class UserContactExtendedData
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string ContactCollectionId { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string ContactVisibilityIndicator { get; set; }

		/// <summary>
		/// Visibility is given for the contact as a whole by the indicator above and, through this
		/// list, per field.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public List<UserContactFieldVisibilityData> UserFieldVisibility { get; set; }

		//Firm Related
		[DataMember(IsRequired = false, Order = 1)]
		public string AssociatedId { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string FirmCompanyId { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string FirmCompanyName { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string FirmCompanyAlsoKnownAs { get; set; }

		/// <summary>
		/// Nullable flags here let a sender leave them out, and missing ones read as null, not
		/// false.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public bool? FirmCompanyMatchesUserCompany { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string UserContactStatus { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public bool? ReceiveFirmContactUpdates { get; set; }

		//Other Contact info
		[DataMember(IsRequired = false, Order = 1)]
		public AddressData UserOtherAddress { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public PhoneData UserOtherPhone { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public ElectronicAddressData UserOtherEmail { get; set; }

		/// <summary>
		/// Category ids are plain strings, and a null list serializes differently from an empty
		/// one.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public List<string> CategoryIds { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string ContactManagementSystemId { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string ContactManagementSystemSourceId { get; set; }
	}

	#endregion UserContactExtendedData

	#region UserContactVisibilityData

	[DataContract(Name = "UserContactFieldVisibilityData", Namespace = TransportConstants.DefaultNamespace)]
	public class UserContactFieldVisibilityData
	{
		[DataMember(Order = 1)]
		public string ContactField { get; set; }

		[DataMember(Order = 1)]
		public string VisibilityIndicator { get; set; }

		[DataMember(Order = 1)]
		public string UpdateAction { get; set; }
	}

	#endregion UserContactVisibilityData
}
