/*
 * Exposes system-level WCF operations, such as log and cache refresh, application and user
 * defaults, users, groups, log archiving and purging, startup operations and logging. Each
 * operation packs the caller's input into an Impl parameter type and dispatches it through
 * BaseService's execute helpers. Each Get method builds on its Find counterpart: it fills a
 * criteria object with only an id, runs the Find, and turns a result list that is not exactly one
 * entry long into an error through AddErrorDetails. A response whose list is null, or which
 * already carries an error code, passes through untouched.
 */
using System.ServiceModel;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer
{
  [ServiceBehavior(Name = "SystemService", Namespace = "http://www.vendor.example/v1.0/API/WebServer")]
  public class SystemService : BaseService, ISystemService
  {
    public RefreshLogConfigValuesResponse RefreshLogConfigValues()
    {
      // RefreshLogConfigValues is the only operation in this class sent without any request
      // object, using ExecuteNoParameters.
      return ExecuteNoParameters<CoreAdapter.ServiceImpl.SystemService.RefreshLogConfigValuesImpl, RefreshLogConfigValuesResponse>("RefreshLogConfigValues");
    }

    public RefreshServerCacheResponse RefreshServerCache()
    {
      // This Impl names its input type Request rather than Parameters; no fields are set before
      // dispatch.
      CoreAdapter.ServiceImpl.SystemService.RefreshServerCacheImpl.Request request = new CoreAdapter.ServiceImpl.SystemService.RefreshServerCacheImpl.Request();
      return ExecuteRequestAndToken<CoreAdapter.ServiceImpl.SystemService.RefreshServerCacheImpl, CoreAdapter.ServiceImpl.SystemService.RefreshServerCacheImpl.Request, RefreshServerCacheResponse>("RefreshServerCache", request);
    }

    public FindApplicationDefaultsResponse FindApplicationDefaults(ApplicationDefaultSearchCriteriaData serverApplicationDefaultSearchCriteria)
    {
      CoreAdapter.ServiceImpl.SystemService.FindApplicationDefaultsImpl.Parameters p = new CoreAdapter.ServiceImpl.SystemService.FindApplicationDefaultsImpl.Parameters();
      // The caller's criteria object is passed through as is, so every field it sets reaches
      // FindApplicationDefaultsImpl.
      p.SearchCriteriaData = serverApplicationDefaultSearchCriteria;
      return ExecuteRequestAndToken<CoreAdapter.ServiceImpl.SystemService.FindApplicationDefaultsImpl, CoreAdapter.ServiceImpl.SystemService.FindApplicationDefaultsImpl.Parameters, FindApplicationDefaultsResponse>("FindApplicationDefaults", p);
    }

    public FindApplicationDefaultsResponse GetApplicationDefault(string applicationDefaultId)
    {
      // Perform the search
      ApplicationDefaultSearchCriteriaData data = new ApplicationDefaultSearchCriteriaData();
      // Only Id is set, so the other criteria fields keep their defaults from the constructor.
      data.Id = applicationDefaultId;

      FindApplicationDefaultsResponse response = FindApplicationDefaults(data);

      // Three cases return the Find response unchanged: a null list, an error code already set by
      // the Impl, or exactly one match. A list of one entry with ErrorCode NotSet is therefore the
      // successful result.
      if (response.ApplicationDefaults == null || response.ErrorCode != ErrorCode.NotSet || response.ApplicationDefaults.Count == 1)
      {
        // No fix, either invalid objects or a successful call
        return response;
      }
      
      // This point is reached only with ErrorCode NotSet and a non-null list of zero or two or
      // more entries. Three matches give MultipleRecordsMatchedNothingReturned, and zero give
      // InputIdNotFoundInDatabase. The list itself stays in the response.
      if (response.ApplicationDefaults.Count > 1)
      {
        response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
      }
      else if (response.ApplicationDefaults.Count == 0)
      {
        response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
      }
      // Unlike the other Get methods, this call passes no parameter name and value to
      // AddErrorDetails.
      return AddErrorDetails(response);
    }

    public GetUserLocaleResponse GetUserLocale(string userId)
    {
      CoreAdapter.ServiceImpl.SystemService.GetUserLocaleImpl.Parameters p = new CoreAdapter.ServiceImpl.SystemService.GetUserLocaleImpl.Parameters();
      p.UserID = userId;
      GetUserLocaleResponse r = ExecuteRequestAndToken<CoreAdapter.ServiceImpl.SystemService.GetUserLocaleImpl, CoreAdapter.ServiceImpl.SystemService.GetUserLocaleImpl.Parameters, GetUserLocaleResponse>("GetUserLocale", p);
      // A response that already carries an error is returned as it came back. Only one with
      // ErrorCode NotSet goes on to AddErrorDetails, tagged with the userId name and value.
      if (r.ErrorCode != ErrorCode.NotSet)
      {
        return r;
      }

      return AddErrorDetails(r, "userId", userId);
    }

    public FindUserDefaultsResponse FindUserDefaults(UserDefaultSearchCriteriaData userDefaultQuery)
    {
      CoreAdapter.ServiceImpl.SystemService.FindUserDefaultsImpl.Parameters p = new CoreAdapter.ServiceImpl.SystemService.FindUserDefaultsImpl.Parameters();
      // The query object is forwarded without change, as in FindApplicationDefaults.
      p.SearchCriteria = userDefaultQuery;
      return ExecuteRequestAndToken<CoreAdapter.ServiceImpl.SystemService.FindUserDefaultsImpl, CoreAdapter.ServiceImpl.SystemService.FindUserDefaultsImpl.Parameters, FindUserDefaultsResponse>("FindUserDefaults", p);
    }

    public FindUserDefaultsResponse GetUserDefault(string userId, string defaultId)
    {
      // Perform the search
      UserDefaultSearchCriteriaData data = new UserDefaultSearchCriteriaData();

      data.UserId = userId;
      data.UserDefaultId = defaultId;

      // The search runs through the public FindUserDefaults, so it takes the same dispatch path as
      // a direct client call.
      FindUserDefaultsResponse response = FindUserDefaults(data);

      // This is the same single-match rule as GetApplicationDefault, with the UserDefaults list as
      // the one inspected.
      if (response.UserDefaults == null || response.ErrorCode != ErrorCode.NotSet || response.UserDefaults.Count == 1)
      {
        // No fix, either invalid objects or a successful call
        return response;
      }

      if (response.UserDefaults.Count > 1)
      {
        response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
      }
      else if (response.UserDefaults.Count == 0)
      {
        response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
      }
      // On zero or several matches, the reported parameter is defaultId, even though userId was
      // also part of the search.
      return AddErrorDetails(response, "defaultId", defaultId);
    }

    public FindUsersResponse FindUsers(UserSearchCriteriaData searchCriteria, UserAdvancedSearchCriteriaData advancedSearchCriteria, UserReturnOptionsData returnOptions, PageContextData pageContext)
    {
      CoreAdapter.ServiceImpl.SystemService.FindUsersImpl.Parameters p = new CoreAdapter.ServiceImpl.SystemService.FindUsersImpl.Parameters();
      p.SearchCriteria = searchCriteria;
      p.AdvancedSearchCriteria = advancedSearchCriteria;
      p.ReturnOptions = returnOptions;
      // The page context is stored under the name PagingOptions; all four arguments are forwarded
      // without a null check here.
      p.PagingOptions = pageContext;
      return ExecuteRequestAndToken<CoreAdapter.ServiceImpl.SystemService.FindUsersImpl, CoreAdapter.ServiceImpl.SystemService.FindUsersImpl.Parameters, FindUsersResponse>("FindUsers", p);
    }

    public FindUsersResponse GetUser(string userId)
    {
      // Perform the search
      UserSearchCriteriaData data = new UserSearchCriteriaData();
      data.Id = userId;

      // Advanced criteria, return options and paging are passed as null, so only the id criterion
      // reaches FindUsersImpl.
      FindUsersResponse response = FindUsers(data, null, null, null);

      // The same single-match rule applies. Two users with the same id give
      // MultipleRecordsMatchedNothingReturned, and none give InputIdNotFoundInDatabase.
      if (response.Users == null || response.ErrorCode != ErrorCode.NotSet || response.Users.Count == 1)
      {
        // No fix, either invalid objects or a successful call
        return response;
      }

      if (response.Users.Count > 1)
      {
        response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
      }
      else if (response.Users.Count == 0)
      {
        response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
      }
      return AddErrorDetails(response, "userId", userId);
    }

    public FindGroupsResponse FindGroups(GroupSearchCriteriaData serverGroupSearchCriteria)
    {
      CoreAdapter.ServiceImpl.SystemService.FindGroupsImpl.Parameters p = new CoreAdapter.ServiceImpl.SystemService.FindGroupsImpl.Parameters();
      p.SearchCriteria = serverGroupSearchCriteria;
      return ExecuteRequestAndToken<CoreAdapter.ServiceImpl.SystemService.FindGroupsImpl, CoreAdapter.ServiceImpl.SystemService.FindGroupsImpl.Parameters, FindGroupsResponse>("FindGroups", p);
    }

    public FindGroupsResponse GetGroup(string groupId)
    {
      // Perform the search
      GroupSearchCriteriaData data = new GroupSearchCriteriaData();
      data.Id = groupId;

      // The lookup goes through FindGroups with only Id set in the criteria.
      FindGroupsResponse response = FindGroups(data);

      if (response.Groups == null || response.ErrorCode != ErrorCode.NotSet || response.Groups.Count == 1)
      {
        // No fix, either invalid objects or a successful call
        return response;
      }

      if (response.Groups.Count > 1)
      {
        response.ErrorCode = ErrorCode.MultipleRecordsMatchedNothingReturned;
      }
      else if (response.Groups.Count == 0)
      {
        response.ErrorCode = ErrorCode.InputIdNotFoundInDatabase;
      }
      // The groupId name and value are attached to the error, as the other Get methods do with
      // their own ids.
      return AddErrorDetails(response, "groupId", groupId);
    }

    public ArchiveDatabaseLogResponse ArchiveDatabaseLog(string startDateTime, string endDateTime, string filePath, string filePrefix)
    {
      CoreAdapter.ServiceImpl.SystemService.ArchiveDatabaseLogImpl.Parameters p = new CoreAdapter.ServiceImpl.SystemService.ArchiveDatabaseLogImpl.Parameters();
      // The range bounds and file settings are forwarded as strings; nothing is parsed or checked
      // in this layer.
      p.StartDateTime = startDateTime;
      p.EndDateTime = endDateTime;
      p.FilePath = filePath;
      p.FilePrefix = filePrefix;
      return ExecuteRequestAndToken<CoreAdapter.ServiceImpl.SystemService.ArchiveDatabaseLogImpl, CoreAdapter.ServiceImpl.SystemService.ArchiveDatabaseLogImpl.Parameters, ArchiveDatabaseLogResponse>("ArchiveDatabaseLog", p);
    }

    public PurgeDatabaseLogResponse PurgeDatabaseLog(string purgeBeforeDateTime)
    {
      CoreAdapter.ServiceImpl.SystemService.PurgeDatabaseLogImpl.Parameters p = new CoreAdapter.ServiceImpl.SystemService.PurgeDatabaseLogImpl.Parameters();
      // The cutoff is passed as the caller's raw string; interpreting it is left to
      // PurgeDatabaseLogImpl.
      p.PurgeBeforeDateTime = purgeBeforeDateTime;
      return ExecuteRequestAndToken<CoreAdapter.ServiceImpl.SystemService.PurgeDatabaseLogImpl, CoreAdapter.ServiceImpl.SystemService.PurgeDatabaseLogImpl.Parameters, PurgeDatabaseLogResponse>("PurgeDatabaseLog", p);
    }

    public DeleteLogFilesResponse DeleteLogFiles(string deleteBeforeDateTime)
    {
      CoreAdapter.ServiceImpl.SystemService.DeleteLogFilesImpl.Parameters p = new CoreAdapter.ServiceImpl.SystemService.DeleteLogFilesImpl.Parameters();
      // As with PurgeDatabaseLog, the cutoff string is forwarded without parsing.
      p.DeleteBeforeDateTime = deleteBeforeDateTime;
      return ExecuteRequestAndToken<CoreAdapter.ServiceImpl.SystemService.DeleteLogFilesImpl, CoreAdapter.ServiceImpl.SystemService.DeleteLogFilesImpl.Parameters, DeleteLogFilesResponse>("DeleteLogFiles", p);
    }

    public FindVersionSpecificStartupOperationsResponse FindVersionSpecificStartupOperations(VersionSpecificStartupOperationSearchCriteriaData vssoSearchCriteria)
    {
      CoreAdapter.ServiceImpl.SystemService.FindVersionSpecificStartupOperationsImpl.Parameters p = new CoreAdapter.ServiceImpl.SystemService.FindVersionSpecificStartupOperationsImpl.Parameters();
      p.SearchCriteria = vssoSearchCriteria;
      // The response is returned without inspection; no single-match rule applies to this Find.
      FindVersionSpecificStartupOperationsResponse response = ExecuteRequestAndToken<CoreAdapter.ServiceImpl.SystemService.FindVersionSpecificStartupOperationsImpl, CoreAdapter.ServiceImpl.SystemService.FindVersionSpecificStartupOperationsImpl.Parameters, FindVersionSpecificStartupOperationsResponse>("FindVersionSpecificStartupOperations", p);
      return response;
    }

    
    public LogResponse Log(LogEntryData logEntry)
    {
      CoreAdapter.ServiceImpl.SystemService.LogImpl.Parameters p = new CoreAdapter.ServiceImpl.SystemService.LogImpl.Parameters();
      p.LogEntry = logEntry;
      // The log entry is forwarded unchanged, and the Impl's response is returned as is.
      LogResponse response = ExecuteRequestAndToken<CoreAdapter.ServiceImpl.SystemService.LogImpl, CoreAdapter.ServiceImpl.SystemService.LogImpl.Parameters, LogResponse>("Log", p);
      return response;
    }


  }
}
