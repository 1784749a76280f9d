using System;
using System.Collections.Generic;
using System.Reflection;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.VersionSpecificStartupOperations;
using ZalsaRen.InterAction.API.Core.Logging;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl
{
  /// <summary>
  /// Base for service implementations: binds a request to a session, enforces version compatibility
  /// and single-user mode, and parses arguments.
  /// </summary>
  public abstract class BaseServiceImpl
  {
    #region Static/class level area

    /// <summary>
    /// Process-wide: startup operations run once per process, not per request.
    /// </summary>
    private static bool m_vssosApplied = false;

    /// <summary>
    /// We should not really need this lock, but just to be safe use it around the check of the m_vssosApplied flag
    /// </summary>
    private static readonly object m_lock = new object();

    public static bool SingleUserMode { get; set; }

    public static bool IncorrectVersion { get; set; }

    /// <summary>
    /// Check to see if the requesting client is compatible with this server.
    /// Not every service request will require a compatibility check (e.g. querying the version information must not be blocked).
    /// </summary>
    protected void CheckForCompatibilityProblems(CoreRequest RequestContext)
    {
      m_request = RequestContext;
      CheckForCompatibilityProblems();
    }

    /// <summary>
    /// Check to see if the requesting client is compatible with this server.
    /// Not every service request will require a compatibility check (e.g. querying the version information must not be blocked).
    /// </summary>
    protected void CheckForCompatibilityProblems()
    {
      // If the app server is down the version checks are skipped, so the request proceeds without
      // a compatibility error.
      if (AppServerStatus.IsApplicationServerRunning)   //  Not available...Don't display an incompatabiltiy error.
      {
        // Database versions are loaded on the session's first use so the checks below have
        // something to compare.
        if (RequestContext.Session.DatabaseVersion == null)
          RequestContext.Directors.VersionCheckDirector.RetrieveDatabaseVersionRows();

        VersionChecksDirector director = RequestContext.Directors.VersionCheckDirector;
        ApplyVersionSpecificStartupOperations(director, RequestContext);

        if (!director.CheckAppServerCompatibility())
        {
          throw new IncompatibleAppServerVersionException(VersionChecksDirector.MinimumAppServerVersion,
                                                          m_request.Session.AppServerVersion);
        }

        // Refreshes the shared app server details after a successful check. They are null while
        // the application server cannot be read; the next read tries again.
        var appServerDetails = AppServerStatus.AppServerDetails;
        if (appServerDetails != null)
          director.RetrieveAppServerDetails(appServerDetails);
      }
    }

    /// <summary>
    /// compares the web server.exe file version with the version numbers in the dev_web_server_versions table, and if it finds any matching records, 
    /// will perform a sequence of actions on that record to update the database to its "proper" state.  After completion, set the IsLoaded flag to false
    /// </summary>
    private void ApplyVersionSpecificStartupOperations(VersionChecksDirector director, CoreRequest requestContext)
    {
      // we only need to perform this check once, so check the flag first (for decreased impact on normal use cases).
      if (!m_vssosApplied)
      {
        lock (m_lock)
        {
          // check flag now in a lock
          if (!m_vssosApplied)
          {
            try
            {
              List<VersionSpecificStartupOperationModel> versionSpecificStartupOperations = FindVSSOs(director);

              // Iterate through the list of startup operations that apply to this server version
              foreach (VersionSpecificStartupOperationModel vsso in versionSpecificStartupOperations)
              {
                ServerAPIExecuteVersionSpecificStartupOperation executor = new ServerAPIExecuteVersionSpecificStartupOperation(vsso, requestContext);

                // execute the operation (will throw exception if unsuccessful)
                executor.Execute();
              }

              // now update the flag
              m_vssosApplied = true;

              string CurrentVersion;
              if (!director.IsVersionSupported(out CurrentVersion))
              {
                IncorrectVersion = true;
                throw new SimpleErrorCodeException(ErrorCode.ServerAPINotAppropriateVersion);
              }

              if (!director.CheckDbVersionCompatibility())
              {
                IncorrectVersion = true;
                throw new IncompatibleDbVersionException(VersionChecksDirector.MinimumDatabaseVersion, m_request.Session.DatabaseVersion);
              }
            }
            catch (InterActionServerException ex)
            {
              Logger.LogMessage(new LogEntryModel()
              {
                Level = LogLevel.Fatal,
                Action = LogAction.RetrieveFailure,
                ApplicationId = InterActionConstants.ApplicationId.RESTAPI,
                LogMessage = ex.Message
              });
              throw;
            }
          }
        }
      }

      // Once a wrong version is recorded, every later request is rejected, preferring the database
      // incompatibility message when that also applies.
      if (IncorrectVersion)
      {
        if (!director.CheckDbVersionCompatibility())
        {
          throw new IncompatibleDbVersionException(VersionChecksDirector.MinimumDatabaseVersion, m_request.Session.DatabaseVersion);
        }

        throw new SimpleErrorCodeException(ErrorCode.ServerAPINotAppropriateVersion);
      }
      // In single-user mode only the system administrator gets through.
      if (SingleUserMode &&
          (DomainId)RequestContext.User.Id != InterActionConstants.UserId.SystemAdministrator)
      {
        throw new SimpleErrorCodeException(ErrorCode.ServerAPIIsInSingleUserMode);
      }

    }


    /// <summary>
    /// Finds the Version Specific Startup Operations that need to be applied
    /// </summary>
    /// <param name="director"></param>
    /// <returns></returns>
    /// <exception cref="InterActionServerException"></exception>
    private List<VersionSpecificStartupOperationModel> FindVSSOs(VersionChecksDirector director)
    {
      // first check the version that is based on the build version of our .exe.  This tells us what VSSOs \ version-specific to our specific build
      Version executingVersion = VersionChecksDirector.GetBuildVersion();
      VersionChecksDirector.FindResult buildVersionResult = director.FindVersionSpecificStartupOperations(
          new VersionSpecificStartupOperationSearchCriteriaModel()
          {
            Version = executingVersion,
            ApplicationId = InterActionConstants.ApplicationId.RESTAPI
          });

      // now check the version that is based on the assembly version of our .exe.  This will roll up vsso's applicable to all versions 
      // with the same major.minor numbers (e.g. all "9.7.*" versions)
      Version assemblyVersion =
          new Version(Assembly.GetExecutingAssembly().GetName().Version.Major + "." +
                      Assembly.GetExecutingAssembly().GetName().Version.Minor);

      VersionChecksDirector.FindResult assemblyResult = director.FindVersionSpecificStartupOperations(
          new VersionSpecificStartupOperationSearchCriteriaModel()
          {
            Version = assemblyVersion,
            ApplicationId = InterActionConstants.ApplicationId.RESTAPI
          });

      List<VersionSpecificStartupOperationModel> operations = buildVersionResult.VersionSpecificStartupOperations;
      List<VersionSpecificStartupOperationModel> assemblyOperations = assemblyResult.VersionSpecificStartupOperations;

      // Build-specific operations come first, then the major.minor ones; a null result from either
      // search is treated as empty.
      List<VersionSpecificStartupOperationModel> versionSpecificStartupOperations = new List<VersionSpecificStartupOperationModel>();

      if (operations != null)
        versionSpecificStartupOperations.AddRange(operations);
      if (assemblyOperations != null)
        versionSpecificStartupOperations.AddRange(assemblyOperations);

      return versionSpecificStartupOperations;
    }

    /// <summary>
    /// Create a new request instance which shares the request state of the current request instance.
    /// </summary>
    /// <returns></returns>
    protected CoreRequest CreateSubRequestInstance()
    {
      // CoreRequest is a relatively lightweight object, so rather than attempting to obtain a deep copy of the property state of
      // the original request instance, we just create the new instance and place it in the same state as the original instance,
      // and return it to the caller for their use.

      lock (m_request)
      {
        return new CoreRequest(m_request.Session, m_request.RequestId);
      }
    }

    /// <summary>
    /// Ensures polling has started before any session work, then resolves the token; an unknown
    /// token yields InvalidSessionToken.
    /// </summary>
    public void Initialize(string token, string requestId)
    {
      AppServerStatus.Initialize();

      CoreSession session = CoreSessionCache.Instance.GetByToken(token);
      if (session == null)
        throw new SimpleErrorCodeException(ErrorCode.InvalidSessionToken);

      Initialize(session, requestId);
    }

    public void Initialize(CoreSession coreSession, string requestId)
    {
      InitializeRequest(coreSession, requestId);
    }
    #endregion

    #region Not Static/Instance area
    private CoreRequest m_request;
    /// <summary>
    /// Compatibility is checked before the cache refresh so an incompatible server is never queried
    /// for changes.
    /// </summary>
    protected virtual void InitializeRequest(CoreSession coreSession, string requestId)
    {
      m_request = new CoreRequest(coreSession, requestId);
      CheckForCompatibilityProblems();

      var serverCacheDirector = RequestContext.Directors.ServerCacheDirector;
      serverCacheDirector.CheckDBForChangesAndSetDirty();
    }

    /// <summary>
    /// Call this to reset the controller and director instances that make up this service
    /// </summary>
    public void ResetControllerAndDirectorCaches()
    {
      Session.Prepare();
    }

    /// <summary>
    /// The Session property value will be null until such time as the Initialize method is called on this instance.
    /// Subclasses may rely on this property only after ensuring that the instance is initialized.
    /// </summary>
    public CoreSession Session
    {
      get
      {
        return m_request.Session;
      }
    }

    /// <summary>
    /// The RequestContext property value will be null until such time as the Initialize method is called on this instance.
    /// Subclasses may rely on this property only after ensuring that the instance is initialized.
    /// </summary>
    public CoreRequest RequestContext
    {
      get
      {
        return m_request;
      }
    }
    #endregion

    #region Common Functionality that the inherited classes access


    /// <summary>
    /// Parse an integer argument value from a string and throw InvalidArgumentException if parsing fails.  Otherwise, return the int value.
    /// </summary>
    /// <param name="argumentValue"></param>
    /// <param name="argName"></param>
    /// <returns></returns>
    protected static int ParseIntArgument(string argumentValue, string argName)
    {
      int value;
      bool parsed = Int32.TryParse(argumentValue, out value);

      if (!parsed)
      {
        // Throws, so the return below runs only for a parsed value.
        InvalidArgumentException.Throw(argName);
      }

      return value;
    }

    /// <summary>
    /// Parse a DomainId argument value from a string.  Throw Invalid or MissingArgumentException
    /// as necessary.
    /// </summary>
    /// <param name="argValue"></param>
    /// <param name="argName"></param>
    /// <returns></returns>
    protected static DomainId ParseIdArgument(string argValue, string argName, bool required = true)
    {
      // Null or empty is missing: an error if required, otherwise null is returned.
      if (string.IsNullOrEmpty(argValue))
      {
        if (required)
        {
          MissingArgumentException.Throw(argName);
        }

        return null;
      }

      DomainId id;
      if (!DomainId.TryParse(argValue, out id))
      {
        InvalidArgumentException.Throw(argName);
      }

      return id;
    }

    protected void CheckIdParameterIsConsistentWithObject(string id, ModelObject<DomainId> modelObject, string objectName)
    {
      CheckIdParameterIsConsistentWithObject(id, modelObject.Id, "Id", objectName);
    }

    protected void CheckIdParameterIsConsistentWithObject(string id, string objectId, string idName, string objectName)
    {
      if (objectId == null)
      {
        MissingArgumentException.Throw(objectName + "." + idName);
      }
      DomainId objectIdDomainId;
      if (!DomainId.TryParse(objectId, out objectIdDomainId))
        InvalidArgumentException.Throw(objectName + "." + idName);

      CheckIdParameterIsConsistentWithObject(id, objectIdDomainId, idName, objectName);
    }

    protected void CheckIdParameterIsConsistentWithObject(string id, DomainId domainId, string idName, string objectName)
    {
      // The id is required here, so a null or empty id throws before the comparison.
      DomainId idDomainId = ParseIdArgument(id, idName, true);

      if (domainId == null)
      {
        MissingArgumentException.Throw(objectName + ".Id");
      }

      // The ids must match as parsed DomainIds, not as raw strings.
      if (!idDomainId.Equals(domainId))
      {
        InconsistentInputException.Throw(idName, objectName + ".Id");
      }
    }
    #endregion

    /// <summary>
    /// No-op when the instance was never initialized.
    /// </summary>
    public void LogPerformanceHistory()
    {
      if (RequestContext != null)
      {
        RequestContext.PerformanceHistory.LogGroupReport();
        RequestContext.PerformanceHistory.LogTaskReport();
      }
    }
  }
}
