/*
 * Reads the add-in's settings, mostly straight from the appSettings section of the application
 * configuration file on each access. WebApiUrl alone prefers a value from the registry key named
 * by VelvirenKeyFolder, and caches its result in a static field.
 */
using System.Configuration;
using Microsoft.Win32;

namespace SoldeTo.Common
{
    public class ConfigSettings
    {
        /// <summary>
        /// Cache for WebApiUrl. It stays empty until a non-blank value is found, so a blank result
        /// is looked up again on the next read.
        /// </summary>
        private static string webApiUrl;

        public static string WebApiUrl
        {
            get
            {
                if (string.IsNullOrWhiteSpace(webApiUrl))
                {
                    // Registry.GetValue returns the null default when the value name is absent,
                    // and null when the key does not exist.
                    var _webApiUrl = Registry.GetValue(VelvirenKeyFolder, "WebApiUrl", null);
                    if (_webApiUrl is string && !string.IsNullOrWhiteSpace(_webApiUrl as string))
                        webApiUrl = BaseUtils.EnsureTrailingSlash(_webApiUrl as string);
                    else
                        webApiUrl = ConfigurationManager.AppSettings["WebApiUrl"];
                }

                return webApiUrl;
            }
        }

        public static string VelvirenKeyFolder
        {
            get
            {
                return ConfigurationManager.AppSettings["VelvirenKeyFolder"];
            }
        }

        public static string MicrosoftClientId
        {
            get
            {
                return ConfigurationManager.AppSettings["MicrosoftClientId"];
            }
        }

        public static string MicrosoftAuthTenant
        {
            get
            {
                return ConfigurationManager.AppSettings["MicrosoftAuthTenant"];
            }
        }

        /// <summary>
        /// The Microsoft Graph address the add-in calls (appSettings GraphApiUrl).
        /// </summary>
        public static string GraphApiUrl
        {
            get
            {
                return ConfigurationManager.AppSettings["GraphApiUrl"] ?? "https://graph.microsoft.com/v1.0/";
            }
        }

        public static string ContactUrl
        {
            get
            {
                return ConfigurationManager.AppSettings["ContactUrl"];
            }
        }

        public static string UpdaterFiles
        {
            get
            {
                return ConfigurationManager.AppSettings["UpdaterFiles"];
            }
        }
    }
}
