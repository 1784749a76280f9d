namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using System.Collections.Generic;

    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Translators;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using ZalsaRen.InterAction.API.Transport.Requests;
    using ZalsaRen.InterAction.API.Transport.Responses;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl;

    /// <summary>
    ///   Get a list of matching Relationship StrengthRangeSet definitions
    /// </summary>
    public class FindRelationshipStrengthRangeSetsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindRelationshipStrengthRangeSetsImpl.Parameters, FindRelationshipStrengthRangeSetsResponse>
    {
        /// <summary>
        ///   Get a list of matching Relationship StrengthRangeSet definitions
        /// </summary>
        /// <param name="token"> A Token that is required to access the service </param>
        /// <param name="parameters"> Service request containing a match request object </param>
        /// <returns> A list of matching strength range sets </returns>
        public FindRelationshipStrengthRangeSetsResponse Execute(string token, Parameters parameters)
        {
            // Absent criteria pass through as a null model. The director then decides what an
            // unfiltered search returns.
            this.Initialize(token, parameters.RequestId);

            RelationshipStrengthRangeSetSearchCriteriaModel searchCriteriaModel = null;
            if (parameters.SearchCriteria != null)
            {
                searchCriteriaModel = new RelationshipStrengthRangeSetSearchCriteriaModel(parameters.SearchCriteria);
            }

            // search
            IList<RelationshipStrengthRangeSetModel> strengthRangeSets = this.RequestContext.Directors.RelationshipStrengthRangeSetDirector.FindRelationshipStrengthRangeSets(searchCriteriaModel);

            // translating and setting the transport object with data
            RelationshipStrengthRangeSetTranslator translator = new RelationshipStrengthRangeSetTranslator();

            // This translates the whole list in one call. There is no null check on the director's
            // result here, unlike the relationship type handler.
            return new FindRelationshipStrengthRangeSetsResponse() { RelationshipStrengthRangeSets = translator.TranslateToTransportList<RelationshipStrengthRangeSetModel, RelationshipStrengthRangeSetData>(strengthRangeSets) };
        }

        /// <summary>
        ///   Methods to Pass to FindRelationshipStrengthRangeSets
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            ///   Gets or sets SearchCriteria
            /// </summary>
            public RelationshipStrengthRangeSetSearchCriteriaData SearchCriteria { get; set; }
        }
    }
}
