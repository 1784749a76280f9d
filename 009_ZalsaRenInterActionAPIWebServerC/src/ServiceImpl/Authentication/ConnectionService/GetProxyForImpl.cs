/*
 * Returns identity details of the user the session would act on behalf of. The proxy user id is
 * parsed, and the user is looked up only if the session may proxy for that user. Names come from
 * the linked firm contact when one exists and is found, and otherwise from the user record. The
 * account name and contact collection id are then added. When the session may not proxy, an empty
 * response is returned.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.Authentication.ConnectionService
{
    using Core;
    using Core.Directors;
    using Core.Models;
    using Interface.Foundation.Common;
    using Transport.Requests;
    using Transport.Responses;
    using Translators.Object;

	public class GetProxyForImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<GetProxyForImpl.Parameters, GetProxyForResponse>
	{
		public class Parameters : BaseRequest
		{
			public string ProxyUserId { get; set; }
		}

        public GetProxyForResponse Execute(string token, GetProxyForImpl.Parameters request)
        {
            GetProxyForResponse response = new GetProxyForResponse();

            Initialize(token, request.RequestId);

            DomainId proxyUserId = DomainId.Parse(request.ProxyUserId);
            if (Session.CanProxyFor(proxyUserId))
            {
                ContactDirector contactDirector = new ContactDirector(base.RequestContext);
                UserDirector userDirector = new UserDirector(base.RequestContext);

                UserModel user = userDirector.FindUserById(proxyUserId);

                // A firm contact id counts only when it is present and its DualId is not empty;
                // otherwise the user's own first and last names are used.
                if ((user.FirmContactId != null) && !user.FirmContactId.DualId.IsEmpty())
                {
                    ContactModel contact = contactDirector.FindContactLiteById(user.FirmContactId);
                    if (contact != null)
                    {
                        // The contact id, the contact's names and the translated contact are set
                        // together, so ProxyForContact and ProxyForContactId are filled only on
                        // this path.
                        response.ProxyForContactId = user.FirmContactId.ToString();
                        response.ProxyForFirstName = contact.FirstName;
                        response.ProxyForLastName = contact.LastName;
                        ContactDataTranslator translator = new ContactDataTranslator();
                        response.ProxyForContact = translator.TranslateToTransport(contact);
                    }
                    else
                    {
                        response.ProxyForFirstName = user.FirstName;
                        response.ProxyForLastName = user.LastName;
                    }
                }
                else
                {
                    response.ProxyForFirstName = user.FirstName;
                    response.ProxyForLastName = user.LastName;
                }

                // The account name is set whenever the proxy check passed, whichever source
                // supplied the names.
                response.ProxyForAccountName = user.AccountName;
                if (user.ContactCollectionId != null)
                {
                    response.ProxyForContactCollectionId = user.ContactCollectionId.ToString();
                }
            }

            return response;
        }
	}
}
