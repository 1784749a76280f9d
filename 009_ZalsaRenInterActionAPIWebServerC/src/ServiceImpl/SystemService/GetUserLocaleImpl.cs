/*
 * Looks up the locale for one user. The UserID string is validated as a required domain id, parsed
 * into a DomainId, and given to UserDefaultDirector.GetUserLocale from RequestContext. The
 * response carries the locale and a flag saying whether it was set for that user.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService
{
    public class GetUserLocaleImpl :
            BaseServiceImpl,
            IServiceMethodTokenAndRequestImpl<GetUserLocaleImpl.Parameters, GetUserLocaleResponse>
    {
        public GetUserLocaleResponse Execute(string token, Parameters request)
        {
            GetUserLocaleResponse response = new GetUserLocaleResponse();
            Initialize(token, request.RequestId);

            SimpleTranslateValidator tv = new SimpleTranslateValidator();
            // Validation comes before DomainId.Parse, and the id is marked Required, whereas the
            // search services in this folder pass Optional.
            tv.ValidateDomainIdArgument(request.UserID, "UserId", default(DomainId.IdType), Core.Validators.RequiredIndicator.Required);
            DomainId userId = DomainId.Parse(request.UserID);

            UserDefaultDirector udDirector = RequestContext.Directors.UserDefaultDirector;
            UserLocaleModel userLocale = udDirector.GetUserLocale(userId);

            // Locale and IsSetForUser are copied straight from the director's model into a new
            // response object.
            return new GetUserLocaleResponse
                       {
                           Locale = userLocale.Locale,
                           IsSetForUser = userLocale.IsSetForUser
                       };
        }

        public class Parameters : BaseRequest
        {
            public string UserID
            {
                get;
                set;
            }
        }
    }
}
