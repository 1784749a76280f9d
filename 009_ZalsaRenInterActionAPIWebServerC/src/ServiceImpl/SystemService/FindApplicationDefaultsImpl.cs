/*
 * Returns the application default settings that match optional search criteria. The request is
 * initialized from the token. When criteria are sent, their Id is validated as an optional domain
 * id and the criteria are wrapped in ApplicationDefaultSearchCriteriaModel. The
 * ApplicationDefaultDirector from RequestContext then runs the search, and the resulting model
 * list is translated into transport objects on the response. When no criteria are sent, the
 * director is called with a null model.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService
{
    public class FindApplicationDefaultsImpl :
        BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindApplicationDefaultsImpl.Parameters, FindApplicationDefaultsResponse>
    {
        public FindApplicationDefaultsResponse Execute(string token, Parameters request)
        {
            FindApplicationDefaultsResponse response = new FindApplicationDefaultsResponse();

            Initialize(token, request.RequestId);


            // Prepare the search request
            ApplicationDefaultSearchCriteriaModel modelSearch = null;
            var validator = new SimpleTranslateValidator();
            if (request.SearchCriteriaData != null)
            {
                // Validation runs before the model is built, so the Id is checked before it
                // reaches the model constructor. RequiredIndicator.Optional lets the Id be absent.
                validator.ValidateDomainIdArgument(request.SearchCriteriaData.Id, "Id", default(Interface.Foundation.Common.DomainId.IdType), RequiredIndicator.Optional);
                modelSearch = new ApplicationDefaultSearchCriteriaModel(request.SearchCriteriaData);
            }

            ApplicationDefaultDirector adDirector = RequestContext.Directors.ApplicationDefaultDirector;
            // modelSearch is still null here when the request had no SearchCriteria.
            List<ApplicationDefaultModel> settings = adDirector.FindApplicationDefaults(modelSearch);
                
            // Build the response
            response.ApplicationDefaults = ServerObjectTranslator.TranslateToTransportList(settings);
            return response;
        }

        public class Parameters :
            BaseRequest
        {
            public ApplicationDefaultSearchCriteriaData SearchCriteriaData
            {
                get;
                set;
            }
        }
    }
}
