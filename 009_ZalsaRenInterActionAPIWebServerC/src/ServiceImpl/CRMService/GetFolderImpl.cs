using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Responses;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// Fetches one folder by id. No match is reported either as an invalid id or as insufficient
    /// security.
    /// </summary>
    public class GetFolderImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindFoldersImpl.Parameters, FindFoldersResponse>
    {
        public FindFoldersResponse Execute(string token, FindFoldersImpl.Parameters request)
        {
            FindFoldersImpl impl = new FindFoldersImpl();
            FindFoldersResponse response = impl.Execute(token, request);

            if (response.ErrorCode == (int)ErrorCode.NoError)
            {
                if (response.Folders.Count == 0)
                {
                    // Validate that there is a folder for this Id. If it comes back invalid, then throw that error.
                    // If it is a valid folder Id, then this is an insufficient security error.
                    UpdateFolderValidator validator = new UpdateFolderValidator(impl.RequestContext);
                    // When the id is invalid, ValidateFolderId throws first, so the security error
                    // below is raised only for a folder that exists but is not visible.
                    validator.ValidateFolderId(DomainId.Parse(request.SearchCriteria.Id), "Id");

                    throw new SimpleErrorCodeException(ErrorCode.InsufficientSecurity);
                }
                else if (response.Folders.Count > 1)
                {
                    // Several matches are treated as ambiguous, so nothing is returned.
                    throw new SimpleErrorCodeException(ErrorCode.MultipleRecordsMatchedNothingReturned);
                }
            }
            return response;
        }
    }
}
