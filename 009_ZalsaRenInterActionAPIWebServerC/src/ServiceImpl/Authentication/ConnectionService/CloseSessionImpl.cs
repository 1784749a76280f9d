/*
 * Ends a session. Initialize first checks the token, throwing for one not in the cache, and the
 * session is then removed from the shared cache by that token, so later requests with it fail. The
 * response carries no data.
 */
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.Authentication.ConnectionService
{
  public class CloseSessionImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<SimpleRequest, CloseSessionResponse>
  {
    #region IServiceMethodTokenAndRequestImpl<SimpleRequest,CloseSessionResponse> Members

    public CloseSessionResponse Execute(string token, SimpleRequest request)
    {
      CloseSessionResponse response = new CloseSessionResponse();

      Initialize(token, request.RequestId);

      CoreSessionCache.Instance.RemoveByToken(token); 

      return response;
    }
    #endregion
  }
}
