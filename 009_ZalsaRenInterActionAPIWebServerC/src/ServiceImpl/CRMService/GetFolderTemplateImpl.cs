/*
 * Looks up exactly one folder template. It passes the token and parameters to
 * FindFolderTemplatesImpl and then checks how many templates came back. If there are none, it
 * calls InputIdNotFoundInDatabaseException.Throw with the requested id. If there are several, it
 * throws a multiple-records error.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using Core.Exceptions;
    using Transport.Responses;
    using Translators.Request;

    public class GetFolderTemplateImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindFolderTemplatesImpl.Parameters, FindFolderTemplatesResponse>
    {
        public FindFolderTemplatesResponse Execute(string token, FindFolderTemplatesImpl.Parameters request)
        {
            FindFolderTemplatesImpl findFolderTemplates = new FindFolderTemplatesImpl();
            FindFolderTemplatesResponse response = findFolderTemplates.Execute(token, request);

            // The count checks run only when ErrorCode is 0, so a response that carries an error
            // is returned unchanged.
            if (response.ErrorCode == 0)
            {
                if (response.FolderTemplates.Count == 0)
                {
                    InputIdNotFoundInDatabaseException.Throw("FolderTemplatesId", request.SearchCriteria.Id.ToString());
                }
                else if (response.FolderTemplates.Count > 1)
                {
                    throw new SimpleErrorCodeException(Common.ErrorCode.MultipleRecordsMatchedNothingReturned);
                }
            }

            return response;
        }
    }
}
