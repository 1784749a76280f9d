namespace ZalsaRen.InterAction.API.Transport.Objects
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	#region CoworkerConnectionData

	/// <summary>
	/// A coworker connection is a coworker and the relationships that connect to that coworker.
	/// </summary>
	[DataContract( Name = "CoworkerConnectionData", Namespace = "http://www.crm-schemas.example/v6.1/API/Transport")]
	public class CoworkerConnectionData : ContactConnectionData
	{
		/// <summary>
		/// Relationships that form the coworker connection.
		/// </summary>
		[DataMember(IsRequired = false)]
		public List<RelationshipData> Relationships { get; set; }
	}
	#endregion CoworkerConnectionData
}
