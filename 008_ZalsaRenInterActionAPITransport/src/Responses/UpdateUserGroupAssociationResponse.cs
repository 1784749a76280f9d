namespace ZalsaRen.InterAction.API.Transport.Responses
{
	using System;
	using System.Runtime.Serialization;

	#region UpdateUserGroupAssociationResponse

	/// <summary>
	/// Contains information about the failure of updating a user group association.
	/// </summary>
	[DataContract( Name = "UpdateUserGroupAssociationResponse", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class UpdateUserGroupAssociationResponse : BaseResponse
	{
		/// <summary>
		/// Describes why the Set User Group request failed.
		/// </summary>
		[DataMember] public String FailureReason { get; set; }

		/// <summary>
		/// Base defaults apply. FailureReason stays null unless the handler sets it.
		/// </summary>
		public UpdateUserGroupAssociationResponse()
		{
		}
	}
	#endregion UpdateUserGroupAssociationResponse
}
