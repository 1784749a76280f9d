/*
 * Persists the updater's state, the scheduled task settings version and the SID of the user whose
 * registry hive is used, as State.json in a folder. The folder defaults to the assembly's own
 * folder. ReadState loads the file or returns a fresh instance, and SaveState writes the instance
 * back to the path it was read for.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace LordeTro.Updater
{
    public class UpdaterState
    {
        private const string shortFileName = "State.json";
        private string fileName;

        /// <summary>
        /// Used by JsonSerializer.Deserialize; an instance made this way has no file name until
        /// ReadState sets one.
        /// </summary>
        public UpdaterState()
        {
        }

        public UpdaterState(string folder)
        {
            if (folder == null)
                folder = Path.GetDirectoryName(typeof(UpdaterState).Assembly.Location);
            fileName = Path.Combine(folder, shortFileName);
        }

        public static UpdaterState ReadState(string folder = null)
        {
            if (folder == null)
                folder = Path.GetDirectoryName(typeof(UpdaterState).Assembly.Location);
            
            var state = new UpdaterState(folder);
            var fileName = Path.Combine(folder, shortFileName);
            if (File.Exists(fileName))
            {
                try
                {
                    var json = File.ReadAllText(fileName);
                    state = JsonSerializer.Deserialize<UpdaterState>(json);
                    // fileName is private and so not part of the JSON; it is set here so that
                    // SaveState writes back to the same file.
                    state.fileName = fileName;
                }
                catch (Exception ex)
                {
                    // If reading or parsing fails, the fresh instance created above is returned,
                    // still bound to the same path.
                    Logger.LogException(ex);
                }
            }

            return state;
        }

        public void SaveState()
        {
            var json = JsonSerializer.Serialize(this);
            File.WriteAllText(fileName, json);
            Logger.Log("State file: " + fileName);
        }

        public string ScheduledTaskVersion { get; set; }
        public string CurrentUserSID { get; set; }
    }
}
