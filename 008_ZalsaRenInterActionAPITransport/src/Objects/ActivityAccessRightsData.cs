namespace ZalsaRen.InterAction.API.Transport.Objects
{
	using System.Runtime.Serialization;

	#region ActivityAccessRightsData

	/// <summary>
	/// Provides Activity Access Rights for the user
	/// </summary>
	[DataContract( Name = "ActivityAccessRightsData", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class ActivityAccessRightsData : TransportDataObject
	{
		/// <summary>
		/// Specifies if the Object is access restricted for user
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public string RestrictEditIndicator { get; set; }

		/// <summary>
		/// Visibility of Activity
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public string Visibility { get; set; }

		/// <summary>
		/// VisiblityGroupId of user, if the activity has Visibility Group
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public string VisibilityGroupId { get; set; }

		/// <summary>
		/// Specifies if the activity is deletable or not
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public bool? CanDelete { get; set; }

		/// <summary>
		/// Specifies if the Activity Data is Editable
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public bool? CanEdit { get; set; }
	}

	#endregion ActivityAccessRightsData
}
