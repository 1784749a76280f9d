/*
 * Handles the service call that initializes client analysis statistics. It resolves the token to a
 * cached session and builds the request context, then asks the client analysis statistics director
 * to initialize its statistics and returns an empty response. Parameters adds nothing to the base
 * request fields.
 */
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Core.Controllers;
using ZalsaRen.InterAction.API.Core.Controllers.AppServer;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.AnalysisService
{
  public class InitializeClientAnalysisStatisticsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<InitializeClientAnalysisStatisticsImpl.Parameters, InitializeClientAnalysisStatisticsResponse>
  {
    #region IServiceMethodTokenAndRequestImpl<InitializeClientAnalysisStatisticsImpl.Parameters, InitializeClientAnalysisStatisticsResponse> Members

    public InitializeClientAnalysisStatisticsResponse Execute(string token, Parameters request)
    {
      // Initialize throws InvalidSessionToken when no cached session matches the token. It must
      // run first, because RequestContext is null until it has run.
      Initialize(token, request.RequestId);

      InitializeClientAnalysisStatisticsResponse response = new InitializeClientAnalysisStatisticsResponse();
      RequestContext.Directors.ClientAnalysisStatisticsDirector.InitializeStatistics();

      // The response carries no data of its own, so a caller learns of success only from the
      // absence of an exception.
      return response;
    }
    #endregion

    public class Parameters : BaseRequest
    {
    }
  }
}
