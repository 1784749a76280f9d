/*
 * Serves a unit-of-measure search by turning the optional transport criteria into a core model,
 * passing it to the unit-of-measure director and translating the returned list into the response.
 * Unlike the task type search there is no total count, because the director returns a bare list.
 */
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Translators;
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.ServiceInfrastructure;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindUnitsOfMeasureImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindUnitsOfMeasureImpl.Parameters, FindUnitsOfMeasureResponse>
    {
        public class Parameters : BaseRequest
        {
            public UnitOfMeasureSearchCriteriaData SearchCriteria { get; set; }
        }

        public FindUnitsOfMeasureResponse Execute(string token, Parameters request)
        {
            FindUnitsOfMeasureResponse response = new FindUnitsOfMeasureResponse();
            Initialize(token, request.RequestId);

            // Stays null when no criteria were sent, so the director sees null rather than an
            // empty model.
            UnitOfMeasureSearchCriteriaModel searchCriteria = null;
            if (request.SearchCriteria != null)
            {
                searchCriteria = new UnitOfMeasureSearchCriteriaModel(request.SearchCriteria);
            }

            UnitOfMeasureDirector unitOfMeasureDirector = RequestContext.Directors.UnitOfMeasureDirector;
            List<UnitOfMeasureModel> results = unitOfMeasureDirector.FindUnitsOfMeasure(searchCriteria);

            // A null list from the director leaves UnitsOfMeasure as the response was constructed,
            // while an empty list is still translated.
            if (results != null)
            {
                response.UnitsOfMeasure = ServerObjectTranslator.Translate(results);
            }
            return response;
        }
    }
}
