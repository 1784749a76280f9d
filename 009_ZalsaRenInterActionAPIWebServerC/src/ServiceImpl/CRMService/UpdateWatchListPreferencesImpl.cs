/*
 * Updates a user's watch list preferences. The request context is set up from the token and the
 * request is validated. The preferences body is then translated to a WatchListPreferencesModel and
 * stored by the watch list director for the user named in the URL path. Unlike the milestone
 * update, no id consistency check is made between the path and the body.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class UpdateWatchListPreferencesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateWatchListPreferencesImpl.Parameters, UpdateWatchListPreferencesResponse>
    {
        public class Parameters : BaseRequest
        {
            public WatchListPreferencesData WatchListPreferences { get; set; }
            /// <summary>
            /// The userId is provided in the URL PATH. (i.e. POST /w/watchListPreferences/{userId})
            /// </summary>
            public string userId { get; set; }
        }

        public UpdateWatchListPreferencesResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);
            
            // validate the watchListPreferences object
            var validator = new UpdateWatchListPreferencesTranslateValidator();
            validator.Validate(request);

            // translate the request to a watchListPreferences model
            var watchListPreferencesModel = (WatchListPreferencesModel)ServerObjectTranslator.Translate(request.WatchListPreferences);

            // update the watchListPreferences in the database
            WatchListDirector iDir = RequestContext.Directors.WatchListDirector;
            // The target user comes only from the path userId, parsed here into a DomainId;
            // nothing in this method ties it to the preferences body.
            iDir.UpdateWatchListPreferences(DomainId.Parse(request.userId), watchListPreferencesModel);

            return new UpdateWatchListPreferencesResponse();
        }
    }
}
