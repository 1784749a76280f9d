/*
 * Exposes the authentication and proxy operations of a WCF service. Each public method fills the
 * Parameters object nested in the matching Impl type and hands it, with an operation name, to one
 * of the generic execute helpers inherited from BaseService, then returns that helper's response
 * unchanged. The class keeps no state of its own, so the calls are independent and can come in any
 * order. AuthenticateInterActionSession is the only method here that goes through
 * ExecuteRequestOnly; the others use ExecuteRequestAndToken. CloseSession sends a shared
 * SimpleRequest instead of an Impl-specific parameter object.
 */
using System.ServiceModel;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.Authentication
{
  /// <summary>
  /// The ServiceBehavior attribute sets the service name and XML namespace that WCF publishes for
  /// this endpoint, so changing either alters the contract clients see.
  /// </summary>
  [ServiceBehavior(Name = "ConnectionService", Namespace = "http://www.vendor.example/v1.0/API/WebServer")]
  public class ConnectionService : BaseService, IConnectionService
  {
    public AuthenticateSessionResponse AuthenticateInterActionSession(string accountName)
    {
      CoreAdapter.ServiceImpl.Authentication.ConnectionService.AuthenticateInterActionSessionImpl.Parameters p = new CoreAdapter.ServiceImpl.Authentication.ConnectionService.AuthenticateInterActionSessionImpl.Parameters();
      p.AccountName = accountName;
      p.Password = "";
      // The string argument is the operation name given to the helper; in every method of these
      // services it matches the public method's own name.
      return ExecuteRequestOnly<CoreAdapter.ServiceImpl.Authentication.ConnectionService.AuthenticateInterActionSessionImpl, CoreAdapter.ServiceImpl.Authentication.ConnectionService.AuthenticateInterActionSessionImpl.Parameters, AuthenticateSessionResponse>("AuthenticateInterActionSession", p);
    }

    public AuthenticateSessionResponse AuthenticateWindowsSession()
    {
      // No field of the parameter object is set here; it is dispatched exactly as constructed.
      CoreAdapter.ServiceImpl.Authentication.ConnectionService.AuthenticateWindowsSessionImpl.Parameters p = new CoreAdapter.ServiceImpl.Authentication.ConnectionService.AuthenticateWindowsSessionImpl.Parameters();
      return ExecuteRequestAndToken<CoreAdapter.ServiceImpl.Authentication.ConnectionService.AuthenticateWindowsSessionImpl, CoreAdapter.ServiceImpl.Authentication.ConnectionService.AuthenticateWindowsSessionImpl.Parameters, AuthenticateSessionResponse>("AuthenticateWindowsSession", p);
    }

    public CloseSessionResponse CloseSession(string sessionToken)
    {
      // The request type is the general SimpleRequest rather than a Parameters class nested in
      // CloseSessionImpl, and nothing is set on it before dispatch.
      return ExecuteRequestAndToken<CoreAdapter.ServiceImpl.Authentication.ConnectionService.CloseSessionImpl, CoreAdapter.ServiceImpl.SimpleRequest, CloseSessionResponse>("CloseSession", new CoreAdapter.ServiceImpl.SimpleRequest());
    }
      
    public GetProxyForResponse GetProxyFor(string proxyUserId)
    {
      CoreAdapter.ServiceImpl.Authentication.ConnectionService.GetProxyForImpl.Parameters p = new CoreAdapter.ServiceImpl.Authentication.ConnectionService.GetProxyForImpl.Parameters();
      // The proxy user id is copied as given; any check on it is left to GetProxyForImpl.
      p.ProxyUserId = proxyUserId;
      return ExecuteRequestAndToken<CoreAdapter.ServiceImpl.Authentication.ConnectionService.GetProxyForImpl, CoreAdapter.ServiceImpl.Authentication.ConnectionService.GetProxyForImpl.Parameters, GetProxyForResponse>("GetProxyFor", p);
    }

    public FindProxyUsersResponse FindProxyUsers(ProxyForSearchCriteriaData proxyForSearchCriteria)
    {
      CoreAdapter.ServiceImpl.Authentication.ConnectionService.FindProxyUsersImpl.Parameters p = new CoreAdapter.ServiceImpl.Authentication.ConnectionService.FindProxyUsersImpl.Parameters();
      p.UserId = proxyForSearchCriteria.UserId;
      p.ProxyUse = proxyForSearchCriteria.ProxyUse;
      // GetValueOrDefault turns a null IncludeProxiesWithNoFirmContact into false, so the Impl
      // always receives a plain bool; a criteria value of true passes through as true. UserId and
      // ProxyUse are copied as they are.
      p.IncludeProxiesWithNoFirmContact = proxyForSearchCriteria.IncludeProxiesWithNoFirmContact.GetValueOrDefault();
      return ExecuteRequestAndToken<CoreAdapter.ServiceImpl.Authentication.ConnectionService.FindProxyUsersImpl, CoreAdapter.ServiceImpl.Authentication.ConnectionService.FindProxyUsersImpl.Parameters, FindProxyUsersResponse>("FindProxyUsers", p);
    }

  }
}
