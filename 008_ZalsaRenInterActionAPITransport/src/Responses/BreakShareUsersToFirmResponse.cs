namespace ZalsaRen.InterAction.API.Transport.Responses
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using Objects;

	#region BreakShareUsersToFirmResponse

	/// <summary>
	/// Breaks sharing users to the firm that the calling application is associated with.
	/// </summary>
	[DataContract( Name = "BreakShareUserToFirmResponse", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class BreakShareUsersToFirmResponse : BaseResponse
	{
		/// <summary>
		/// Identifies the collection of contact IDs, where the shared user broke association from the firm by allowing him to become a personnel.
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public List<string> UserContactIds { get; set; }

		/// <summary>
		/// Identifies the data change management reults for the break sharing user request.
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public List<DataChangeManagementResultData> DataChangeManagementResults { get; set; }

		/// <summary>
		/// Base defaults apply. Both lists stay null until the handler fills them, so clients must
		/// handle null as well as empty.
		/// </summary>
		public BreakShareUsersToFirmResponse() : base()
		{
		}
	}
	#endregion BreakShareUsersToFirmResponse
}
