/*
 * Looks up project nomenclature entries. The search criteria are wrapped in a model, and the
 * nomenclature director returns a list of NomenclatureModel. Each model is copied field by field
 * into a NomenclatureData, with the type and ids converted to strings. No validator runs here; the
 * search criteria go straight into the model constructor.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    /// <summary>
    /// Service implementation for an API operation
    /// </summary>
    public class FindProjectNomenclatureImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindProjectNomenclatureImpl.Parameters, FindProjectNomenclatureResponse>
    {
        /// <summary>
        /// Implements the service method
        /// </summary>
        /// <param name="token">The authentication token (blank valid for anonymous)</param>
        /// <param name="request">The request parameters</param>
        /// <returns>Response object</returns>
        public FindProjectNomenclatureResponse Execute(
            string token,
            Parameters request)
        {
            FindProjectNomenclatureResponse response = new FindProjectNomenclatureResponse();

            Initialize(token, request.RequestId);

            // request.SearchCriteria is handed to the model constructor without a null check at
            // this point.
            var searchCriteria = new ProjectNomenclatureSearchCriteriaModel(request.SearchCriteria);

            NomenclatureDirector nomenclatureDirector = RequestContext.Directors.NomenclatureDirector;
            List<NomenclatureModel> projectDataNomenclatures = 
                nomenclatureDirector.FindProjectNomenclature(searchCriteria);

            // A null list from the director leaves ProjectNomenclatures unassigned, while an empty
            // list yields an empty, non-null collection.
            if (projectDataNomenclatures != null)
            {
                response.ProjectNomenclatures = new List<NomenclatureData>();
                for (var i = 0; i < projectDataNomenclatures.Count; i++)
                {
                    NomenclatureData nomenclature = new NomenclatureData();
                    nomenclature.IndefiniteArticle = projectDataNomenclatures[i].IndefiniteArticle;
                    // NomenclatureType is converted with ToString, unlike the text fields, which
                    // are copied as they are.
                    nomenclature.NomenclatureType = projectDataNomenclatures[i].NomenclatureType.ToString();
                    nomenclature.PluralValue = projectDataNomenclatures[i].PluralValue;
                    nomenclature.Value = projectDataNomenclatures[i].Value;
                    // Id and ProjectTypeId are converted only when they are not null, so a missing
                    // id stays null in the transport object instead of failing on ToString.
                    if (projectDataNomenclatures[i].Id != null)
                    {
                        nomenclature.Id = projectDataNomenclatures[i].Id.ToString();
                    }
                    if (projectDataNomenclatures[i].ProjectTypeId != null)
                    {
                        nomenclature.ProjectTypeId = projectDataNomenclatures[i].ProjectTypeId.ToString();
                    }

                    // Entries are added in the director's order, one per model.
                    response.ProjectNomenclatures.Add(nomenclature);
                }
            }
		    
			return response;
        }

        /// <summary>
        /// Method parameters
        /// </summary>
        public class Parameters : BaseRequest
        {
            public ProjectNomenclatureSearchCriteriaData SearchCriteria { get; set; }
        }
    }
}
