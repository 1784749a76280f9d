namespace ZalsaRen.InterAction.API.Transport.Requests
{
	using System.Runtime.Serialization;
	using Common;

	#region EmployeeConnectionReturnOptionsData

	/// <summary>
	/// Contains the settings that controls what will be returned for the contact connection.
	/// </summary>
	[DataContract( Name = "EmployeeConnectionsReturnOptionsData", Namespace = "http://www.crm-schemas.example/v6.1/API/Transport" )]
	public class EmployeeConnectionsReturnOptionsData : ReturnOptionsData
	{
		/// <summary>
		/// Indicates if the associated contacts are to be included in the results. Default is false.
		/// </summary>
		[DataMember(IsRequired = false)]
		[TransportProperty(DefaultValue = false)]
		public bool? IncludeContacts { get; set; }

		/// <summary>
		/// Defines the set of data to be provided when returning contacts. This parameter has no effect if the IncludeContacts property is false.
		/// </summary>
		[DataMember(IsRequired = false)]
		public ContactLimitedReturnOptionsData ContactReturnOptions { get; set; }

		/// <summary>
		/// Indicates if the relationships of the contacts in the results are to be included. Default is false.
		/// </summary>
		[DataMember(IsRequired = false)]
		[TransportProperty(DefaultValue = false)]
		public bool? IncludeRelationships { get; set; }

		/// <summary>
		/// Indicates if the coworker connections for the employee are included. Default is true.
		/// </summary>
		[DataMember(IsRequired = false)]
		[TransportProperty(DefaultValue = true)]
		public bool? IncludeCoworkerConnections { get; set; }
	}
	#endregion EmployeeConnectionReturnOptionsData
}
