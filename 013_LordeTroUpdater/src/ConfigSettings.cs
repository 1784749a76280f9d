/*
 * Reads the updater's settings from the application config file. The update location can also come
 * from a registry value under the configured key folder, and that value takes precedence.
 */
using Microsoft.Win32;
using System.Configuration;
using System.Windows;
using System.Xaml;

namespace LordeTro.Updater
{
    public class ConfigSettings
    {
        private static string updateUrl;

        public static string UpdateUrl
        {
            get 
            {
                // The first non-blank result is cached in a static field, so later registry
                // changes are not seen in the same process.
                if (string.IsNullOrWhiteSpace(updateUrl))
                {
                    var regUpdateUrl = Registry.GetValue(VelvirenKeyFolder, "UpdateUrl", null);
                    if (!string.IsNullOrWhiteSpace(regUpdateUrl as string))
                    {
                        // Only the registry value gets a trailing slash added; the config fallback
                        // is returned as stored.
                        updateUrl = EnsureTrailingSlash(regUpdateUrl as string);
                    }
                    else
                    {
                        updateUrl = ConfigurationManager.AppSettings["UpdateUrl"];
                    }
                }
                return updateUrl;
            }
        }

        public static string VelvirenKeyFolder
        {
            get { return ConfigurationManager.AppSettings["VelvirenKeyFolder"]; }
        }

        public static string AddinName
        {
            get { return ConfigurationManager.AppSettings["AddinName"]; }
        }

        public static string EnsureTrailingSlash(string apiUrl)
        {
            // Example: "a/b" becomes "a/b/", while "a/b/" is returned unchanged.
            if (!apiUrl.EndsWith("/"))
                return apiUrl + "/";
            else
                return apiUrl;
        }
    }
}
