/*
 * Stores, reads and deletes named int and string values under one registry key path taken from
 * configuration. Reads return null when the value is absent or holds another type, because the
 * as-casts yield null instead of throwing.
 */
using Microsoft.Win32;
using System;

namespace SoldeTo
{
    public class RegistryManager
    {
        public static void SaveToRegistry(string key, int value)
        {
            Registry.SetValue(Common.ConfigSettings.VelvirenKeyFolder, key, value);
        }
        public static int? GetIntRegistryValue(string key)
        {
            var val = Registry.GetValue(Common.ConfigSettings.VelvirenKeyFolder, key, null);
            return val as int?;
        }
        public static void SaveToRegistry(string key, string value)
        {
            Registry.SetValue(Common.ConfigSettings.VelvirenKeyFolder, key, value);
        }
        public static string GetStringRegistryValue(string key)
        {
            var val = Registry.GetValue(Common.ConfigSettings.VelvirenKeyFolder, key, null);
            return val as string;
        }
        public static void RemoveKey(string keyName)
        {
            // Strips the HKEY_CURRENT_USER prefix to open the path under that hive with write
            // access; a missing key returns quietly.
            using (var key = Registry.CurrentUser.OpenSubKey(Common.ConfigSettings.VelvirenKeyFolder.Replace(@"HKEY_CURRENT_USER\", ""), true))
            {
                if (key == null) return;
                key.DeleteValue(keyName);
            }
        }
    }
}
