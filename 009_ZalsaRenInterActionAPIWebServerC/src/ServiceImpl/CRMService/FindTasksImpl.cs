using System.Text;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models.AdvancedSearch;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Common.Logging;
    using ZalsaRen.InterAction.API.Core.Directors;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Models.Milestones;
    using ZalsaRen.InterAction.API.Core.Translators;
    using ZalsaRen.InterAction.API.Transport.Requests;
    using ZalsaRen.InterAction.API.Transport.Responses;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

    /// <summary>
    ///   Find Tasks Service implementation
    /// </summary>
    public class FindTasksImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindTasksImpl.Parameters, FindTasksResponse>
    {
        /// <summary>
        ///   Execute the Find Tasks Service
        /// </summary>
        /// <param name="token"> A Token that is required to access the service </param>
        /// <param name="request"> Service request containing a match request object </param>
        /// <returns> The <see cref="FindTasksResponse" /> . </returns>
        public FindTasksResponse Execute(string token, Parameters request)
        {
            // Mixed criteria are rejected before Initialize, the same rule the relationship search
            // enforces.
            if (request.AdvancedSearchCriteria != null && request.SearchCriteria != null)
            {
                throw new SimpleErrorCodeException(ErrorCode.WeCannotHaveBothAdvancedSearchCriteriaAndSearchCriteriaPopulated);
            }

            // Unlike FindRelationships, Initialize runs once here for both search paths.
            this.Initialize(token, request.RequestId);

            // Perform the search
            TaskDirector.FindTasksResult results;
            if (request.AdvancedSearchCriteria != null)
            {
                results = this.FindWithAdvancedSearch(request);
            }
            else
            {
                // The basic path also handles the case where neither criteria object is set. Its
                // validator then receives a null SearchCriteria.
                results = this.FindWithSearch(request);
            }

            // Build the response bsaed on the provided options.  Note that to improve performance
            // User/Project/Milestone/Contact/etc information is only populated if one of their flags is set
            return this.BuildResponse(results, request.ReturnOptions);
        }

        /// <summary>
        /// Find method used when searching with basic search criteria
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <returns>
        /// The search result.
        /// </returns>
        private TaskDirector.FindTasksResult FindWithSearch(Parameters request)
        {
            FindTasksTranslateValidator validator = new FindTasksTranslateValidator();
            // Only the criteria object is validated here, not the whole request as in the
            // relationship search.
            validator.Validate(request.SearchCriteria);

            TaskSearchCriteriaModel searchCriteria = null;
            if (request.SearchCriteria != null)
            {
                searchCriteria = new TaskSearchCriteriaModel(request.SearchCriteria);
            }

            TaskReturnOptionsModel returnOptions = null;
            if (request.ReturnOptions != null)
            {
                returnOptions = new TaskReturnOptionsModel(request.ReturnOptions);
            }

            PagingOptionsModel pagingOptions = null;
            if (request.PagingOptions != null)
            {
                pagingOptions = new PagingOptionsModel(request.PagingOptions);
            }

            SortModel<TaskSortFields> sortContext = null;
            // The sort is taken only from ReturnOptions.SortContext. Without ReturnOptions, no
            // sort reaches the director.
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                sortContext = new SortModel<TaskSortFields>(request.ReturnOptions.SortContext);
            }

            TaskDirector taskDirector = this.RequestContext.Directors.TaskDirector;

            var findTaskResult = taskDirector.FindTasks(searchCriteria, returnOptions, pagingOptions, sortContext);
            return findTaskResult;
        }

        /// <summary>
        /// Method to build the response for the FindTasks service implementation.
        /// </summary>
        /// <param name="findTaskResult"> Results from the FindTasks method </param>
        /// <param name="returnOptions">
        /// The return options.
        /// </param>
        /// <returns>
        /// The response object for find tasks.
        /// </returns>
        private FindTasksResponse BuildResponse(TaskDirector.FindTasksResult findTaskResult, TaskReturnOptionsData returnOptions)
        {
            FindTasksResponse response = new FindTasksResponse();
            // When ReturnOptions is missing, a default model is built so the flag checks below
            // still have values to test. FillInDefaultValuesForNull decides which sections are
            // returned in that case.
            TaskReturnOptionsModel returnModels = returnOptions == null ? new TaskReturnOptionsModel() : new TaskReturnOptionsModel(returnOptions);
            returnModels.FillInDefaultValuesForNull();

            // When Tasks is null, every related section is skipped. TotalCount and HasNextPage are
            // still copied below.
            if (findTaskResult.Tasks != null)
            {
                // Each flag is compared with true, so a flag still null after defaults are filled
                // in counts as off.
                if (returnModels.IncludeQueryResults == true)
                {
                    response.Tasks = ServerObjectTranslator.TranslateToTransportList(findTaskResult.Tasks);
                }

                // Assigned and managing users share one TaskUsers list, so either flag alone
                // includes all of it.
                if (returnModels.AssignedToUsers == true || returnModels.ManagedByUsers == true)
                {
                    response.TaskUsers = ServerObjectTranslator.TranslateToTransportList(findTaskResult.TaskUsers);
                }

                if (returnModels.RegardedProjects == true)
                {
                    response.TaskProjects = ServerObjectTranslator.TranslateToTransportList(findTaskResult.TaskProjects);
                }

                if (returnModels.RegardedMilestones == true)
                {
                    response.TaskMilestones = ServerObjectTranslator.TranslateToTransportList(findTaskResult.TaskMilestones);
                }

                if (returnModels.AssociatedContacts == true)
                {
                    response.TaskContacts = ServerObjectTranslator.TranslateToTransportList(findTaskResult.TaskContacts);
                }

                if (returnModels.TaskTypes == true)
                {
                    response.TaskTypes = ServerObjectTranslator.Translate(findTaskResult.TaskTypes);
                }

                if (returnModels.TaskStatuses == true)
                {
                    response.TaskStatuses = ServerObjectTranslator.Translate(findTaskResult.TaskStatuses);
                }

                if (returnModels.TaskPriorities == true)
                {
                    response.TaskPriorities = ServerObjectTranslator.Translate(findTaskResult.TaskPriorities);
                }
            }

            // TotalCount is copied only when present, whether or not any tasks came back.
            if (findTaskResult.TotalCount.HasValue)
            {
                response.TotalCount = new int?(findTaskResult.TotalCount.Value);
            }

            response.HasNextPage = findTaskResult.HasNextPage;
            return response;
        }

        /// <summary>
        /// Find method used when advanced search criteria are specified
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <returns>
        /// The search result.
        /// </returns>
        private TaskDirector.FindTasksResult FindWithAdvancedSearch(Parameters request)
        {
            // This assumes CompoundSearchExpression and TaskSearchOptions are non-null. No
            // validator runs on the advanced path here, unlike FindWithSearch.
            TaskAdvancedSearchModel advancedSearch = new TaskAdvancedSearchModel(request.AdvancedSearchCriteria.CompoundSearchExpression);
            TaskAdvancedSearchOptionsModel advancedSearchOptions = new TaskAdvancedSearchOptionsModel(request.AdvancedSearchCriteria.TaskSearchOptions);

            TaskReturnOptionsModel returnOptions = null;
            if (request.ReturnOptions != null)
            {
                returnOptions = new TaskReturnOptionsModel(request.ReturnOptions);
            }

            PagingOptionsModel pagingOptions = null;
            if (request.PagingOptions != null)
            {
                pagingOptions = new PagingOptionsModel(request.PagingOptions);
            }

            SortModel<TaskSortFields> sortContext = null;
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                sortContext = new SortModel<TaskSortFields>(request.ReturnOptions.SortContext);
            }

            // We need to hand this off to the directors.
            TaskDirector taskDirector = this.RequestContext.Directors.TaskDirector;
            return taskDirector.FindAdvancedTasks(advancedSearch, advancedSearchOptions, returnOptions, pagingOptions, sortContext);
        }

        /// <summary>
        ///   This class represents the parameters for invocation of the api method
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            ///   Gets or sets the search criteria.
            /// </summary>
            public TaskSearchCriteriaData SearchCriteria { get; set; }

            /// <summary>
            ///     Gets or sets the advanced search criteria.
            /// </summary>
            public TaskAdvancedSearchCriteriaData AdvancedSearchCriteria { get; set; }

            /// <summary>
            ///   Gets or sets the return options
            /// </summary>
            public TaskReturnOptionsData ReturnOptions { get; set; }

            /// <summary>
            ///     Gets or sets the paging options.
            /// </summary>
            public PageContextData PagingOptions { get; set; }

            /// <summary>
            /// Builds a string of the request's values
            /// </summary>
            /// <returns> Returns string list containing all the Object variables </returns>
            public override string ToString()
            {
                // Uses the same labelled Append helper and field order as the relationship
                // request.
                StringBuilder toStringMessage = new StringBuilder();
                toStringMessage.Append(this.SearchCriteria, "SearchCriteria");
                toStringMessage.Append(this.AdvancedSearchCriteria, "AdvancedSearchCriteriaData");
                toStringMessage.Append(this.ReturnOptions, "ReturnOptions");
                toStringMessage.Append(this.PagingOptions, "PagingOptions");
                return toStringMessage.ToString();
            }
        }
    }
}
