// Stands in for the core's VersionChecksDirector: versions of the API, database and application server and
// the version-specific startup operations, from the [Versions] and [StartupOperations] sections of
// InterActionCore.data.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public class VersionChecksDirector
    {
        private readonly CoreRequest m_Request;

        public VersionChecksDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class AppServerEvnAndDatabaseVersion
        {
            public string AppServerDbHostName { get; set; }
            public string AppServerDbInstance { get; set; }
            public string AppServerVersion { get; set; }
            public string DatabaseVersion { get; set; }
        }

        public class FindResult
        {
            public List<VersionSpecificStartupOperationModel> VersionSpecificStartupOperations { get; set; }
        }

        public static bool IsAppServerConnected { get; set; }

        public static string MinimumAppServerVersion => Setting("MinimumAppServerVersion");

        public static string MinimumDatabaseVersion => Setting("MinimumDatabaseVersion");

        public static Version GetBuildVersion()
        {
            return Version.Parse(Setting("BuildVersion"));
        }

        public void RetrieveDatabaseVersionRows()
        {
            m_Request.Session.DatabaseVersion = Setting("DatabaseVersion");
            m_Request.Session.AppServerVersion = Setting("AppServerVersion");
        }

        public bool CheckAppServerCompatibility()
        {
            return AtLeast(m_Request.Session.AppServerVersion ?? Setting("AppServerVersion"), MinimumAppServerVersion);
        }

        public bool CheckDbVersionCompatibility()
        {
            if (m_Request.Session.DatabaseVersion == null)
            {
                RetrieveDatabaseVersionRows();
            }
            return AtLeast(m_Request.Session.DatabaseVersion, MinimumDatabaseVersion);
        }

        /// <summary>Whether the database accepts this API build.</summary>
        public bool IsVersionSupported(out string currentVersion)
        {
            currentVersion = GetBuildVersion().ToString();
            return AtLeast(currentVersion, Setting("MinimumApiVersion"));
        }

        public void RetrieveAppServerDetails(AppServerEvnAndDatabaseVersion details)
        {
            details.AppServerVersion = Setting("AppServerVersion");
            details.DatabaseVersion = Setting("DatabaseVersion");
            details.AppServerDbHostName = Setting("AppServerDbHostName");
            details.AppServerDbInstance = Setting("AppServerDbInstance");
        }

        /// <summary>Operations of the application whose version is the given one (major.minor compared as given).</summary>
        public FindResult FindVersionSpecificStartupOperations(VersionSpecificStartupOperationSearchCriteriaModel criteria)
        {
            IEnumerable<VersionSpecificStartupOperationModel> operations = CoreDataStore.GetSection("StartupOperations").Select(pair =>
            {
                string[] values = pair.Value.Split(',').Select(v => v.Trim()).ToArray();
                return new VersionSpecificStartupOperationModel
                {
                    Id = DomainId.Parse(pair.Key),
                    ApplicationId = DomainId.Parse(values[0]),
                    Version = Version.Parse(values[1]),
                    Operation = int.Parse(values[2]),
                    OperationData1 = values[3],
                    OperationData2 = values[4],
                    OperationData3 = values[5],
                    OperationData4 = values[6]
                };
            });
            if (criteria != null)
            {
                operations = operations.Where(o => (criteria.Id == null || o.Id == criteria.Id)
                    && (criteria.ApplicationId == null || o.ApplicationId == criteria.ApplicationId)
                    && (criteria.Version == null || o.Version == criteria.Version));
            }
            return new FindResult { VersionSpecificStartupOperations = operations.ToList() };
        }

        private static string Setting(string name)
        {
            return CoreDataStore.GetSetting("Versions", name);
        }

        private static bool AtLeast(string version, string minimum)
        {
            return version != null && Version.Parse(version) >= Version.Parse(minimum);
        }
    }

    public class ServerCacheDirector
    {
        private readonly CoreRequest m_Request;

        public ServerCacheDirector(CoreRequest request)
        {
            m_Request = request;
        }

        /// <summary>Re-reads the core data when the data file changed since it was read.</summary>
        public void CheckDBForChangesAndSetDirty()
        {
            if (System.IO.File.GetLastWriteTime(CoreDataStore.DataFilePath) > CoreDataStore.LoadedAt)
            {
                Refresh();
            }
        }

        /// <summary>True once the cached data is read again.</summary>
        public object Refresh()
        {
            CoreDataStore.Reload();
            Logging.LogConfigurationDirector.Instance.Refresh();
            return true;
        }
    }
}
