/*
 * Fetches the predefined public people folder. It sets the request's search criteria to name
 * PublicPeople and runs the request through FindFoldersImpl, returning that response unchanged.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
	using Common.Enumeration;
	using Transport.Requests;
	using Transport.Responses;

	public class GetPublicPeopleFolderImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindFoldersImpl.Parameters, FindFoldersResponse>
	{
        public FindFoldersResponse Execute(string token, FindFoldersImpl.Parameters request)
		{
			// This replaces whatever search criteria the caller supplied.
			request.SearchCriteria = new FolderSearchCriteriaData
			{
				PredefinedFolder = PredefinedFolder.PublicPeople.ToString()
			};

			FindFoldersImpl findFolders = new FindFoldersImpl();
			FindFoldersResponse response = findFolders.Execute(token, request);

			return response;
		}
	}
}
