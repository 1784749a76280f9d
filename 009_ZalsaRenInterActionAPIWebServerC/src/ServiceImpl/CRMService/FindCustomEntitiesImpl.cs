/*
 * Runs a custom entity search. It checks that an entity identifier is given, builds Core models
 * from the optional criteria, return options and paging options, asks the CustomEntityDirector for
 * matches and maps the result back to a transport response. Besides the entities themselves, the
 * response carries their field definitions and entity definitions, the paging flag and total
 * count, and any related projects and contacts.
 */
using System.Data;
using System.Linq;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindCustomEntitiesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindCustomEntitiesImpl.Parameters, FindCustomEntitiesResponse>
    {
        public FindCustomEntitiesResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            // The entity identifier is required: a null or empty value fails with
            // MissingArgumentException naming the transport field, before any director call is
            // made.
            if (string.IsNullOrEmpty(request.SearchCriteria.EntityIdentifier))
            {
                throw new MissingArgumentException { ArgumentName = "CustomEntitySearchCriteriaData.EntityIdentifier" };
            }

            var search = new FindCustomEntitiesResponse();
            var result = GetFindResult(request);
            // A null director result yields an empty response with none of the lists, flags or
            // counts set.
            if (result == null) return search;

            var translator = new CustomEntityTranslator();
            search.CustomEntities = translator.TranslateToTransportList<CustomEntityModel, CustomEntityData>(result.CustomEntities);
            search.HasNextPage = result.HasNextPage;

            var customEntityFieldDefinitionTranslator = new CustomEntityFieldDefinitionTranslator();
            // Field definitions and entity definitions are each translated item by item with their
            // own translator into new lists.
            search.CustomEntityFieldDefinition =
                result.CustomEntityFieldDefinitions.Select(obj => customEntityFieldDefinitionTranslator.TranslateToTransport(obj)).ToList();

            var customEntityDefinitionTranslator = new CustomEntityDefinitionTranslator();
            search.CustomEntityDefinition =
                result.CustomEntityDefinitions.Select(obj => customEntityDefinitionTranslator.TranslateToTransport(obj)).ToList();
            // TotalCount is only copied when the director supplied one.
            if (result.TotalCount != null)
            {
                search.TotalCount = result.TotalCount;
            }

            // Projects and contacts are only set when the list is non-empty, so an empty related
            // list leaves the response property at its default instead of an empty list.
            if (result.Projects != null && result.Projects.Count > 0)
            {
                search.Projects = ServerObjectTranslator.TranslateToTransportList(result.Projects);
            }

            if (result.Contacts != null && result.Contacts.Count > 0)
            {
                search.Contacts = ServerObjectTranslator.TranslateToTransportList(result.Contacts);
            }
             
            return search;
        }        
        
        /// <summary>
        /// Converts each optional transport object to its Core model, leaving it null when absent,
        /// and passes the three to the director; it reads RequestContext, which Execute sets up
        /// through Initialize first.
        /// </summary>
        private CustomEntityDirector.FindCustomEntitiesResult GetFindResult(Parameters request)
        {
            var customEntityDirector = RequestContext.Directors.CustomEntityDirector;
            CustomEntitySearchCriteriaModel searchCriteria = null;
            if (request.SearchCriteria != null)
            {
                searchCriteria = new CustomEntitySearchCriteriaModel(request.SearchCriteria);
            }
            CustomEntityReturnOptionsModel returnOptions = null;
            if (request.ReturnOptions != null)
            {
                returnOptions = new CustomEntityReturnOptionsModel(request.ReturnOptions);
            }
            PagingOptionsModel pagingOptions = null;
            if (request.PagingOptions != null)
            {
                pagingOptions = new PagingOptionsModel(request.PagingOptions);
            }

            CustomEntityDirector.FindCustomEntitiesResult result = customEntityDirector.FindCustomEntities(searchCriteria, returnOptions, pagingOptions);
            return result;
        }
        
        public class Parameters : BaseRequest
        {            
            public CustomEntitySearchCriteriaData SearchCriteria { get; set; }
            public CustomEntityReturnOptionsData ReturnOptions { get; set; }
            public PageContextData PagingOptions { get; set; }
        }
    }
}
