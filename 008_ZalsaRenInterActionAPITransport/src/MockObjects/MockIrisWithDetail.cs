/*
 * Adds two optional texts to MockIris; with equal Order, the serializer writes them
 * alphabetically, MoreText then Text, after base members.
 */
namespace ZalsaRen.InterAction.API.Transport.MockObjects
{
	using System.Runtime.Serialization;

	[DataContract( Name = "MockIrisWithDetail", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class MockIrisWithDetail : MockIris
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string Text { get; set; }
		[DataMember(IsRequired = false, Order = 1)]
		public string MoreText { get; set; }
	}
}
