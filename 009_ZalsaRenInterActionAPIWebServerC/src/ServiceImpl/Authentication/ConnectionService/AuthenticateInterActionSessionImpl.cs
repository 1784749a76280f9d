/*
 * Authenticates a caller and returns the session's details. If the security header carries a
 * session token, the existing session is reused; otherwise a new session is opened from the
 * account name and password, added to the shared cache and used to build the request context. On
 * both paths the account name is then validated, and the response is filled with the account name,
 * user id, token, and user and contact details. A SimpleErrorCodeException becomes an error code
 * in the response; any other exception propagates.
 */
using System;
using System.Security.Principal;
using Interface.Foundation.Common;
using Interface.Foundation.Common.Session;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.Authentication.ConnectionService
{
  public class AuthenticateInterActionSessionImpl : BaseServiceImpl, IServiceMethodRequestOnlyImpl<AuthenticateInterActionSessionImpl.Parameters, AuthenticateSessionResponse>
  {
    #region IServiceMethodRequestOnlyImpl<AuthenticateInterActionSessionImpl.Parameters,AuthenticateSessionResponse> Members

    public AuthenticateSessionResponse Execute(Parameters request)
    {
      AuthenticateSessionResponse response = new AuthenticateSessionResponse();
      try
      {
        // An empty token means the header gave no identity, which selects the login path below.
        String token = String.Empty;

        // check if user's token is passed along w/ the request (via security header)
        InterActionIdentity identity = BehaviorHelper.GetCurrentIdentity();
        if (identity != null)
        {
          token = identity.SessionToken;
        }

        CoreSession session = null;
        if (!String.IsNullOrEmpty(token))
        {
          // Initialize throws when the token is not in the cache, so the lookup on the next line
          // only runs for a token already known to the cache.
          Initialize(token, request.RequestId);
          session = CoreSessionCache.Instance.GetByToken(token);
        }
        else
        {
          session = new CoreSession();
          session.OpenSession(request.AccountName, request.Password);
          // The new session is cached so that later requests carrying its token can find it
          // through Initialize(token, ...). This path initializes from the session object itself,
          // without a cache lookup.
          CoreSessionCache.Instance.Add(session);
          Initialize(session, request.RequestId);
        }

        var validator = new AuthenticationValidator(RequestContext);
        // The request's account name is validated on both paths, including the token path where no
        // password is used.
        validator.Validate(request.AccountName);

        response.AccountName = request.AccountName;
        response.UserId = session.UserID.ToString();
        response.SessionToken = session.Token;
        SharedAuthenticationCode.AddUserAndContactInformationToResponse(RequestContext, response);
      }
      catch (SimpleErrorCodeException ex)
      {
        // Only error-code exceptions are turned into a response field, so the fields set before
        // the failure may still be present alongside ErrorCode.
        response.ErrorCode = ex.ErrorCode;
      }

      return response;
    }
    #endregion

    public class Parameters : BaseRequest
    {
      private string m_accountName;
      public string AccountName
      {
        get { return m_accountName; }
        set { m_accountName = value; }
      }

      private string m_password;
      public string Password
      {
        get { return m_password; }
        set { m_password = value; }
      }
    }
  }
}
