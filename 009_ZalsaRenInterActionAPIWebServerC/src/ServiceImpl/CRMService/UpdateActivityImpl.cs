/*
 * Updates an existing activity. Execute initializes the request context, validates the request,
 * and translates the transport ActivityData into a server model for an update. It then checks the
 * separate Id parameter against that model and passes the model to the activity director. The
 * response returned is empty.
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
    public class UpdateActivityImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateActivityImpl.Parameters, UpdateActivityResponse>
    {
        public UpdateActivityResponse Execute(string token, Parameters request)
        {
            UpdateActivityResponse response = new UpdateActivityResponse();

            Initialize(token, request.RequestId);
            var validator = new UpdateActivityTranslateValidator();
            validator.Validate(request);

            // ActionType.Update tells the translator that this is an update, so the translation is
            // done for an update, not a create.
            var activityToUpdate = ServerObjectTranslator.Translate(request.Activity, ActionType.Update);
            // The check compares the route-level Id with the translated model, so it runs after
            // translation. It comes before the director call, so UpdateActivity is only reached
            // once this check has returned.
            CheckIdParameterIsConsistentWithObject(request.Id, activityToUpdate, "Activity");

            ActivityDirector activityDirector = RequestContext.Directors.ActivityDirector;
            // The director receives the server model, not the transport data, and its result is
            // not used.
            activityDirector.UpdateActivity(activityToUpdate);
            return response;
        }

        /// <summary>
        /// Internal class for parameters required for the service method to update a Activity
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Activity Data
            /// </summary>
            public ActivityData Activity { get; set; }
            /// <summary>
            /// Id of the Activity
            /// </summary>
            public string Id { get; set; }

            /// <summary>
            /// Empty constructor
            /// </summary>
            public Parameters() : base() { }
        }
    }
}
