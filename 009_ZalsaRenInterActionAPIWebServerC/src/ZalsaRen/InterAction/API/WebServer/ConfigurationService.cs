/*
 * A WCF service that exposes two configuration calls, each handled by its own implementation
 * object without any session token. Any exception is first passed to
 * CheckForNetworkConnectivityExceptions with a null second argument and then rethrown with throw;,
 * which keeps the original stack trace unless the check itself throws.
 */
using System;
using System.ServiceModel;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ConfigurationService;

namespace ZalsaRen.InterAction.API.WebServer
{
  [ServiceBehavior(Name = "ConfigurationService", Namespace = "http://www.service.example/v1.0/API/WebServer")]
  public class ConfigurationService : BaseService, IConfigurationService
  {

    public GetBindingConfigurationResponse GetBindingConfiguration()
    {
      try
      {
        GetBindingConfigurationResponse response = new GetBindingConfigurationResponse();
        ConfigurationImpl serviceImpl = new ConfigurationImpl();
        // The endpoint binding metadata is the only field this call fills.
        response.EndpointBindingMetadata = serviceImpl.Execute();

        return response;
      }
      catch (Exception ex)
      {
        CheckForNetworkConnectivityExceptions(ex, null);
        throw;
      }
    }

    public GetAuthenticationConfigurationResponse GetAuthenticationConfiguration()
    {
      try
      {
        GetAuthenticationConfigurationResponse response = new GetAuthenticationConfigurationResponse();
        GetAuthenticationConfigurationImpl serviceImpl = new GetAuthenticationConfigurationImpl();
        // The implementation builds the whole response, so it replaces the instance created on the
        // line above.
        response = serviceImpl.Execute();

        return response;
      }
      catch (Exception ex)
      {
        CheckForNetworkConnectivityExceptions(ex, null);
        throw;
      }
    }
  }
}
