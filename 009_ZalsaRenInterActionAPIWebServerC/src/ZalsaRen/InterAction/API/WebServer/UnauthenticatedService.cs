/*
 * Serves the WCF operations of the unauthenticated endpoint: a health check, log configuration
 * lookup and a mock echo operation. HealthCheck and FindLogConfiguration dispatch to Impl types
 * through BaseService's ExecuteNoParameters and ExecuteRequestOnly. GetLogConfiguration reuses
 * FindLogConfiguration with the same single-match rule as the Get methods of the other services.
 * MockObjectWithValueTypes does all its work locally and calls no helper.
 */
using System.ServiceModel;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.MockObjects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Text;

namespace ZalsaRen.InterAction.API.WebServer
{
  [ServiceBehavior(Name = "UnauthenticatedService", Namespace = "http://www.vendor.example/v1.0/API/WebServer")]
  public class UnauthenticatedService : BaseService, IUnauthenticatedService
  {
    public HealthCheckResponse HealthCheck()
    {
      return ExecuteNoParameters<CoreAdapter.ServiceImpl.UnauthenticatedService.HealthCheckImpl, HealthCheckResponse>("HealthCheck");
    }

    public FindLogConfigurationResponse FindLogConfiguration(LogConfigurationSearchCriteriaData logConfigurationSearchCriteria)
    {
      CoreAdapter.ServiceImpl.UnauthenticatedService.FindLogConfigurationImpl.Parameters p = new CoreAdapter.ServiceImpl.UnauthenticatedService.FindLogConfigurationImpl.Parameters();
      p.SearchCriteria = logConfigurationSearchCriteria;
      // This uses ExecuteRequestOnly, like AuthenticateInterActionSession, rather than
      // ExecuteRequestAndToken.
      return ExecuteRequestOnly<CoreAdapter.ServiceImpl.UnauthenticatedService.FindLogConfigurationImpl, CoreAdapter.ServiceImpl.UnauthenticatedService.FindLogConfigurationImpl.Parameters, FindLogConfigurationResponse>("FindLogConfiguration", p);
    }

    public FindLogConfigurationResponse GetLogConfiguration(string logConfigurationId)
    {
      // Perform the search
      LogConfigurationSearchCriteriaData data = new LogConfigurationSearchCriteriaData();
      data.Id = logConfigurationId;

      FindLogConfigurationResponse response = FindLogConfiguration(data);

      // Only a non-null list with ErrorCode NotSet and a count other than one becomes an error.
      // Two entries yield MultipleRecordsMatchedNothingReturned, and none yield
      // InputIdNotFoundInDatabase, reported against logConfigurationId.
      if (response.LogConfigEntries == null || response.ErrorCode != ErrorCode.NotSet || response.LogConfigEntries.Count == 1)
      {
        // No fix, either invalid objects or a successful call
        return response;
      }

      if (response.LogConfigEntries.Count > 1)
      {
        response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
      }
      else if (response.LogConfigEntries.Count == 0)
      {
        response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
      }
      return AddErrorDetails(response, "logConfigurationId", logConfigurationId);
    }

    public MockAndrewResponse MockObjectWithValueTypes(MockSally input)
    {
      MockAndrewResponse response = new MockAndrewResponse();

      // Builds one line of text from the three input fields, with no separator after the last one.
      // For Text1 "a", IntValue1 5 and BoolValue1 true, the result is "Text1=a, IntValue1=5,
      // BoolValue1=True".
      StringBuilder infoBuffer = new StringBuilder();

      infoBuffer.Append("Text1");
      infoBuffer.Append("=");
      infoBuffer.Append(input.Text1);
      infoBuffer.Append(", ");

      infoBuffer.Append("IntValue1");
      infoBuffer.Append("=");
      infoBuffer.Append(input.IntValue1);
      infoBuffer.Append(", ");

      infoBuffer.Append("BoolValue1");
      infoBuffer.Append("=");
      infoBuffer.Append(input.BoolValue1);

      // Info is the only field of the new response assigned here.
      response.Info = infoBuffer.ToString();

      return response;
    }
  }
}
