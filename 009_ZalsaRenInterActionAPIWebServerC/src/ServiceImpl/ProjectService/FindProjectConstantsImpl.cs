using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
	public class FindProjectConstantsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindProjectConstantsImpl.Parameters, FindProjectConstantsResponse>
	{
		public class Parameters : BaseRequest
		{
			// Defines the Project constants for which to check
			public ProjectConstantSearchCriteriaData SearchCriteria { get; set; }
		}

		/// <summary>
		/// Finds project constants matching optional criteria. A null criteria object is passed to
		/// the director as a null model.
		/// </summary>
		public FindProjectConstantsResponse Execute(string token, Parameters request)
		{
			// Connect to the DB
			Initialize(token, request.RequestId);

			// Validate the search criteria
			// We have to do this here instead of in the core (ProjectTemplateAccess), since we get nulls
			// from the web parsing already and can't distinguish between missing fields and guids that
			// won't parse.
			var validator = new SimpleTranslateValidator();

			// Both ids are optional, but any id that is supplied must be a V4 guid. These lines
			// run only when search criteria are supplied.
			if (request.SearchCriteria != null)
			{
				validator.ValidateDomainIdArgument(request.SearchCriteria.Id, "Id", DomainId.IdType.V4Guid, RequiredIndicator.Optional);
				validator.ValidateDomainIdArgument(request.SearchCriteria.ProjectTypeId, "ProjectTypeId", DomainId.IdType.V4Guid, RequiredIndicator.Optional);
			}

			ProjectConstantSearchCriteriaModel apiModel = null;

			if (request.SearchCriteria != null)
			{
				apiModel = new ProjectConstantSearchCriteriaModel(request.SearchCriteria);
			}

			// Find the project constant(s)
			var director = RequestContext.Directors.ProjectConstantDirector;
			var projectConstantsList = director.FindProjectConstants(apiModel);

			// Package up the results for delivery
			return new FindProjectConstantsResponse { ProjectConstants = ServerObjectTranslator.TranslateToTransportList(projectConstantsList) };
		}
	}
}
