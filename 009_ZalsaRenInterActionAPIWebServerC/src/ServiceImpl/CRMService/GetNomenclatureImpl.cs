/*
 * Looks up the nomenclature entry for a token string and returns its value, plural form and
 * indefinite article. The string is first mapped to a known nomenclature token. The director is
 * then queried, and any result is copied into a NomenclatureData.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
	using Core.Exceptions;
	using Core.Models;
	using Transport.Objects;
	using Transport.Requests;
	using Transport.Responses;

	public class GetNomenclatureImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<GetNomenclatureImpl.Request, GetNomenclatureResponse>
	{
		public GetNomenclatureResponse Execute(string token, Request request)
		{
			var response = new GetNomenclatureResponse();
			this.Initialize(token, request.RequestId);

			var parsedToken = Common.NomenclatureTokens.GetTokenByTokenValue(request.Token);
			// An unrecognized token string goes to InvalidArgumentException.Throw before the
			// director is consulted.
			if (!parsedToken.HasValue)
			{
				InvalidArgumentException.Throw("token");
			}
			var tokenValue = parsedToken.Value;

			var nomenclature = this.RequestContext.Directors.NomenclatureDirector.GetNomenclature(tokenValue);
			// When the director returns null, Nomenclature is left unset on the response.
			if (nomenclature != null)
			{
				response.Nomenclature = new NomenclatureData
				{
					IndefiniteArticle = nomenclature.IndefiniteArticle,
					PluralValue = nomenclature.PluralValue,
					Value = nomenclature.Value
				};
			}

			return response;
		}

		public class Request : BaseRequest
		{
			public string Token { get; set; }
		}
	}
}
