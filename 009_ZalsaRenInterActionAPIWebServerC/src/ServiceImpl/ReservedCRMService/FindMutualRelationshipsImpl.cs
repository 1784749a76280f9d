/*
 * Finds the mutual relationships between a contact and a related contact. Execute builds optional
 * return options, requires search criteria, and parses both ids. It then queries the
 * MutualRelationshipsDirector and translates each part of the result into transport lists.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService
{
    using System.Collections.Generic;
    using Core.Directors;
    using Core.Exceptions;
    using Core.Translators;
    using Core.Models;
    using Interface.Foundation.Common;
    using Transport.Requests;
    using Transport.Responses;

    public class FindMutualRelationshipsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindMutualRelationshipsImpl.Parameters, FindMutualRelationshipsResponse>
    {
        public FindMutualRelationshipsResponse Execute(string token, Parameters request)
        {
            var response = new FindMutualRelationshipsResponse();
            this.Initialize(token, request.RequestId);

            // Return options stay null when none are sent. The model is built before the criteria
            // are checked, so it is created even for a request that then fails on missing
            // criteria.
            MutualRelationshipReturnOptionsModel returnOptions = null;
            if (request.ReturnOptions != null)
            {
                returnOptions = new MutualRelationshipReturnOptionsModel(request.ReturnOptions);
            }

            if (request.SearchCriteria == null)
            {
                MissingArgumentException.Throw("mutualRelationshipSearchCriteria");
            }

            // Both ids are parsed with the true flag and labelled by their criteria property
            // names.
            var contactId = ParseIdArgument(request.SearchCriteria.ContactId, "ContactId", true);
            var relatedContactId = ParseIdArgument(request.SearchCriteria.RelatedContactId, "RelatedContactId", true);

            var director = this.RequestContext.Directors.MutualRelationshipsDirector;
            var results = director.FindMutualRelationships(contactId, relatedContactId, returnOptions);

            // Contacts and RelatedContacts are left null on the response when the director returns
            // none.
            if (results.Contacts != null)
            {
                response.Contacts = ServerObjectTranslator.TranslateToTransportList(results.Contacts);
            }

            if (results.RelatedContacts != null)
            {
                response.RelatedContacts = ServerObjectTranslator.TranslateToTransportList(results.RelatedContacts);
            }

            // Relationships always receives a list, empty when the director returns null, so
            // callers can read it without a null check.
            if (results.Relationships != null)
            {
                response.Relationships = ServerObjectTranslator.TranslateToTransportList(results.Relationships);
            }
            else
            {
                response.Relationships = new List<Transport.Objects.RelationshipData>();
            }

            return response;
        }

        public class Parameters : BaseRequest
        {
            public MutualRelationshipSearchCriteriaData SearchCriteria { get; set; }
            public MutualRelationshipReturnOptionsData ReturnOptions { get; set; }
        }
    }
}
