/*
 * Fetches one additional field definition by running the definition search with the caller's
 * request and accepting only a single result. When the search reports no error, an empty result
 * raises an id-not-found error carrying the searched id, and more than one result raises a
 * multiple-records error. An error response from the search is passed back without these checks.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class GetAdditionalFieldDefinitionImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindAdditionalFieldDefinitionsImpl.Parameters, FindAdditionalFieldDefinitionsResponse>
    {
        public FindAdditionalFieldDefinitionsResponse Execute(string token, FindAdditionalFieldDefinitionsImpl.Parameters request)
        {
            FindAdditionalFieldDefinitionsImpl impl = new FindAdditionalFieldDefinitionsImpl();
            FindAdditionalFieldDefinitionsResponse response = impl.Execute(token, request);

            if (response.ErrorCode == (int)ErrorCode.NoError)
            {
                if (response.AdditionalFieldDefinitions.Count == 0)
                {
                    InputIdNotFoundInDatabaseException.Throw("ActivityId", request.SearchCriteria.Id.ToString());
                }
                else if (response.AdditionalFieldDefinitions.Count > 1)
                {
                    throw new SimpleErrorCodeException(ErrorCode.MultipleRecordsMatchedNothingReturned);
                }
            }
            return response;
        }
    }
}
