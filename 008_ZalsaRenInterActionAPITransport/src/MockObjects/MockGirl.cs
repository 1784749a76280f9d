/*
 * Transport object with an optional Hobby text; the KnownType entry lets the serializer accept a
 * MockLaura wherever a MockGirl is declared.
 */
namespace ZalsaRen.InterAction.API.Transport.MockObjects
{
	using System.Runtime.Serialization;
	using ZalsaRen.InterAction.API.Transport.Objects;

	[DataContract( Name = "MockGirl", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	[KnownType( typeof( MockLaura ) )]
	public class MockGirl : TransportDataObject
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string Hobby { get; set; }
	}
}
