/*
 * Handles paged milestone searches. Execute turns the request's optional search criteria, return
 * options, paging context and sort context into core models and passes all four to the milestone
 * director. It then translates the returned milestones, plus their related projects,
 * relationships, users, contacts, types, subtypes, statuses, priorities, parents and children,
 * into one transport response. The director always receives a return-options model, while
 * criteria, paging and sort may each be null. The related collections are translated only when the
 * director returned a milestone list.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using Core.Directors;
    using Common.Enumeration;
    using Core.Models;
    using Core.Models.Milestones;
    using Core.Translators;
    using Transport.Requests;
    using Transport.Responses;

    public class FindMilestonesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindMilestonesImpl.Parameters, FindMilestonesResponse>
    {
        #region Params

        public class Parameters : BaseRequest
        {
            public MilestoneSearchCriteriaData SearchCriteria { get; set; }
            public MilestoneReturnOptionsData ReturnOptions { get; set; }
            public PageContextData PagingOptions { get; set; }

        }
        #endregion


        #region Public Methods

        public FindMilestonesResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            MilestoneSearchCriteriaModel searchCriteriaModel = null;
            if (request.SearchCriteria != null)
            {
                searchCriteriaModel = new MilestoneSearchCriteriaModel(request.SearchCriteria);
            }

            MilestoneReturnOptionsModel returnOptionsModel;
            
            // Missing return options are replaced on the request object itself with a new default
            // instance. This gives the director a non-null options model and keeps the SortContext
            // read below from dereferencing null.
            if (request.ReturnOptions == null)
                request.ReturnOptions = new MilestoneReturnOptionsData();
            returnOptionsModel = new MilestoneReturnOptionsModel(request.ReturnOptions);


            PagingOptionsModel pagingOptionsModel = null;
            if (request.PagingOptions != null)
            {
                pagingOptionsModel = new PagingOptionsModel(request.PagingOptions);    
            } 
            
            // The sort context travels inside the return options rather than as its own parameter,
            // so it is read from request.ReturnOptions after the default has been filled in.
            SortModel<MilestoneSortFields> sortCriteriaModel = null;
            if (request.ReturnOptions.SortContext != null)
            {
                sortCriteriaModel = new SortModel<MilestoneSortFields>(request.ReturnOptions.SortContext);
            }
            
            var result = new FindMilestonesResponse();

            MilestoneDirector milestoneDirector = RequestContext.Directors.MilestoneDirector;

            var response = milestoneDirector.FindMilestones(searchCriteriaModel, returnOptionsModel, pagingOptionsModel, sortCriteriaModel);

            // Milestones and HasNextPage are copied before the null check below, so they are set
            // whatever the director returned for the list.
            result.Milestones = ServerObjectTranslator.TranslateToTransportList(response.Milestones);
            result.HasNextPage = response.HasNextPage;

            // When Milestones is null, every related collection stays at its default. Parents are
            // taken from response.Parent and stored as result.Parents.
            if (response.Milestones != null)
            {
                result.MilestoneProjects = ServerObjectTranslator.TranslateToTransportList(response.MilestoneProjects);
                result.MilestoneRelationships = ServerObjectTranslator.Translate(response.MilestoneRelationships);
                result.MilestoneUsers = ServerObjectTranslator.Translate(response.MilestoneUsers);
                result.MilestoneContacts= ServerObjectTranslator.Translate(response.MilestoneContacts);
                result.MilestoneTypes = ServerObjectTranslator.Translate(response.MilestoneTypes);
                result.MilestoneSubTypes = ServerObjectTranslator.Translate(response.MilestoneSubTypes);
                result.MilestoneStatuses = ServerObjectTranslator.Translate(response.MilestoneStatuses);
                result.MilestonePriorities = ServerObjectTranslator.Translate(response.MilestonePriorities);
                result.Parents = ServerObjectTranslator.TranslateToTransportList(response.Parent);
                result.Children = ServerObjectTranslator.TranslateToTransportList(response.Children);
             }

            if (response.TotalCount != null)
            {
                result.TotalCount = response.TotalCount;
            }

            return result;
        }
        #endregion
    }
}
