namespace ZalsaRen.InterAction.API.Transport.Responses
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using Objects;

	#region FindSummaryItemsResponse

	/// <summary>
	/// Find summary items that meet several criteria.
	/// </summary>
	[DataContract( Name = "FindSummaryItemsResponse", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport")]
	public class FindSummaryItemsResponse : BaseResponse
	{
		/// <summary>
		/// Identifies the collection of projects that met the search criteria.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public List<ProjectSummaryItemData> Projects { get; set; }

		/// <summary>
		/// Projects stays null until set, so a client may see no element rather than an empty list.
		/// </summary>
		public FindSummaryItemsResponse() : base()
		{
		}
	}
	#endregion FindSummaryItemsResponse
}
