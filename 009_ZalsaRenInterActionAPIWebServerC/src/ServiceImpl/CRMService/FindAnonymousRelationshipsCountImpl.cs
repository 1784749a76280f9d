using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Linq;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// This service method allows the caller to count anonymous relationships.
    /// </summary>
    public class FindAnonymousRelationshipsCountImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindAnonymousRelationshipsCountImpl.Parameters, FindAnonymousRelationshipsCountResponse>
    {
        #region IServiceMethodTokenAndRequestImpl Members

        /// <summary>
        /// running the service method
        /// </summary>
        /// <param name="token"> API token identifying user </param>
        /// <param name="request">input data parameters</param>
        /// <returns> output data parameters</returns>
        public FindAnonymousRelationshipsCountResponse Execute(string token, FindAnonymousRelationshipsCountImpl.Parameters request)
        {
            // Initialize must run first, because the director below is read from RequestContext.
            Initialize(token, request.RequestId);

            // The search criteria are checked by the validator before the search.
            var validator = new Validators.FindRelationshipsTranslateValidator();
            validator.Validate(request.SearchCriteria);

            // The criteria model is built from criteria the validator has already checked; this
            // method does no null check of its own.
            Core.Models.RelationshipSearchCriteriaModel searchCriteria = new Core.Models.RelationshipSearchCriteriaModel(request.SearchCriteria);

            var director = RequestContext.Directors.RelationshipDirector;
            // The second argument is passed as false; its meaning is decided by the director.
            var result = director.FindAnonymousRelationships(searchCriteria, false);
            int confidentialRelationsCount = 0;

            // A null ConfidentialRelationships collection counts as zero, so the response always
            // holds a count.
            if (result.ConfidentialRelationships != null)
            {
                // Count() enumerates the whole sequence just to count it; no relationship data
                // goes back to the caller.
                confidentialRelationsCount = result.ConfidentialRelationships.Count();
            }

            var response = new FindAnonymousRelationshipsCountResponse()
            {
                Count = confidentialRelationsCount
            };

            return response;
        }

        #endregion

        #region Service Method Parameters

        /// <summary>
        /// the input data for the service method
        /// </summary>
        [DataContract(Namespace = Common.Namespace.PRODUCT, Name = "ExecuteRequest")]
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// SearchCriteria
            /// </summary>
            [DataMember()]
            public RelationshipSearchCriteriaData SearchCriteria { get; set; }
        }
        #endregion
    }
}
