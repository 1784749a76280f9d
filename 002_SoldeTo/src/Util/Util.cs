/*
 * Gathers small helpers. UpdaterState persists two strings as JSON in State.json, either in a
 * given folder or beside the assembly. CheckboxStatePreserver reads and writes a boolean setting
 * through the admin panel web API, with a registry fallback. ApplicationUtil converts Word color
 * integers to WPF colors and reads the Word UI language name and this assembly's file version. The
 * classes share no state with one another.
 */
using SoldeTo.Common;
using SoldeTo.Common.OfflineMode;
using Microsoft.Office.Interop.Word;
using RestSharp;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Util {
    public class UpdaterState {
        const string shortFileName = "State.json";

        string fileName;

        /// <summary>
        /// JsonSerializer needs this parameterless constructor to build the instance, and ReadState
        /// then sets fileName itself.
        /// </summary>
        public UpdaterState() { }

        public UpdaterState(string folder) {
            if (folder == null) {
                folder = Path.GetDirectoryName(typeof(UpdaterState).Assembly.Location);
            }
            fileName = Path.Combine(folder, shortFileName);
        }

        /// <summary>
        /// When the file is missing or cannot be read or parsed, returns a state that points at
        /// folder/State.json with null properties; errors are logged, not thrown.
        /// </summary>
        public static UpdaterState ReadState(string folder = null) {
            if (folder == null) {
                folder = Path.GetDirectoryName(typeof(UpdaterState).Assembly.Location);
            }
            var state = new UpdaterState(folder);
            string stateFilePath = Path.Combine(folder, shortFileName);
            if (File.Exists(stateFilePath)) {
                try {
                    string jsonText = File.ReadAllText(stateFilePath);
                    state = JsonSerializer.Deserialize<UpdaterState>(jsonText);
                    // fileName is a private field, so the serializer neither writes nor reads it,
                    // and SaveState needs it set again here.
                    state.fileName = stateFilePath;                    
                } catch (Exception ex) {
                    Logger.LogException(ex);
                }
            }
            return state;
        }

        public void SaveState() {
            string jsonText = JsonSerializer.Serialize(this);
            File.WriteAllText(fileName, jsonText);
            Logger.Log("State file: " + fileName);
        }

        public string ScheduledTaskVersion { get; set; }
        public string CurrentUserSID { get; set; }
    }

    public class CheckboxStatePreserver
    {
        public static bool LoadValue(string adminPanelSetting, string registrySetting, bool? defaultValue = null)
        {
            try
            {
                var result = AdminPanelWebApi.GetCustomSetting(string.Empty, adminPanelSetting);
                // Any other status, or an exception, falls through to the registry value.
                if (result.StatusCode == 200)
                {
                    return Convert.ToBoolean(result.Data);
                }
            }
            catch (Exception ex)
            {
            }

            // A stored 1 means true and any other number means false; a missing value gives
            // defaultValue, or false when none is given.
            int? nullableInt = RegistryManager.GetIntRegistryValue(registrySetting);
            if (nullableInt == null)
            {
                if (defaultValue == null)
                    return false;
                else
                    return (bool)defaultValue;
            }
            else
                return nullableInt.Value == 1;
        }

        public static void SaveValue(string adminPanelSetting, string registrySetting, bool value)
        {
            try
            {
                // Failures are swallowed so the offline registry write below still runs.
                AdminPanelWebApi.UpdateCustomSetting(string.Empty, adminPanelSetting, value.ToString());
            }
            catch (Exception ex)
            {
            }

            // The registry copy is written only in offline mode; online saves go only to the admin
            // panel.
            if (OfflineModeManager.IsOffline == true)
                RegistryManager.SaveToRegistry(registrySetting, value == true ? 1 : 0);
        }
    }

    internal static class ApplicationUtil {
        private static System.Windows.Media.ColorConverter colorConverter = new ColorConverter();
    
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int GetLocaleInfoA(int localeId, int lcType,StringBuilder lpLcData,int cchData);

        public static System.Windows.Media.Color GetWpfColor(int msWordColor) {
            // The low byte becomes the WPF red channel and bits 16–23 the blue channel, despite
            // the variable names; an alpha of 0 is read as opaque. Example: 0x0000FF gives a=255
            // and a low byte of 255, which FromArgb takes as red, so the result is opaque red.
            int a = ((int)(msWordColor & 0xff000000)) >> 24;
            a = a == 0 ? 255 : a;
            int b = (msWordColor & 0xff);
            int g = (msWordColor & 0xff00) >> 8;
            int r = (msWordColor & 0xff0000) >> 16;
            return System.Windows.Media.Color.FromArgb((byte)a, (byte)b, (byte)g, (byte)r);
        }

        public static string GetUiLanguageName() {
            int uiLang = Globals.ThisAddIn.Application.LanguageSettings[Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI];

            int lcid = 0x1001;

            // The first call, with a null buffer and zero size, returns the needed length in
            // characters including the terminator; the second call fills a buffer of that size.
            int result = GetLocaleInfoA(uiLang, lcid, null, 0);

            StringBuilder essbuffer = new StringBuilder(result);

            int copiedLength = GetLocaleInfoA(uiLang, lcid, essbuffer, result);

            string language = null;
            //If the call fails  
            if (copiedLength == 0) {
                language = "English"; // Return invariant English if call fails.
            }
            else {
                language = essbuffer.ToString();
            }
            return language;
        }

        /// <summary>
        /// Reads the version resource of the executing add-in assembly file, not Word's own
        /// version.
        /// </summary>
        public static string GetWordLXVersion() {
            return FileVersionInfo
                .GetVersionInfo(Assembly.GetExecutingAssembly().Location)
                .FileVersion;
        }
    }
}
