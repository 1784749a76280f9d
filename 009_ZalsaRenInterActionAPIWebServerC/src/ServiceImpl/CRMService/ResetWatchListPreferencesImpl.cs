/*
 * Resets one user's watch-list preferences. Execute initializes the request context, validates the
 * request, parses UserId into a DomainId and passes it to the watch-list director. The response
 * reports HTTP 200 once the director call has returned.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class ResetWatchListPreferencesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<ResetWatchListPreferencesImpl.Parameters, ResetWatchListPreferencesResponse>
    {
        public ResetWatchListPreferencesResponse Execute(string token, Parameters request)
        {
            // The response is created before Initialize but only filled in after the reset, so
            // nothing in it depends on the context.
            ResetWatchListPreferencesResponse response = new ResetWatchListPreferencesResponse();

            Initialize(token, request.RequestId);
            var validator = new ResetWatchListPreferencesTranslateValidator();
            validator.Validate(request);

            // DomainId is written with its full namespace because this file does not import
            // Interface.Foundation.Common.
            var userId = Interface.Foundation.Common.DomainId.Parse(request.UserId);

            // Despite the Parameters comment wording, the value passed here is treated as a user
            // id, and the reset is keyed by that user.
            RequestContext.Directors.WatchListDirector.ResetWatchListPreferences(userId);

            // Set only after ResetWatchListPreferences returns, so an exception from the director
            // leaves this line unreached and no OK status is produced.
            response.HttpStatusCode = (int)System.Net.HttpStatusCode.OK;

            return response;
        }

        /// <summary>
        /// Internal class for parameters required for the service method to delete a watchList Preferences
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Id of the watchlist preferences to be deleted for the user
            /// </summary>
            public string UserId { get; set; }

            /// <summary>
            /// Empty constructor
            /// </summary>
            public Parameters() : base() { }
        }
    }
}
