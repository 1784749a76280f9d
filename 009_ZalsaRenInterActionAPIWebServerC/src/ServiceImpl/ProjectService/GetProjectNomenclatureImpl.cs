/*
 * Returns the wording a module uses for a nomenclature token. The token string is looked up among
 * the known nomenclature tokens, and the module id is parsed. The translate validator checks both,
 * and then the nomenclature director is queried with the token's value and the module id. The
 * response carries nomenclature data only when the director finds a model.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class GetProjectNomenclatureImpl : BaseServiceImpl,
    IServiceMethodTokenAndRequestImpl<GetProjectNomenclatureImpl.Parameters,
      GetProjectNomenclatureResponse>
    {
        public GetProjectNomenclatureResponse Execute(string token, Parameters request)
        {
            GetProjectNomenclatureResponse response = new GetProjectNomenclatureResponse();
            Initialize(token, request.RequestId);

            var tokenFromUri = NomenclatureTokens.GetTokenByTokenValue(request.Token);
            var moduleId = Interface.Foundation.Common.DomainId.Parse(request.ModuleId);

            GetProjectNomenclatureTranslateValidator validator = new GetProjectNomenclatureTranslateValidator();
            validator.Validate(tokenFromUri, moduleId);

            // The director is given the token's Value rather than the token object returned by the
            // lookup.
            var token2 = tokenFromUri.Value;
            var nomenclatureModel = RequestContext.Directors.NomenclatureDirector.GetProjectNomenclature(token2, moduleId);
            // When the director returns null, Nomenclature is left unset and the response is
            // returned without data. Otherwise the article, plural and value are copied across
            // unchanged.
            if (nomenclatureModel != null)
            {
                response.Nomenclature = new NomenclatureData
                {
                    IndefiniteArticle = nomenclatureModel.IndefiniteArticle,
                    PluralValue = nomenclatureModel.PluralValue,
                    Value = nomenclatureModel.Value
                };
            };

            return response;
        }

        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Identifier of the module whose nomenclature is returned.
            /// </summary>
            public string ModuleId { get; set; }

            /// <summary>
            /// Token specifying which nomenclature to return
            /// </summary>
            public string Token { get; set; }
        }
    }
}
