/*
 * Updates an activity type group. Execute initializes the request context, validates the request,
 * translates the transport group data into a server model for an update, and passes that model to
 * the activity type group director. It returns a new, empty response.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class UpdateActivityTypeGroupImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateActivityTypeGroupImpl.Parameters, UpdateActivityTypeGroupResponse>
    {
        public UpdateActivityTypeGroupResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);
            var validator = new UpdateActivityTypeGroupTranslateValidator();
            validator.Validate(request);

            // Unlike the other update services here, Parameters has no separate Id, so there is no
            // consistency check and the group to update is identified only by the translated data.
            var activityTypeModel = ServerObjectTranslator.Translate(
                                                             request.ActivityTypeGroup, ActionType.Update);
            RequestContext.Directors.ActivityTypeGroupDirector.UpdateActivityTypeGroup(activityTypeModel);
            // The response is created only after the director call, so an exception from the
            // update means no response object is built here.
            return new UpdateActivityTypeGroupResponse();
        }

        /// <summary>
        /// Internal class for parameters required for the service method to update a Activity Type Group
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// ActivityTypeGroup Data
            /// </summary>
            public ActivityTypeGroupData ActivityTypeGroup { get; set; }
        }
    }
}
