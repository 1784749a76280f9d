namespace ZalsaRen.InterAction.API.Transport.Requests
{
	using System.Runtime.Serialization;
	using Common;

	#region CoworkerConnectionReturnOptionsData

	/// <summary>
	/// Collection of settings that controls what will be returned for the coworker connection.
	/// </summary>
	[DataContract( Name = "CoworkerConnectionReturnOptionsData", Namespace = "http://www.crm-schemas.example/v6.1/API/Transport" )]
	public class CoworkerConnectionReturnOptionsData : ReturnOptionsData
	{
		/// <summary>
		/// Indicates if the associated (coworker) contacts are to be included or not. Default is false.
		/// </summary>
		[TransportProperty(DefaultValue = false)]
		[DataMember(IsRequired = false)]
		public bool? IncludeContacts { get; set; }

		/// <summary>
		/// Defines the set of data to be provided when returning contacts. This parameter has no effect if the IncludeContacts property is false.
		/// </summary>
		[DataMember(IsRequired = false)]
		public ContactLimitedReturnOptionsData ContactReturnOptions { get; set; }

		/// <summary>
		/// Indicates whether to return the relationships for the coworker connections. Default is false.
		/// </summary>
		[DataMember(IsRequired = false)]
		[TransportProperty(DefaultValue = false)]
		public bool? IncludeRelationships { get; set; }
	}
	#endregion CoworkerConnectionReturnOptionsData
}
