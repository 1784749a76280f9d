namespace ZalsaRen.InterAction.API.Transport.Responses
{
	using System.Runtime.Serialization;

	#region AssociateUserToFirmPersonnelContactResponse

	/// <summary>
	/// Associates an existing user to a firm personnel contact.
	/// </summary>
	[DataContract( Name = "AssociateUserToFirmPersonnelContactResponse", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class AssociateUserToFirmPersonnelContactResponse : BaseResponse
	{
		/// <summary>
		/// Carries no data of its own. The outcome is read from the inherited ErrorCode and
		/// HttpStatusCode.
		/// </summary>
		public AssociateUserToFirmPersonnelContactResponse() : base()
		{
		}
	}
	#endregion AssociateUserToFirmPersonnelContactResponse
}
