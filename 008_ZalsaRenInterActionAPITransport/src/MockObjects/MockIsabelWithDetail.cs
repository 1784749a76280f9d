/*
 * Adds last name, job title and book count to MockIsabel; equal Order values make the serializer
 * write them alphabetically.
 */
namespace ZalsaRen.InterAction.API.Transport.MockObjects
{
	using System.Runtime.Serialization;

	[DataContract( Name = "MockIsabelWithDetail", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	[KnownType( typeof( MockIsabelWithDetail ) )]
	public class MockIsabelWithDetail : MockIsabel
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string LastName { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string JobTitle { get; set; }

		/// <summary>
		/// Non-nullable, so a missing element reads as 0 and a 0 is still written out.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public int NumberOfBooks { get; set; }
	}
}
