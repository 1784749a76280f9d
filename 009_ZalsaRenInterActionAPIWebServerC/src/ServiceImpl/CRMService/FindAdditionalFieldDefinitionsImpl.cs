/*
 * Serves a search for additional field definitions. Once the caller's token and request id are set
 * up and the request is validated, the optional search criteria, return options and sort context
 * are turned into core models, each left null when its source is absent. The additional field
 * definition director from RequestContext runs the search. Its result is translated back into a
 * response holding the definition list and the total count. The nested Parameters class is the
 * data contract the request arrives in, named ExecuteRequest.
 */
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// This service method allows the caller to find Additional Field Definitions
    /// </summary>
    public class FindAdditionalFieldDefinitionsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindAdditionalFieldDefinitionsImpl.Parameters, FindAdditionalFieldDefinitionsResponse>
    {
        #region IServiceMethodTokenAndRequestImpl Members

        /// <summary>
        /// running the service method
        /// </summary>
        /// <param name="token"> API token identifying user </param>
        /// <param name="request">input data parameters</param>
        /// <returns> output data parameters</returns>
        public FindAdditionalFieldDefinitionsResponse Execute(string token, FindAdditionalFieldDefinitionsImpl.Parameters request)
        {
            // Called before anything reads RequestContext, which supplies the director further
            // down.
            Initialize(token, request.RequestId);

            // The whole request goes through the validator before any model is built, so the model
            // constructors below only see requests that passed it.
            var findAdditionalFieldDefinitionsValidator = new Validators.FindAdditionalFieldDefinitionsTranslateValidator();
            findAdditionalFieldDefinitionsValidator.Validate(request);

            // Stays null when the caller sends no criteria, and the director then receives that
            // null.
            Core.Models.AdditionalFieldDefinitionSearchCriteriaModel searchCriteriaModel = null;

            if (request.SearchCriteria != null)
            {
                searchCriteriaModel = new Core.Models.AdditionalFieldDefinitionSearchCriteriaModel(request.SearchCriteria);
            }

            Core.Models.AdditionalFieldDefinitionReturnOptionsModel returnOptionsModel = null;
            if (request.ReturnOptions != null)
            {
                returnOptionsModel = new Core.Models.AdditionalFieldDefinitionReturnOptionsModel(request.ReturnOptions);
            }

            // Built only when ReturnOptions and its SortContext are both present; the && keeps a
            // null ReturnOptions from being dereferenced. For example, a request with
            // ReturnOptions but no SortContext gets a return options model and a null sort model.
            Core.Models.SortModel<Common.Enumeration.AdditionalFieldDefinitionSortFields> sortModel = null;
            if ((request.ReturnOptions != null) && (request.ReturnOptions.SortContext != null))
            {
                sortModel = new Core.Models.SortModel<Common.Enumeration.AdditionalFieldDefinitionSortFields>(request.ReturnOptions.SortContext);
            }

            var director = RequestContext.Directors.AdditionalFieldDefinitionDirector;
            var findAdditionalFieldDefinitionsResponse = new FindAdditionalFieldDefinitionsResponse();

            var findResult = director.FindAdditionalFieldDefinitions(searchCriteriaModel, returnOptionsModel, sortModel);

            // When the director returns no list, AdditionalFieldDefinitions is left unset on the
            // response rather than set to an empty list.
            if (findResult.AdditionalFieldDefinitions != null)
            {
                var findResultModelList = findResult.AdditionalFieldDefinitions;
                findAdditionalFieldDefinitionsResponse.AdditionalFieldDefinitions = ServerObjectTranslator.TranslateToTransportList(findResultModelList);
            }

            // The total count is copied as the director gave it, with no check.
            findAdditionalFieldDefinitionsResponse.TotalCount = findResult.TotalCount;

            return findAdditionalFieldDefinitionsResponse;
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
            /// holds all the search criteria required for this search
            /// </summary>
            [DataMember(IsRequired = false)]
            public AdditionalFieldDefinitionSearchCriteriaData SearchCriteria { get; set; }

            /// <summary>
            /// holds all the return options required for the search results
            /// </summary>
            [DataMember(IsRequired = false)]
            public AdditionalFieldDefinitionReturnOptionsData ReturnOptions { get; set; }
        }
        #endregion
    }
}
