/*
 * Lists proxy users. The optional user id and the required proxy-use value are validated as
 * arguments, then parsed. They are passed to the user director together with the flag for proxies
 * that have no firm contact. Each returned user model is translated into a transport UserData
 * object, in the order the director returned them. TotalCount is the full number of models
 * returned, so it always equals the length of Users; there is no paging.
 */
using System.Collections.Generic;
using DomainId = Interface.Foundation.Common.DomainId;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Controllers;
using ZalsaRen.InterAction.API.Core.Controllers.AppServer;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Core.Translators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.Authentication.ConnectionService
{
  public class FindProxyUsersImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindProxyUsersImpl.Parameters, FindProxyUsersResponse>
  {
    #region IServiceMethodTokenAndRequestImpl<Parameters,FindProxyUsersResponse> Members

    public FindProxyUsersResponse Execute(string token, Parameters request)
    {
      FindProxyUsersResponse response = new FindProxyUsersResponse();

      Initialize(token, request.RequestId);

      SimpleValidator validator = new SimpleValidator(RequestContext);
      // UserId may be empty, in which case a null id is passed to the director. ProxyUse must be
      // present and name a value of the enumerated type.
      validator.ValidateDomainIdArgument(request.UserId, "UserId", DomainId.IdType.Database, RequiredIndicator.Optional);
      validator.ValidateEnumeratedTypeArgument<ProxyUse>(request.ProxyUse, "ProxyUse", RequiredIndicator.Required);

      DomainId userId = null;
      if (!string.IsNullOrEmpty(request.UserId))
      {
        // Parsing runs only after validation of the same string, and only when it is non-empty.
        userId = DomainId.Parse(request.UserId);
      }
      ProxyUse proxyUse = ExtensibleEnum<ProxyUse>.Parse(request.ProxyUse);

      UserDirector director = RequestContext.Directors.UserDirector;
      IList<UserModel> proxyUserModels = director.GetProxyUsers(userId, proxyUse, request.IncludeProxiesWithNoFirmContact);

      response.Users = BuildResponse(proxyUserModels);
      // Counted from the model list, which maps one to one onto Users.
      response.TotalCount = proxyUserModels.Count;

      return response;
    }
    #endregion

    /// <summary>
    /// Translates each model in order. An empty list gives an empty list rather than null.
    /// </summary>
    private List<UserData> BuildResponse(IList<UserModel> listModel)
    {
      List<UserData> responseList =  new List<UserData>();
      foreach (UserModel model in listModel)
      {
        responseList.Add(ServerObjectTranslator.Translate(model));
      }

      return responseList;
    }

    public class Parameters : BaseRequest
    {
      public string UserId { get; set; }
      public string ProxyUse { get; set; }
      public bool IncludeProxiesWithNoFirmContact { get; set; }
    }
  }
}
