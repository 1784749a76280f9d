namespace ZalsaRen.InterAction.API.Transport.Responses
{
	using System.Runtime.Serialization;

	#region BaseSearchResponse

	/// <summary>
	/// All search responses will derive from this. Some data members that are common to
	/// all responses will be included here.
	/// </summary>
	[DataContract( Name = "BaseSearchResponse", Namespace = "http://www.crm-schemas.example/v6.1/API/Transport" )]
	public class BaseSearchResponse : BaseResponse
	{
		/// <summary>
		/// Indicates if more Pages of data are available.
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public bool HasNextPage { get; set; }

		/// <summary>
		/// Count of the total number of Items that met the search criteria.
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public int? TotalCount { get; set; }

		/// <summary>
		/// HasNextPage defaults to false. TotalCount stays null when the total is not computed,
		/// which is different from a count of zero.
		/// </summary>
		public BaseSearchResponse()
		{
		}
	}
	#endregion BaseSearchResponse
}
