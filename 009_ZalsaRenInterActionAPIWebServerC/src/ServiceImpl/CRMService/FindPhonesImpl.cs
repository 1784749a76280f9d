/*
 * Handles paged phone searches. Execute converts the optional search criteria, return options,
 * sort context and paging context into core models and passes them to the phone director. It then
 * translates the phones, total count, primary phone and next-page flag into the response. When an
 * input is absent the director receives null for that model, and nothing on the request is
 * replaced with a default.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using Core.Directors;
    using Core.Models;
    using Core.Translators;
    using Transport.Responses;

    using Transport.Requests;

    public class FindPhonesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindPhonesImpl.Parameters, FindPhonesResponse>
    {
        #region Params
        public class Parameters : Transport.Requests.BaseRequest
        {
            public PhoneSearchCriteriaData SearchCriteria { get; set; }
            public PhoneReturnOptionsData ReturnOptions { get; set; }
            public PageContextData PagingOptionsData { get; set; }
        }
        #endregion

        #region Public methods

        public FindPhonesResponse Execute(string token, Parameters request)
        {
            var result = new FindPhonesResponse();

            Initialize(token, request.RequestId);

            PhoneSearchCriteriaModel searchCriteriaModel = null;

            if (request.SearchCriteria != null)
            {
                searchCriteriaModel = new PhoneSearchCriteriaModel(request.SearchCriteria);
            }

            PhoneReturnOptionsModel returnOptionsModel = null;

            if (request.ReturnOptions != null)
            {
                returnOptionsModel = new PhoneReturnOptionsModel(request.ReturnOptions);
            }

            SortModel<Common.Enumeration.PhoneSortFields> sortCriteriaModel = null;

            // The sort context lives inside the return options, so the ReturnOptions null test
            // comes first and short-circuits before SortContext is read. With no return options,
            // both the options model and the sort model are null.
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                sortCriteriaModel = new SortModel<Common.Enumeration.PhoneSortFields>(request.ReturnOptions.SortContext);
            }

            PagingOptionsModel pagingOptionsModel = null;

            if (request.PagingOptionsData != null)
            {
                pagingOptionsModel = new PagingOptionsModel(request.PagingOptionsData);
            }

            var director = RequestContext.Directors.PhoneDirector;

            // The director takes sort before paging, the opposite order from the milestone
            // director's FindMilestones.
            var response = director.FindPhones(searchCriteriaModel, returnOptionsModel, sortCriteriaModel, pagingOptionsModel);

            if (response.Phones != null)
            {
                result.Phones = ServerObjectTranslator.TranslateToTransportList(response.Phones);
            }

            if (response.TotalCount != null)
            {
                result.TotalCount = response.TotalCount;
            }

            if (response.PrimaryPhone != null)
            {
                result.PrimaryPhone = ServerObjectTranslator.Translate(response.PrimaryPhone);
            }

            // HasNextPage is copied without a check, so it is set even when Phones is null.
            result.HasNextPage = response.HasNextPage;

            return result;
        }

        #endregion
    }
}
