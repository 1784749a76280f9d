/*
 * Fetches one contact by id through the contact search, after forcing the request into a
 * single-contact shape. The return options are replaced, the firm preference flag is chosen from
 * the id's first letter, and the search type is set to user organization. A successful search must
 * yield exactly one contact; none raises an id-not-found error for ContactId, and several raise a
 * multiple-records error.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class GetContactImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindContactsImpl.Parameters, FindContactsResponse>
    {
        public FindContactsResponse Execute(string token, FindContactsImpl.Parameters request)
        {
            // An empty id is refused here as missing, before Substring reads its first letter.
            if (string.IsNullOrEmpty(request.SearchCriteria.Id))
            {
                MissingArgumentException.Throw("Id");
            }
            FindContactsImpl impl = new FindContactsImpl();
            // Discards the caller's return options, so only UserFirmPreference is set below.
            request.ReturnOptions = new ContactReturnOptionsData();
            // An id starting with "F" asks for a firm preference update. Any other id asks for
            // none.
            if (request.SearchCriteria.Id.Substring(0, 1) == "F")
            {
                // Enum values are sent as their ToString names, because the transport options hold
                // strings.
                request.ReturnOptions.UserFirmPreference = UserFirmPreferenceIndicator.UpdateFirmPreferenceNeeded.ToString();
                
            }
            else
            {
                request.ReturnOptions.UserFirmPreference = UserFirmPreferenceIndicator.NoUpdateNeeded.ToString();
            }
          
            // Overrides any search type the caller chose, whatever the id's first letter.
            request.SearchCriteria.ContactSearchType = ContactSearchType.UserOrganization.ToString();
            FindContactsResponse response = impl.Execute(token, request);

            if (response.ErrorCode == (int)ErrorCode.NoError)
            {
                if (response.Contacts.Count == 0)
                {
                    InputIdNotFoundInDatabaseException.Throw("ContactId", request.SearchCriteria.Id.ToString());
                }
                else if (response.Contacts.Count > 1)
                {
                    throw new SimpleErrorCodeException(ErrorCode.MultipleRecordsMatchedNothingReturned);
                }
            }
            return response;
        }
    }
}
