namespace ZalsaRen.InterAction.API.Transport.Responses
{
	using System.Runtime.Serialization;

	#region UpdateUserStatusResponse

	/// <summary>
	/// Contains information about the failure of updating a user status.
	/// </summary>
	[DataContract( Name = "UpdateUserStatusResponse", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class UpdateUserStatusResponse : BaseResponse
	{
		/// <summary>
		/// Describes why the Set User Status request failed.
		/// </summary>
		[DataMember] public string FailureReason { get; set; }

		/// <summary>
		/// Base defaults apply. FailureReason stays null unless the handler sets it.
		/// </summary>
		public UpdateUserStatusResponse()
		{
		}
	}
	#endregion UpdateUserStatusResponse
}
