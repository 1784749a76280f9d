/*
 * Builds a project summary for one contact. Execute stores the request and a fresh response in
 * instance properties, validates the return options and search data, and fills in default
 * history-day windows. It then loads the contact's basic record. For each section flag set in
 * IncludeFlagsValue it queues one task: opportunities, matters, engagements and won opportunities.
 * It runs them with ExecuteTasks. Each task reads the shared RequestParam and writes its own
 * property of the shared ProjectResponse. Sections whose flag is clear are left as the new
 * response had them.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService
{
    /// <summary>
    /// An instance keeps one request's state in its properties, so it serves one Execute at a time;
    /// the tasks read that state through the instance.
    /// </summary>
    public class GetProjectSummaryImpl : BaseSummaryImpl, IServiceMethodTokenAndRequestImpl<GetProjectSummaryImpl.Parameters, GetProjectSummaryResponse>
    {
        //Properties

        private Parameters RequestParam { get; set; }

        /// <summary>
        /// The response that every queued task writes into. Each task assigns a different property,
        /// so no two tasks write the same section.
        /// </summary>
        private GetProjectSummaryResponse ProjectResponse { get; set; }

        //Methods
        /// <summary>
        /// Get the Project Summary for a specific contact
        /// </summary>
        /// <param name="token"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetProjectSummaryResponse Execute(string token, Parameters request)
        {
            // Both properties are set before Initialize and before any task is queued, because the
            // task methods read RequestParam and write ProjectResponse, not locals.
            ProjectResponse = new GetProjectSummaryResponse();
            RequestParam = request;

            // The context is initialized before the checks below, so the checks see the request as
            // it was passed.
            Initialize(token, RequestParam.RequestId);

            // Validate for the return options data
            if (RequestParam.ReturnOptionsData == null)
                InvalidArgumentException.Throw("Invalid Return Options");

            // Validate for the search data
            if ((RequestParam.SearchData == null) || (string.IsNullOrEmpty(RequestParam.SearchData.Id)))
                InvalidArgumentException.Throw("Invalid Search Options");

            // SetDefaults dereferences SearchData, so it must come after the null check on
            // SearchData above.
            SetDefaults();

            // SearchData.Id was checked above to be neither null nor empty before it is parsed
            // here.
            DomainId domainContactId = DomainId.Parse(RequestParam.SearchData.Id);

            //Get the Contact Data
            ContactReturnOptionsModel returnOptions = new ContactReturnOptionsModel();
            // The contact lookup asks for the basic record only: no addresses, phones or
            // electronic addresses, no additional fields or their definitions, no notes and no
            // total count, but with user, person, firm and company information.
            returnOptions.AddressChoices = AddressFlags.None;
            returnOptions.PhoneChoices = PhoneFlags.None;
            returnOptions.ElectronicAddressChoices = ElectronicAddressFlags.None;
            returnOptions.IncludeQueryResults = true;
            returnOptions.IncludeTotalCount = false;
            returnOptions.IncludeAdditionalFields = AdditionalFieldTypeIndicator.None;
            returnOptions.IncludeAdditionalFieldDefinitions = AdditionalFieldTypeIndicator.None;
            returnOptions.IncludeNotes = NoteTypeIndicator.None;
            returnOptions.IncludeUserPersonFirmCompanyInfo = true;
            returnOptions.UserFirmPreference = UserFirmPreferenceIndicator.None;

            // ContactInfo is filled before any task is queued, so it is already set when the tasks
            // run.
            ContactInfo = GetContactInfoById(domainContactId, returnOptions);

            //Create a collection of task to run with threading
            //Opportunities
            if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ProjectSummaryReturnOptionsData.IncludeFlags.Opportunities) != 0)
                AddTask(GetOpportunities);
            //Matters
            if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ProjectSummaryReturnOptionsData.IncludeFlags.Matters) != 0)
                AddTask(GetMatters);
            //Engagements
            if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ProjectSummaryReturnOptionsData.IncludeFlags.Engagements) != 0)
                AddTask(GetEngagements);
            //WonOpportunities
            if ((RequestParam.ReturnOptionsData.IncludeFlagsValue & ProjectSummaryReturnOptionsData.IncludeFlags.WonOpportunities) != 0)
                AddTask(GetWonOpportunities);

            //Execute the search tasks
            ExecuteTasks();

            // The shared response is returned after ExecuteTasks returns. A section whose flag was
            // not set in the request keeps the value the new response gave it.
            return ProjectResponse;
        }

        /// <summary>
        /// The opportunities filter is built from the module id, the firm contact id, no extra
        /// expression, the client's opportunities filter and the history days, which SetDefaults
        /// has already fixed.
        /// </summary>
        private void GetOpportunities()
        {
            ISearchExpression opportunityFilter = ValidateTypeFilters(InterActionConstants.ProjectModuleId.Opportunities, GetFirmContactId(), null, RequestParam.SearchData.OpportunitiesFilter, RequestParam.SearchData.OpportunitiesHistoryDays);
            // The result goes into OpportunityTypes only, leaving the other sections to their own
            // tasks.
            ProjectResponse.OpportunityTypes = RetriveProjectTypes(InterActionConstants.ProjectModuleId.Opportunities, opportunityFilter);
        }

        private void GetMatters()
        {
            // Same pattern as opportunities, using the matters module id, the matters filter and
            // the matters history days.
            ISearchExpression matterFilter = ValidateTypeFilters(InterActionConstants.ProjectModuleId.Matters, GetFirmContactId(), null, RequestParam.SearchData.MattersFilter, RequestParam.SearchData.MattersHistoryDays);
            // Writes only MattersTypes.
            ProjectResponse.MattersTypes = RetriveProjectTypes(InterActionConstants.ProjectModuleId.Matters, matterFilter);
        }

        private void GetEngagements()
        {
            // Same pattern, using the engagements module id, filter and history days.
            ISearchExpression engagementFilter = ValidateTypeFilters(InterActionConstants.ProjectModuleId.Engagements, GetFirmContactId(), null, RequestParam.SearchData.EngagementsFilter, RequestParam.SearchData.EngagementsHistoryDays);
            // Writes only EngagementsTypes.
            ProjectResponse.EngagementsTypes = RetriveProjectTypes(InterActionConstants.ProjectModuleId.Engagements, engagementFilter);
        }

        private void GetWonOpportunities()
        {
            // Won opportunities use only the day window and no type filter. After SetDefaults the
            // value is non-null; the ?? 0 gives a plain value if it were null.
            ProjectResponse.WonOpportunities = CalculateWonOpportunities(RequestParam.SearchData.WonOpportunitiesHistoryDays ?? 0);
        }

        /// <summary>
        /// Each of the four history windows that is null or negative is replaced with
        /// DefaultProjectDays, while zero and positive values are kept. For example, -5 becomes
        /// DefaultProjectDays, 0 stays 0 and 30 stays 30. The request's SearchData is changed in
        /// place, which is why the task methods read the corrected values from RequestParam.
        /// </summary>
        protected override void SetDefaults()
        {
            if (RequestParam.SearchData.OpportunitiesHistoryDays == null || RequestParam.SearchData.OpportunitiesHistoryDays < 0)
                RequestParam.SearchData.OpportunitiesHistoryDays = DefaultProjectDays;
            if (RequestParam.SearchData.MattersHistoryDays == null || RequestParam.SearchData.MattersHistoryDays < 0)
                RequestParam.SearchData.MattersHistoryDays = DefaultProjectDays;
            if (RequestParam.SearchData.EngagementsHistoryDays == null || RequestParam.SearchData.EngagementsHistoryDays < 0)
                RequestParam.SearchData.EngagementsHistoryDays = DefaultProjectDays;
            if (RequestParam.SearchData.WonOpportunitiesHistoryDays == null || RequestParam.SearchData.WonOpportunitiesHistoryDays < 0)
                RequestParam.SearchData.WonOpportunitiesHistoryDays = DefaultProjectDays;
        }

        /// <summary>
        /// Internal class for parameters required for the service method to get summary project for a specific contact
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Id to search
            /// </summary>
            public ProjectSummaryDetailSearchCriteriaData SearchData { get; set; }
            /// <summary>
            /// Data representing the desired return options.
            /// </summary>
            public ProjectSummaryReturnOptionsData ReturnOptionsData { get; set; }

            /// <summary>
            /// Empty constructor
            /// </summary>
            public Parameters() : base() { }
        }
    }
}
