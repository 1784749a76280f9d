namespace ZalsaRen.InterAction.API.Transport.Objects
{
	using System.Runtime.Serialization;

	#region LocaleData

	/// <summary>
	/// Describes the structure of a locale for address verification.
	/// </summary>
	[DataContract(Name = "LocaleData", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport")]
	public class LocaleData : TransportDataObject
	{
		/// <summary>
		/// contains the id of a region with a specific country
		/// </summary>
		[DataMember(Order = 1)]
		public string Id { get; set; }

		/// <summary>
		/// Contains the code of the locale region (alphanumeric).
		/// </summary>
		[DataMember(Order = 1)]
		public string Code { get; set; }

		/// <summary>
		/// Contains the name of the locale region.
		/// </summary>
		[DataMember(Order = 1)]
		public string Name { get; set; }
	}
	#endregion LocaleData
}
