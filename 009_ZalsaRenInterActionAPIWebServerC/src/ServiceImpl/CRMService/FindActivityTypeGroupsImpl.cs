/*
 * Looks up activity type groups, optionally filtered by search criteria. Execute initializes the
 * request context with the token and request id and validates the request. It then wraps the
 * optional criteria in a core model, passes it to the activity type group director taken from
 * RequestContext and returns the translated groups.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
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
    public class FindActivityTypeGroupsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindActivityTypeGroupsImpl.Parameters, FindActivityTypeGroupsResponse>
    {
        /// <summary>
        /// The complex type that encapsulates all the service parameters
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Gets or sets the search criteria.
            /// </summary>
            public ActivityTypeGroupSearchCriteriaData SearchCriteria { get; set; }
        }

        public FindActivityTypeGroupsResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            var transformValidator = new FindActivityTypeGroupsTranslateValidator();
            transformValidator.Validate(request);

            // Stays null when the request has no criteria, and the director then receives null
            // rather than an empty criteria model.
            ActivityTypeGroupSearchCriteriaModel searchCriteria = null;
            if (request.SearchCriteria != null)
            {
                searchCriteria = new ActivityTypeGroupSearchCriteriaModel(request.SearchCriteria);
            }

            ActivityTypeGroupDirector activityTypeGroupDirector = RequestContext.Directors.ActivityTypeGroupDirector;
            var activityTypeGroups = activityTypeGroupDirector.FindActivityTypeGroups(searchCriteria);

            // The whole director result is translated in one call and is the only content of the
            // response.
            return new FindActivityTypeGroupsResponse
                            {
                                ActivityTypeGroups = ServerObjectTranslator.Translate(activityTypeGroups)
                            };
        }
    }
}
