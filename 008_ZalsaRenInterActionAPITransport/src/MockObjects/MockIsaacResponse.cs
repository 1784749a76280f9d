/*
 * Returns a single optional MockIris in Data alongside the status and error fields inherited from
 * BaseResponse.
 */
namespace ZalsaRen.InterAction.API.Transport.MockObjects
{
	using System.Runtime.Serialization;
	using ZalsaRen.InterAction.API.Transport.Responses;

	[DataContract( Name = "MockIsaacResponse", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class MockIsaacResponse : BaseResponse
	{
		[DataMember(IsRequired = false, Order = 1)]
		public MockIris Data { get; set; }
	}
}
