/*
 * Looks up exactly one folder type. It delegates to FindFolderTypesImpl and then checks the result
 * count. If there are none, it calls InputIdNotFoundInDatabaseException.Throw with the requested
 * id. If there are several, it throws a multiple-records error.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using Core.Exceptions;
    using Transport.Responses;
    using Translators.Request;

    public class GetFolderTypeImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindFolderTypesImpl.Parameters, FindFolderTypesResponse>
    {
        public FindFolderTypesResponse Execute(string token, FindFolderTypesImpl.Parameters request)
        {
            FindFolderTypesImpl findFolderTypes = new FindFolderTypesImpl();
            FindFolderTypesResponse response = findFolderTypes.Execute(token, request);

            // The count is checked only when the search reports ErrorCode 0; an error response
            // passes through as is.
            if (response.ErrorCode == 0)
            {
                if (response.FolderTypes.Count == 0)
                {
                    InputIdNotFoundInDatabaseException.Throw("FolderTypesId", request.SearchCriteria.Id.ToString());
                }
                else if (response.FolderTypes.Count > 1)
                {
                    throw new SimpleErrorCodeException(Common.ErrorCode.MultipleRecordsMatchedNothingReturned);
                }
            }

            return response;
        }
    }
}
