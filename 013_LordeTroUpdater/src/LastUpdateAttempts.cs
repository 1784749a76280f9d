/*
 * Remembers the two most recent update attempts as from-version/to-version pairs in a JSON file
 * beside the assembly, so the updater can refuse the same upgrade once it has been tried twice.
 * The constructor loads the file, AddAttempt puts a new pair at the front and rewrites the file,
 * and CanTryUpdate counts matching pairs in memory.
 */
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Text.Json;

namespace LordeTro.Updater
{
    public class LastUpdateAttempts
    {
        private string FILE_NAME = Path.Combine(Path.GetDirectoryName(typeof(LastUpdateAttempts).Assembly.Location), "LastUpdateAttemps.json");

        public LastUpdateAttempts()
        {
            try
            {
                if (File.Exists(FILE_NAME))
                {
                    var json = File.ReadAllText(FILE_NAME);
                    Logger.Log("LastUpdateAttempts file: " + FILE_NAME);
                    lastAttemptsVersions = JsonSerializer.Deserialize<List<KeyValuePair<string, string>>>(json);
                    return;
                }
            }
            catch (System.Exception ex)
            {
                // A missing or unreadable file falls through to an empty list, so CanTryUpdate
                // then allows any update.
                System.Console.WriteLine(ex.Message + ":" + ex.StackTrace);
            }

            lastAttemptsVersions = new List<KeyValuePair<string, string>>();
        }

        private List<KeyValuePair<string, string>> lastAttemptsVersions { get; set; }

        public void AddAttempt(string fromVersion, string toVersion)
        {
            lastAttemptsVersions.Insert(0, new KeyValuePair<string, string>(fromVersion, toVersion));
            string json;

            // Keeps only indexes 0 and 1, the newest two attempts; removing from the end backwards
            // keeps the remaining indexes stable.
            if (lastAttemptsVersions.Count > 2)
            {
                for (var i = lastAttemptsVersions.Count - 1; i >= 2; i--)
                {
                    lastAttemptsVersions.RemoveAt(i);
                }
            }

            json = JsonSerializer.Serialize<List<KeyValuePair<string, string>>>(lastAttemptsVersions);
            File.WriteAllText(FILE_NAME, json);
        }

        public bool CanTryUpdate(string fromVersion, string toVersion)
        {
            // Example: after two attempts from 1.0 to 1.1 the list holds that pair twice, so the
            // count is 2 and the method returns false. An attempt with another pair pushes one
            // copy out and allows a retry.
            var fromCount = lastAttemptsVersions.Count(x => x.Key == fromVersion && x.Value == toVersion);
            return fromCount < 2;
        }
    }
}
