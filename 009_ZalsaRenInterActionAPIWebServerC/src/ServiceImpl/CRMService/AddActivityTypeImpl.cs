/*
 * Handles an add-activity-type call. The request is validated, its ActivityType data is converted
 * into an ActivityTypeModel for an Add action, and the activity type director adds it. The
 * returned id is sent back as a string, and the status is set to 201.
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
    public class AddActivityTypeImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddActivityTypeImpl.Parameters, AddActivityTypeResponse>
    {
        public class Parameters : BaseRequest
        {
            public ActivityTypeData ActivityType { get; set; }
        }

        /// <summary>
        /// Executes the AddActivityType method
        /// </summary>
        /// <param name="token"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public AddActivityTypeResponse Execute(string token, Parameters request)
        {
            // Called ahead of the validator and of the RequestContext lookup below.
            Initialize(token, request.RequestId);

            AddActivityTypeTranslateValidator translateValidator = new AddActivityTypeTranslateValidator();
            // If Validate throws, no translation or director call takes place.
            translateValidator.Validate(request);

            // Translate the object
            ActivityTypeModel activityTypeModel = ServerObjectTranslator.Translate(request.ActivityType, ActionType.Add);

            var response = new AddActivityTypeResponse();
            // The id returned by AddActivityType is converted to a string and stored as
            // ActivityTypeId.
            response.ActivityTypeId = RequestContext.Directors.ActivityTypeDirector.AddActivityType(activityTypeModel).ToString();
            response.HttpStatusCode = 201; // Created
            return response;
        }
    }
}
