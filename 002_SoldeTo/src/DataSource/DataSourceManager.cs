using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Util;

namespace SoldeTo.DataSource
{
    /// <summary>
    /// The firm's matter database as the settings name it ("DataSource" section: Type, a
    /// DataSourceType name; ConnectionString; Mapping, JSON of DataSourceMappingDTO) and the matter
    /// the user loaded from it.
    /// </summary>
    public static class DataSourceManager
    {
        private static MySQLConnector connector;

        public static Matter LoadedMatter { get; set; }

        public static DataSourceType DataSourceType
        {
            get
            {
                string type = SettingsManager.GetSetting("Type", "DataSource");
                return System.Enum.TryParse(type, true, out DataSourceType value) ? value : DataSourceType.None;
            }
        }

        private static MySQLConnector Connector
        {
            get
            {
                if (connector == null && DataSourceType != DataSourceType.None)
                {
                    string mapping = SettingsManager.GetSetting("Mapping", "DataSource");
                    connector = new MySQLConnector(SettingsManager.GetSetting("ConnectionString", "DataSource"),
                        string.IsNullOrWhiteSpace(mapping) ? null : JsonConvert.DeserializeObject<DataSourceMappingDTO>(mapping));
                }
                return connector;
            }
        }

        public static List<Matter> LoadMatters(string filter)
        {
            return (Connector as IDataSource)?.LoadMatters(filter);
        }

        /// <summary>
        /// The loaded matter's values for the pane, or null when no matter is loaded.
        /// </summary>
        public static DataSourceValues GetValues(PaneDTO paneDTO)
        {
            return LoadedMatter == null ? null : (Connector as IDataSource)?.GetValues(LoadedMatter, paneDTO);
        }

        public static DataTable GetData(
            string table,
            string condition,
            string columns,
            string joinTable = null,
            string joinCondition = null,
            string joinTable2 = null,
            string joinCondition2 = null,
            string joinTable3 = null,
            string joinCondition3 = null,
            string joinTable4 = null,
            string joinCondition4 = null,
            Dictionary<string, string> nonSqlParams = null,
            bool join4left = false,
            bool noCache = false,
            bool join2left = false,
            bool countCommand = false)
        {
            // nonSqlParams are bound as SQL parameters (@name). countCommand has no meaning for the
            // MySQL connector.
            return Connector?.GetData(table, condition, columns, joinTable, joinCondition, joinTable2, joinCondition2,
                joinTable3, joinCondition3, joinTable4, joinCondition4, nonSqlParams, join4left, noCache, join2left);
        }

        public static void StartCaching()
        {
            Connector?.StartCaching();
        }

        public static void StopCaching()
        {
            Connector?.StopCaching();
        }
    }
}
