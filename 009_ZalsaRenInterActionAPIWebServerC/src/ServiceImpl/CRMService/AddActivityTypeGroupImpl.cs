/*
 * Handles an add-activity-type-group call. It validates the request, converts its
 * ActivityTypeGroup data into an ActivityTypeGroupModel for an Add action, and passes that model
 * to the activity type group director. The id the director returns goes back as a string with
 * status 201.
 */
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Controllers;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Data.Enumeration;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class AddActivityTypeGroupImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddActivityTypeGroupImpl.Parameters, AddActivityTypeGroupResponse>
    {
        public class Parameters : BaseRequest
        {
            public ActivityTypeGroupData ActivityTypeGroup { get; set; }
        }

        /// <summary>
        /// Executes the AddActivityTypeGroup method
        /// </summary>
        /// <param name="token"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public AddActivityTypeGroupResponse Execute(string token, Parameters request)
        {
            // Called before validation and before RequestContext is read.
            Initialize(token, request.RequestId);

            AddActivityTypeGroupTranslateValidator translateValidator = new AddActivityTypeGroupTranslateValidator();
            // Validation comes before translation, so if Validate throws, nothing is converted or
            // stored.
            translateValidator.Validate(request);

            // Translate the object
            ActivityTypeGroupModel activityTypeGroupModel = ServerObjectTranslator.Translate(request.ActivityTypeGroup, ActionType.Add);

            // The response is created only after the model exists, so a failure in any earlier
            // step produces no response object.
            var response = new AddActivityTypeGroupResponse();
            // The director's returned id is converted into the string ActivityTypeGroupId.
            response.ActivityTypeGroupId = RequestContext.Directors.ActivityTypeGroupDirector.AddActivityTypeGroup(activityTypeGroupModel).ToString();
            response.HttpStatusCode = 201; // Created
            return response;
        }
    }
}
