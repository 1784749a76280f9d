/*
 * Adds no members to BaseResponse; a reply holds only what its constructor sets, such as error
 * code 0, empty texts and HTTP status 200.
 */
namespace ZalsaRen.InterAction.API.Transport.Responses
{
	using System.Runtime.Serialization;

	#region UpdateServerGroupSettingsResponse

	/// <summary>
	/// Updates the server group settings.
	/// </summary>
	[DataContract( Name = "UpdateServerGroupSettingsResponse", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class UpdateServerGroupSettingsResponse : BaseResponse
	{
		public UpdateServerGroupSettingsResponse() : base()
		{
		}
	}
	#endregion UpdateServerGroupSettingsResponse
}
