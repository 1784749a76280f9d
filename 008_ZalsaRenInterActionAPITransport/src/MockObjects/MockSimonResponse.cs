/*
 * Response with two optional texts; on the wire it is named MockSimpleResponse by its contract,
 * not by the class name.
 */
namespace ZalsaRen.InterAction.API.Transport.MockObjects
{
	using System.Runtime.Serialization;
	using ZalsaRen.InterAction.API.Transport.Responses;

	[DataContract( Name = "MockSimpleResponse", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class MockSimonResponse : BaseResponse
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string Text1 { get; set; }
		[DataMember(IsRequired = false, Order = 1)]
		public string Text2 { get; set; }
	}
}
