/*
 * Searches watched activities through the activity director and flattens the result for transport.
 * Each watched activity becomes an item holding the translated activity and its contact ids as
 * strings, while the contacts themselves are translated once into a separate list on the response.
 * Optional return options, sort order and paging are converted to core models only when sent. The
 * response starts with empty lists, so a search with no watched activities returns empty
 * collections rather than nulls, plus the total count and a next-page flag.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Translators;
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindWatchedActivitiesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindWatchedActivitiesImpl.Parameters, FindWatchedActivitiesResponse>
    {
        public class Parameters : BaseRequest
        {
            public WatchedActivitySearchCriteriaData SearchCriteria { get; set; }
            public ActivityReturnOptionsData ReturnOptionsData { get; set; }
            public PageContextData PagingOptions { get; set; }
        }

        public FindWatchedActivitiesResponse Execute(string token, Parameters request)
        {
            FindWatchedActivitiesResponse response = new FindWatchedActivitiesResponse();
            response.Contacts = new List<ContactData>();
            response.WatchedActivities = new List<WatchedActivitiesData>();
            Initialize(token, request.RequestId);

            ActivityDirector activityDirector = RequestContext.Directors.ActivityDirector;

            // Unlike return options and paging, the criteria are always wrapped, with no null
            // check here.
            WatchedActivitySearchCriteriaModel searchCriteria = new WatchedActivitySearchCriteriaModel(request.SearchCriteria);

            ActivityReturnOptionsModel returnOptions = null;
            if (request.ReturnOptionsData != null)
            {
                returnOptions = new ActivityReturnOptionsModel(request.ReturnOptionsData);
            }

            SortModel<Common.Enumeration.ActivitySortFields> sortContext = null;

            if (request.ReturnOptionsData != null && request.ReturnOptionsData.SortContext != null)
            {
                sortContext = new SortModel<Common.Enumeration.ActivitySortFields>(request.ReturnOptionsData.SortContext);
            }

            PagingOptionsModel paging = null;
            if (request.PagingOptions != null)
            {
                paging = new PagingOptionsModel(request.PagingOptions);
            }

            // Sort comes before paging in this director call.
            ActivityDirector.FindWatchedActivitiesResult result = activityDirector.FindWatchedActivities(searchCriteria, returnOptions, sortContext, paging);


            if (result.WatchedActivities != null)
            {
                for (int i = 0; i < result.WatchedActivities.Count; i++)
                {
                    WatchedActivitiesData item = new WatchedActivitiesData();
                    item.ContactIds = new List<string>();
                    item.Activity = ServerObjectTranslator.TranslateToTransport(result.WatchedActivities[i].Activity);
                    // Each contact id is copied as its ToString text. An activity with two contact
                    // ids gives an item whose ContactIds holds two strings, in the same order.
                    for (int j = 0; j < result.WatchedActivities[i].ContactIds.Count; j++)
                    {
                        item.ContactIds.Add(result.WatchedActivities[i].ContactIds[j].ToString());
                    }
                    response.WatchedActivities.Add(item);
                }
                // Contacts are translated only when WatchedActivities is non-null; otherwise the
                // empty list set at the start stays.
                response.Contacts = ServerObjectTranslator.Translate(result.Contacts);
            }

            if (result.TotalCount != null)
            {
                response.TotalCount = result.TotalCount;
            }

            // Copied unconditionally, unlike TotalCount, which is set only when the result has
            // one.
            response.HasNextPage = result.HasAnotherPage;

            return response;
        }
    }
}
