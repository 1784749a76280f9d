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
    ///   Find RelationshipTypes methods
    /// </summary>
    public class FindRelationshipTypesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindRelationshipTypesImpl.Parameters, FindRelationshipTypesResponse>
    {
        /// <summary>
        ///   Find a list of RelationshipTypes
        /// </summary>
        /// <param name="token"> A token can be used to hold a connection and to provide a transactional context for a series of method calls. Pass null to use a token on the header. </param>
        /// <param name="parameters"> The request object for find relationship types. </param>
        /// <returns> The response object for find relationship types. </returns>
        public FindRelationshipTypesResponse Execute(string token, Parameters parameters)
        {
            // There is no validator on this path. Criteria are passed through as-is, and null
            // criteria become a null model.
            this.Initialize(token, parameters.RequestId);

            RelationshipTypeSearchCriteriaModel searchCriteria = null;
            if (parameters.SearchCriteria != null)
            {
                searchCriteria = new RelationshipTypeSearchCriteriaModel(parameters.SearchCriteria);
            }

            IList<RelationshipTypeModel> listOfRelationshipTypes = this.RequestContext.Directors.RelationshipTypeDirector.FindRelationshipTypes(searchCriteria);

            FindRelationshipTypesResponse findRelationshipResponse = this.BuildTransportObject(listOfRelationshipTypes);

            return findRelationshipResponse;
        }

        /// <summary>
        ///   Method to build a transport object response for the FindRelationshipTypes service implementation.
        /// </summary>
        /// <param name="listOfRelationshipTypes"> The list of relationship types. </param>
        /// <returns> The <see cref="FindRelationshipTypesResponse" /> . </returns>
        private FindRelationshipTypesResponse BuildTransportObject(IList<RelationshipTypeModel> listOfRelationshipTypes)
        {
            FindRelationshipTypesResponse typesRequest = new FindRelationshipTypesResponse();
            // When the director returns null, RelationshipTypes stays null. Any list, even an
            // empty one, produces a non-null list in the response.
            if (listOfRelationshipTypes != null)
            {
                typesRequest.RelationshipTypes = new List<RelationshipTypeData>();
                foreach (RelationshipTypeModel relationshipType in listOfRelationshipTypes)
                {
                    typesRequest.RelationshipTypes.Add(ServerObjectTranslator.Translate(relationshipType));
                }
            }

            return typesRequest;
        }

        /// <summary>
        ///   Request object requesting the Relationship Type Service
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            ///   Gets or sets RelationshipTypesSearchCriteriaData
            /// </summary>
            public RelationshipTypeSearchCriteriaData SearchCriteria { get; set; }
        }
    }
}
