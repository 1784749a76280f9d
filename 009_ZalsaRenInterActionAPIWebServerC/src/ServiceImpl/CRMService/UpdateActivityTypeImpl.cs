using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// Updates an activity type. Execute initializes the request context and validates the request.
    /// It then translates the transport ActivityTypeData into a server model for an update, checks
    /// the Id parameter against the translated model, and passes it to the activity type director.
    /// The response returned carries no data.
    /// </summary>
    public class UpdateActivityTypeImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateActivityTypeImpl.Parameters, UpdateActivityTypeResponse>
    {
        public UpdateActivityTypeResponse Execute(string token, Parameters request)
        {
            UpdateActivityTypeResponse response = new UpdateActivityTypeResponse();

            Initialize(token, request.RequestId);
            var validator = new UpdateActivityTypeTranslateValidator();
            validator.Validate(request);

            // ActionType.Update tells the translator that this is an update, so the model is built
            // as an update, not a create.
            var activityTypeModel = ServerObjectTranslator.Translate(
                                                             request.ActivityType, ActionType.Update);
            // The check sits between translation and the director call, so it compares Id with the
            // model's identity, and UpdateActivityType is only reached after it returns.
            // "ActivityType" is the object name passed to the check.
            CheckIdParameterIsConsistentWithObject(request.Id, activityTypeModel, "ActivityType");

            // The director's outcome is not copied into the response.
            RequestContext.Directors.ActivityTypeDirector.UpdateActivityType(activityTypeModel);
            return response;
        }

        /// <summary>
        /// Internal class for parameters required for the service method to update a Activity Type
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// ActivityType Data
            /// </summary>
            public ActivityTypeData ActivityType { get; set; }
            /// <summary>
            /// Id of the ActivityType
            /// </summary>
            public string Id { get; set; }

            /// <summary>
            /// Empty constructor
            /// </summary>
            public Parameters() : base() { }
        }
    }
}
