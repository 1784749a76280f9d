// Stands in for the database of the application-server core: application defaults, user accounts and
// log settings are read once from InterActionCore.data (beside this assembly) and then held in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.Data
{
    public static class CoreDataStore
    {
        public const string DataFileName = "InterActionCore.data";

        private static readonly object m_Lock = new object();
        private static Dictionary<string, Dictionary<string, string>> m_Sections;

        /// <summary>Folder of this assembly where it was loaded from (not its shadow copy).</summary>
        public static string Directory => Path.GetDirectoryName(new Uri(typeof(CoreDataStore).Assembly.CodeBase).LocalPath);

        public static Dictionary<DomainId, string> AppDefaults { get; } = new Dictionary<DomainId, string>();

        public static Dictionary<DomainId, string> AppDefaultNames { get; } = new Dictionary<DomainId, string>();

        /// <summary>User accounts by account name (lower case).</summary>
        public static Dictionary<string, UserAccount> Users { get; } = new Dictionary<string, UserAccount>();

        public static UserAccount FindUser(DomainId id)
        {
            Load();
            return Users.Values.FirstOrDefault(user => user.Id == id);
        }

        public static string GetSetting(string section, string key)
        {
            Load();
            Dictionary<string, string> values;
            string value;
            return m_Sections.TryGetValue(section, out values) && values.TryGetValue(key, out value) ? value : null;
        }

        public static Dictionary<string, string> GetSection(string section)
        {
            Load();
            Dictionary<string, string> values;
            return m_Sections.TryGetValue(section, out values) ? values : new Dictionary<string, string>();
        }

        public static DateTime LoadedAt { get; private set; }

        public static string DataFilePath => Path.Combine(Directory, DataFileName);

        /// <summary>Reads the data file again, as the core re-reads changed tables.</summary>
        public static void Reload()
        {
            lock (m_Lock)
            {
                m_Sections = null;
                AppDefaults.Clear();
                AppDefaultNames.Clear();
                Users.Clear();
                Load();
            }
        }

        public static void Load()
        {
            lock (m_Lock)
            {
                if (m_Sections != null)
                {
                    return;
                }
                LoadedAt = DateTime.Now;
                m_Sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
                Dictionary<string, string> current = null;
                foreach (string rawLine in File.ReadAllLines(DataFilePath))
                {
                    string line = rawLine.Trim();
                    if (line.Length == 0 || line.StartsWith("#"))
                    {
                        continue;
                    }
                    if (line.StartsWith("["))
                    {
                        current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        m_Sections[line.Trim('[', ']')] = current;
                        continue;
                    }
                    int equals = line.IndexOf('=');
                    current[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
                foreach (var pair in m_Sections["AppDefaults"])
                {
                    string[] idAndName = pair.Key.Split(new[] { ' ' }, 2);
                    DomainId id = DomainId.Parse(idAndName[0]);
                    AppDefaults[id] = pair.Value;
                    AppDefaultNames[id] = idAndName.Length > 1 ? idAndName[1].Trim() : idAndName[0];
                }
                foreach (var pair in m_Sections["Users"])
                {
                    string[] values = pair.Value.Split(',').Select(v => v.Trim()).ToArray();
                    Users[pair.Key.ToLowerInvariant()] = new UserAccount
                    {
                        AccountName = pair.Key,
                        Id = DomainId.Parse(values[0]),
                        Password = values[1],
                        FirstName = values[2],
                        LastName = values[3],
                        FirmContactId = DomainId.Parse(values[4]),
                        ActsForIds = values[5].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(id => DomainId.Parse(id.Trim())).ToList(),
                        Locale = values[6]
                    };
                }
            }
        }
    }

    /// <summary>A row of the [Users] section.</summary>
    public class UserAccount
    {
        public DomainId Id { get; set; }
        public string AccountName { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DomainId FirmContactId { get; set; }
        public List<DomainId> ActsForIds { get; set; }
        public string Locale { get; set; }
        public bool IsActive { get; set; } = true;

        /// <summary>The user's own contact collection: a dual id made from the user id.</summary>
        public DomainId ContactCollectionId => new DomainId(Id.SingleId, 1);
    }
}
