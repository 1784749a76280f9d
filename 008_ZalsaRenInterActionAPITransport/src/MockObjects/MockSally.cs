/*
 * Standalone data contract with no transport or response base; absent elements leave Text1 null,
 * IntValue1 0 and BoolValue1 false.
 */
namespace ZalsaRen.InterAction.API.Transport.MockObjects
{
	using System.Runtime.Serialization;
	
	[DataContract( Name = "MockSally", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class MockSally
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string Text1 { get; set; }
		[DataMember(IsRequired = false, Order = 1)]
		public int IntValue1 { get; set; }
		[DataMember(IsRequired = false, Order = 1)]
		public bool BoolValue1 { get; set; }
	}
}
