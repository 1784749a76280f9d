namespace ZalsaRen.InterAction.API.Transport.Responses
{
	using System.Runtime.Serialization;

	#region AddUserResponse

	/// <summary>
	/// Contains information about the failure of adding a user.
	/// </summary>
	[DataContract( Name = "AddUserResponse", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class AddUserResponse : BaseResponse
	{
		/// <summary>
		/// Zero when no user id was assigned.
		/// </summary>
		[DataMember] public int UserId { get; set; }

		/// <summary>
		/// Describes why the Add User request failed.
		/// </summary>
		[DataMember] public string FailureReason { get; set; }

		/// <summary>
		/// Runs the base default constructor, so error fields start empty and HttpStatusCode starts
		/// at 200.
		/// </summary>
		public AddUserResponse()
		{
		}
	}
	#endregion AddUserResponse
}
