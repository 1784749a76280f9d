/*
 * Static helpers that talk to the update server, the registry, the Task Scheduler and Windows
 * Installer. Server calls use RestSharp against ConfigSettings.UpdateUrl, and on a non-OK status
 * they log it and return null. Per-user registry access goes through the SID stored in
 * UpdaterState. This is because the scheduled task registered here runs as SYSTEM, whose
 * HKEY_CURRENT_USER is not the user's hive.
 */
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace LordeTro.Updater
{
    public class Repository
    {
        public static string GetOnlineVersion()
        {
            // Fetches Version.txt relative to the update location and returns its body text
            // without trimming it.
            var client = new RestClient(ConfigSettings.UpdateUrl);
            var request = new RestRequest("Version.txt");
            request.AddHeader("Accept", "text/plain");
            var response = client.Execute(request);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return response.Content;
            }
            else
            {
                Logger.Log($"The API call in GetOnlineVersion() returned {(int)response.StatusCode} {response.StatusCode} HTTP Status");
                return null;
            }
        }

        public static bool IsAutoUpdateEnabled()
        {
            var updaterState = UpdaterState.ReadState();
            if (updaterState.CurrentUserSID != null)
            {
                 // Swaps the HKEY_CURRENT_USER prefix of the configured key for HKEY_USERS\<SID>.
                 // For example, HKEY_CURRENT_USER\Software\X with SID S-1 becomes
                 // HKEY_USERS\S-1\Software\X. Only an integer value of 1 enables updates; a
                 // missing value, another type or any other number gives false.
                 var autoUpdate = Registry.GetValue(ConfigSettings.VelvirenKeyFolder.Replace("HKEY_CURRENT_USER", $"HKEY_USERS\\{updaterState.CurrentUserSID}"), "AutoUpdate", null) as int?;
                if (autoUpdate.HasValue)
                    return autoUpdate.Value == 1;
            }

            return false;
        }

        public static void CreateUpdaterScheduledTask()
        {
            var taskName = "Word LX Updater";

            // Get the service on the local machine
            TaskService ts = TaskService.Instance;

            // Create a new task definition and assign properties
            TaskDefinition td = ts.NewTask();
            td.RegistrationInfo.Author = "Velviren";
            td.RegistrationInfo.Description = "Calling the Updater application every day to check for Word LX updates.";

            // The action runs this updater's own executable with no arguments.
            td.Actions.Add(new ExecAction(typeof(Repository).Assembly.Location, null, null));

            TimeTrigger timeTrigger = new TimeTrigger();
            // Repeats every five minutes, in addition to the daily trigger added below.
            timeTrigger.Repetition.Interval = TimeSpan.FromMinutes(5);
            td.Triggers.Add(timeTrigger);

            td.Triggers.Add(new DailyTrigger { DaysInterval = 1, StartBoundary = DateTime.Today + TimeSpan.FromHours(9) }); // Daily at 9am

            // Lets a missed start run as soon as the machine is available again.
            td.Settings.StartWhenAvailable = true;

            // Runs under the SYSTEM service account at the highest run level, so no user needs to
            // be logged on for the task to start.
            td.Principal.UserId = "SYSTEM";
            td.Principal.LogonType = TaskLogonType.ServiceAccount;
            td.Principal.RunLevel = TaskRunLevel.Highest;

            // Register the task in the root folder
            ts.RootFolder.RegisterTaskDefinition(taskName, td);
            // Records in State.json that the task was registered with settings version 1.0.1.
            SetCreatedScheduledTask();
        }

        private static void SetCreatedScheduledTask()
        {
            var scheduledTaskSettings = "1.0.1";
            var state = UpdaterState.ReadState();
            state.ScheduledTaskVersion = scheduledTaskSettings;
            state.SaveState();
        }
        
        public static string GetLocalVersion()
        {
            object myData = null;

            // Opens the 32-bit registry view first and switches to the 64-bit view on a 64-bit OS.
            // On such a system the Manifest value is therefore read from the 64-bit HKLM.
            RegistryKey localKey = Microsoft.Win32.RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            if (localKey == null || Environment.Is64BitOperatingSystem)
                localKey = Microsoft.Win32.RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            if (localKey != null)
            {
                var key = localKey.OpenSubKey(@"SOFTWARE\Microsoft\Office\Word\Addins\SoldeTo");
                myData = key?.GetValue("Manifest");
            }

            if (myData is string data)
            {
                string pattern = @"file:///(.+)SoldeTo.vsto|vstolocal";
                Match match = Regex.Match(data, pattern);
                if (match.Success && match.Groups.Count > 1)
                {
                    var path1 = match.Groups[1].Value;
                    var versionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(path1, "SoldeTo.dll"));
                    return versionInfo?.FileVersion;
                }
            }

            return null;
        }

        public static string DownloadNewMsi(string version)
        {
            var client = new RestClient(ConfigSettings.UpdateUrl);
            var request = new RestRequest($"WordLX.Installer.{version}.msi");
            request.AddHeader("Accept", "application/octet-stream");
            var response = client.Execute(request);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                // The package is saved beside the updater under the same name that was requested
                // from the server, for example WordLX.Installer.2.0.msi for version 2.0.
                var newVersionFile = Path.Combine(Path.GetDirectoryName(typeof(Repository).Assembly.Location), $"WordLX.Installer.{version}.msi");
                // An existing copy is deleted first. If it still exists afterwards, the method
                // logs and returns null instead of writing over it.
                if (File.Exists(newVersionFile))
                    File.Delete(newVersionFile);

                if (File.Exists(newVersionFile))
                {
                    Logger.Log("DownloadNewMsi(" + version + "): Failed to delete " + newVersionFile + " file.");
                    return null;
                }
                File.WriteAllBytes(newVersionFile, response.RawBytes);
                return newVersionFile;
            }
            else
            {
                Logger.Log($"The API call in DownloadNewMsi({version}) returned {(int)response.StatusCode} {response.StatusCode} HTTP Status");
                return null;
            }
        }

        public static string GetProductCode(string fileName)
        {
            // Reads the package's ProductCode property through the WindowsInstaller.Installer COM
            // object; open mode 0 is read-only.
            Type type = Type.GetTypeFromProgID("WindowsInstaller.Installer");
            dynamic installer = Activator.CreateInstance(type);
            dynamic database = null;
            dynamic view = null;
            dynamic record = null;

            try
            {
                database = installer.OpenDatabase(fileName, 0);
                view = database.OpenView("SELECT `Value` FROM `Property` WHERE `Property`='ProductCode'");
                view.Execute();
                record = view.Fetch();
                // record[1] is the first selected column, Value; when no row matches, the result
                // is null.
                return record != null ? record[1] : null;
            }
            finally
            {
                // Releases the COM objects whether the query succeeds or throws, child objects
                // before the installer.
                if (record != null)
                    Marshal.ReleaseComObject(record);
                if (view != null)
                {
                    view.Close();
                    Marshal.ReleaseComObject(view);
                }
                if (database != null)
                    Marshal.ReleaseComObject(database);
                if (installer != null)
                    Marshal.ReleaseComObject(installer);
            }
        }

        public static Dictionary<string, string> GetRegistryValues(List<string> registryKeys)
        {
            // Only string values are kept. Missing names and values of other types are left out,
            // so RestoreRegistryKeys never creates them.
            var keysValues = new Dictionary<string, string>();
            var userKeyFolder = GetUserKeyFolder();
            foreach (var registryKey in registryKeys)
            {
                var value = Registry.GetValue(userKeyFolder, registryKey, null) as string;
                if (value != null)
                    keysValues[registryKey] = value;
            }

            return keysValues;
        }

        public static void RestoreRegistryKeys(Dictionary<string, string> values)
        {
            var userKeyFolder = GetUserKeyFolder();
            foreach (var kvp in values)
            {
                // SetValue with a string writes a string value and creates the key path if it does
                // not exist.
                Registry.SetValue(userKeyFolder, kvp.Key, kvp.Value);
            }
        }

        private static string GetUserKeyFolder()
        {
            var updaterState = UpdaterState.ReadState();
            // Without a stored SID, the configured HKEY_CURRENT_USER path is used unchanged, which
            // is the running account's own hive.
            if (updaterState.CurrentUserSID == null)
                return ConfigSettings.VelvirenKeyFolder;
            return ConfigSettings.VelvirenKeyFolder.Replace("HKEY_CURRENT_USER", $"HKEY_USERS\\{updaterState.CurrentUserSID}");
        }
    }
}
