/*
 * Returns the details of a session already established under the given token. The token is
 * resolved through the base class, and the session user's account name, the user id and the token
 * are copied into the response, followed by the shared user and contact information. The request's
 * AccountName is not read. An error-code exception becomes ErrorCode in the response.
 */
using System;
using System.Security.Principal;
using Interface.Foundation.Common.Session;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.Authentication.ConnectionService
{
  public class AuthenticateWindowsSessionImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AuthenticateWindowsSessionImpl.Parameters, AuthenticateSessionResponse>
  {
    #region IServiceMethodTokenAndRequestImpl<AuthenticateWindowsSessionImpl.Parameters,AuthenticateSessionResponse> Members

    public AuthenticateSessionResponse Execute(string token, Parameters request)
    {
      AuthenticateSessionResponse response = new AuthenticateSessionResponse();
      try
      {
        Initialize(token, request.RequestId);

        CoreSession session = Session;
        // The account name comes from the session's user, not from the request parameters.
        response.AccountName = session.User.AccountName;
        response.UserId = session.UserID.ToString();
        response.SessionToken = session.Token;
        SharedAuthenticationCode.AddUserAndContactInformationToResponse(RequestContext, response);
      }
      catch (SimpleErrorCodeException ex)
      {
        response.ErrorCode = ex.ErrorCode;
      }

      return response;
    }
    #endregion

    private String GetUserNameFromPrincipal(IPrincipal principal)
    {
      string userName = "";
      if (principal != null)
      {
        string name = principal.Identity.Name;
        int indexOfBackslash = name.IndexOf(@"\");
        if (indexOfBackslash > 0)
        {
          userName = name.Substring(indexOfBackslash + 1);
        }
      }

      return userName;
    }

    public class Parameters : BaseRequest
    {
      private string m_accountName;

      public string AccountName
      {
        get { return m_accountName; }
        set { m_accountName = value; }
      }
    }
  }
}
