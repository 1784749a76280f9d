namespace ZalsaRen.InterAction.API.Transport.Responses
{
	using System.Runtime.Serialization;

	#region UpdateUserProxyAssociationResponse

	/// <summary>
	/// Contains information about the failure of updating a user proxy association.
	/// </summary>
	[DataContract( Name = "UpdateUserProxyAssociationResponse", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class UpdateUserProxyAssociationResponse : BaseResponse
	{
		/// <summary>
		/// Describes why the Set User Proxy request failed.
		/// </summary>
		[DataMember] public string FailureReason { get; set; }

		/// <summary>
		/// Base defaults apply. FailureReason stays null unless the handler sets it.
		/// </summary>
		public UpdateUserProxyAssociationResponse()
		{
		}
	}
	#endregion UpdateUserProxyAssociationResponse
}
