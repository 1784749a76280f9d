/*
 * Looks up activity types, optionally filtered by search criteria. Execute initializes the request
 * context with the token and request id and validates the request. It then wraps the optional
 * criteria in a core model, queries the activity type director taken from RequestContext and
 * returns the translated activity types.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Core.Directors;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Translators;
    using ZalsaRen.InterAction.API.Core.Validators;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using ZalsaRen.InterAction.API.Transport.Requests;
    using ZalsaRen.InterAction.API.Transport.Responses;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

    /// <summary>
    /// Implementation of CRM web service
    /// </summary>
    public class FindActivityTypesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindActivityTypesImpl.Parameters, FindActivityTypesResponse>
    {
        /// <summary>
        /// The complex type that encapsulates all the service parameters
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Gets or sets the search criteria.
            /// </summary>
            public ActivityTypeSearchCriteriaData SearchCriteria { get; set; }
        }

        public FindActivityTypesResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            var transformValidator = new FindActivityTypesTranslateValidator();
            transformValidator.Validate(request);

            // Left null when the request has no criteria, and the director receives that null
            // instead of an empty model.
            ActivityTypeSearchCriteriaModel searchCriteria = null;
            if (request.SearchCriteria != null)
            {
                searchCriteria = new ActivityTypeSearchCriteriaModel(request.SearchCriteria);
            }

            ActivityTypeDirector activityTypeDirector = RequestContext.Directors.ActivityTypeDirector;
            var activityTypes = activityTypeDirector.FindActivityTypes(searchCriteria);

            // The response carries only the translated activity types, produced in a single
            // translation call.
            return new FindActivityTypesResponse
                   {
                       ActivityTypes = ServerObjectTranslator.Translate(activityTypes)
                   };
        }
    }
}
