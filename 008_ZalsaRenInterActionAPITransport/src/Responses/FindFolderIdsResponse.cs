namespace ZalsaRen.InterAction.API.Transport.Responses
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	#region FindFolderIdsResponse

	/// <summary>
	/// Find folder identifiers for all files or documents that match the search criteria.
	/// </summary>
	[DataContract( Name = "FindFolderIdsResponse", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	public class FindFolderIdsResponse : BaseResponse
	{
		/// <summary>
		/// Identifies the collection of folder IDs that met the search criteria.
		/// </summary>
		[DataMember( IsRequired = false, Order = 1 )]
		public List<string> FolderIds { get; set; }

		/// <summary>
		/// FolderIds stays null until set, so a client may see no element rather than an empty
		/// list.
		/// </summary>
		public FindFolderIdsResponse() : base()
		{
		}
	}
	#endregion FindFolderIdsResponse
}
