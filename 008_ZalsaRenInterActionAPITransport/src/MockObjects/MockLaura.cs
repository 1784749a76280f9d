/*
 * Extends MockGirl with an optional Item, written after the inherited Hobby member.
 */
namespace ZalsaRen.InterAction.API.Transport.MockObjects
{
	using System.Runtime.Serialization;

	[DataContract( Name = "MockLaura", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class MockLaura : MockGirl
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string Item { get; set; }
	}
}
