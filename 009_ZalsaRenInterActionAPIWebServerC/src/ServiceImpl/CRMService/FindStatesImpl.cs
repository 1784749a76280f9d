namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using System.Collections.Generic;

    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Translators;
    using ZalsaRen.InterAction.API.Transport.Requests;
    using ZalsaRen.InterAction.API.Transport.Responses;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl;

    /// <summary>
    ///   Find State methods
    /// </summary>
    public class FindStatesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindStatesImpl.Request, FindStatesResponse>
    {
        /// <summary>
        ///   Find State
        /// </summary>
        /// <param name="token"> Token are not required for this service </param>
        /// <param name="request"> Criteria to return </param>
        /// <returns> A list of State </returns>
        public FindStatesResponse Execute(string token, Request request)
        {
            // This first instance is replaced further down, so only the later assignment reaches
            // the caller.
            FindStatesResponse findStatesResponse = new FindStatesResponse();

            this.Initialize(token, request.RequestId);

            var director = this.RequestContext.Directors.StateDirector;
            // The model is built even when SearchCriteria is null. Unlike the other handlers, that
            // case is left to StateSearchCriteriaModel.
            StateSearchCriteriaModel searchCriteria = new StateSearchCriteriaModel(request.SearchCriteria);
            IList<StateModel> states = director.FindStates(searchCriteria);
            findStatesResponse = new FindStatesResponse();
            findStatesResponse.States = ServerObjectTranslator.TranslateToTransportList(states);
            return findStatesResponse;
        }

        /// <summary>
        ///   The parameter request.
        /// </summary>
        public class Request : BaseRequest
        {
            /// <summary>
            ///   Gets or sets SearchCriteria
            /// </summary>
            public StateSearchCriteriaData SearchCriteria { get; set; }
        }
    }
}
