/*
 * Carries one optional text value on top of the shared status and error fields inherited from
 * BaseResponse, whose constructor sets their defaults.
 */
namespace ZalsaRen.InterAction.API.Transport.MockObjects
{
	using System.Runtime.Serialization;
	using ZalsaRen.InterAction.API.Transport.Responses;

	[DataContract( Name = "MockAndrewResponse", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class MockAndrewResponse : BaseResponse
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string Info { get; set; }
	}
}
