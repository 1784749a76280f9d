/*
 * Fetches the predefined public companies folder. It does this by setting the request's search
 * criteria to name PublicCompanies and running the request through FindFoldersImpl, whose response
 * is returned unchanged.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
	using Common.Enumeration;
	using Transport.Requests;
	using Transport.Responses;

	public class GetPublicCompaniesFolderImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindFoldersImpl.Parameters, FindFoldersResponse>
	{
        public FindFoldersResponse Execute(string token, FindFoldersImpl.Parameters request)
		{
			// This replaces any search criteria the caller sent.
			request.SearchCriteria = new FolderSearchCriteriaData
			{
				PredefinedFolder = PredefinedFolder.PublicCompanies.ToString()
			};

			FindFoldersImpl findFolders = new FindFoldersImpl();
			FindFoldersResponse response = findFolders.Execute(token, request);

			return response;
		}
	}
}
