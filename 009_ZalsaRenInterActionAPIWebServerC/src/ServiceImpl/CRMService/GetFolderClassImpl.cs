/*
 * Fetches one folder class by delegating to the folder class search and requiring exactly one
 * result. A successful search with no classes raises an id-not-found error for FolderClassId with
 * the searched id, and more than one raises a multiple-records error. A response already carrying
 * an error code is returned without either check.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class GetFolderClassImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindFolderClassesImpl.Parameters, FindFolderClassesResponse>
    {
        public FindFolderClassesResponse Execute(string token, FindFolderClassesImpl.Parameters request)
        {
            FindFolderClassesImpl impl = new FindFolderClassesImpl();
            FindFolderClassesResponse response = impl.Execute(token, request);

            if (response.ErrorCode == (int)ErrorCode.NoError)
            {
                if (response.FolderClasses.Count == 0)
                {
                    InputIdNotFoundInDatabaseException.Throw("FolderClassId", request.SearchCriteria.Id.ToString());
                }
                else if (response.FolderClasses.Count > 1)
                {
                    throw new SimpleErrorCodeException(ErrorCode.MultipleRecordsMatchedNothingReturned);
                }
            }
            return response;
        }
    }
}
