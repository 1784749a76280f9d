/*
 * Produces the binding configuration sent to clients as XML. Execute loads the shared
 * EndpointBindingMetadata instance, applies the site configuration to it unless it is already
 * marked as applied, and serializes it. When the default binding is WebHttpBinding, it rebuilds a
 * copy from that XML and adjusts the copy's security mode to the scheme of the incoming address.
 * ApplySiteConfiguration reads the binding configuration rows only when a VERSION table check,
 * cached for the process, allows it. It sets the default binding first, then runs a translator for
 * each row, and applies app settings last.
 */
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Data.Adapters;
using Interface.Foundation.Data.Builders;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.Data.Adapters;
using ZalsaRen.InterAction.API.Data.DataSets;
using ZalsaRen.InterAction.API.Data.Enumeration;
using ZalsaRen.InterAction.API.Data.Mapping;
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ConfigurationService
{
    /// <summary>
    /// Holds only static state: the shared metadata instance and a cached database check.
    /// </summary>
    public class ConfigurationImpl
    {
        /// <summary>
        /// Null until the first database check succeeds. From then on it holds that result for the
        /// life of the process, so a VERSION row added later is not noticed.
        /// </summary>
        private static bool? m_databaseAllowsSiteConfiguration;
        /// <summary>
        /// Guards the first check, so concurrent callers run the query at most once.
        /// </summary>
        private static object m_databaseAllowsSiteConfigurationLock = new object();

        /// <summary>
        /// In the WebHttpBinding case it reads OperationContext.Current, so it must run inside a
        /// service operation.
        /// </summary>
        public string Execute()
        {
            // Load EndpointBindingMetadata
            Common.ServiceModel.EndpointBindingMetadata.GetInstance();
            // Apply site configuration if not applied
            ApplySiteConfiguration();

            // The XML of the shared instance, returned as is unless the default binding is
            // WebHttpBinding.
            string result = Common.ServiceModel.EndpointBindingMetadata.GetXmlFromInstance();

            if (Common.ServiceModel.EndpointBindingMetadata.GetInstance().DefaultBinding == Common.ServiceModel.EndpointBindingMetadata.BindingType.WebHttpBinding)
            {
                // Built from the XML just produced, so it starts with every site-configured value
                // of the shared instance.
                var configInstance = Common.ServiceModel.EndpointBindingMetadata.CreateInstanceFromXml(result);

                // Do not alter the actual bound binding.  These alterations only apply to the metadata sent to the
                // clients, adjusted to the scheme of the address the request came in on.

                if (OperationContext.Current.Channel.LocalAddress.ToString().StartsWith(Uri.UriSchemeHttps, StringComparison.CurrentCultureIgnoreCase))
                {
                    // On an https address, None becomes Transport with no client credential, and
                    // TransportCredentialOnly becomes Transport with Windows credentials.
                    // Transport and any other mode pass through as stored.
                    if (configInstance.WebHttpBindingDefaults.Security.Mode == WebHttpSecurityMode.None)
                    {
                        configInstance.WebHttpBindingDefaults.Security.Mode = WebHttpSecurityMode.Transport;
                        configInstance.WebHttpBindingDefaults.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                    }
                    else if (configInstance.WebHttpBindingDefaults.Security.Mode == WebHttpSecurityMode.TransportCredentialOnly)
                    {
                        configInstance.WebHttpBindingDefaults.Security.Mode = WebHttpSecurityMode.Transport;
                        configInstance.WebHttpBindingDefaults.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
                    }
                }
                else
                {
                    // On any other address, Transport with credential None becomes None. Transport
                    // with another credential, such as Windows, becomes TransportCredentialOnly
                    // with that credential kept. Other modes are unchanged.
                    if (configInstance.WebHttpBindingDefaults.Security.Mode == WebHttpSecurityMode.Transport 
                        && configInstance.WebHttpBindingDefaults.Security.Transport.ClientCredentialType == HttpClientCredentialType.None)
                    {
                        // Change to None
                        configInstance.WebHttpBindingDefaults.Security.Mode = WebHttpSecurityMode.None;
                    }
                    else if (configInstance.WebHttpBindingDefaults.Security.Mode == WebHttpSecurityMode.Transport)
                    {
                        // Change to transport credential only, no matter what the original specified value was
                        configInstance.WebHttpBindingDefaults.Security.Mode = WebHttpSecurityMode.TransportCredentialOnly;
                    }
                }

                // Replaces the earlier result with the adjusted copy's XML.
                result = Common.ServiceModel.EndpointBindingMetadata.GetXmlFromInstance(configInstance);
            }

            // Runs after the XML string is produced, so the returned text does not depend on what
            // Clear does.
            Common.ServiceModel.EndpointBindingMetadata.Clear();

            return result;
        }

        /// <summary>
        /// Counts the VERSION rows whose ObjectName equals INT_BINDING_CONFIG; a count above 0
        /// gives true. Once the lock is released the cache holds a value, so this returns a value
        /// rather than null. If the query throws, the cache stays null and the next call tries
        /// again.
        /// </summary>
        private static bool? DatabaseVersionAllowsSiteConfiguration()
        {
            // Check to see if the INT_BINDING_CONFIG database record exists in the VERSION table.
            lock (m_databaseAllowsSiteConfigurationLock)
            {
                if (!m_databaseAllowsSiteConfiguration.HasValue)
                {
                    var statement = new SQLStringBuilder(SQLStringType.Default);
                    statement.AppendField(statement.CountField);
                    statement.AppendFrom(TableMapping.Version);
                    var intBindingConfigConstant = SQLStringValue.WrapStringValueForSQLStatement("INT_BINDING_CONFIG");
                    statement.AppendWhere(VersionFields.ObjectName, WhereOperator.Equal, intBindingConfigConstant, true);

                    var factory = new FoundationDataFactory();
                    var adapter = factory.CreateFoundationDataAdapter();
                    // The scalar is unboxed to int. A count of 0 gives false and a count of 3
                    // gives true.
                    m_databaseAllowsSiteConfiguration = ((int)adapter.ExecuteScalar(statement)) > 0;
                }
            }

            return m_databaseAllowsSiteConfiguration;
        }

        /// <summary>
        /// Does nothing while SiteConfigurationApplied is true. When the database check is false it
        /// returns without setting that flag, and thanks to the cache later calls return just as
        /// quickly.
        /// </summary>
        public static void ApplySiteConfiguration()
        {
            // Just return if already loaded.
            if (Common.ServiceModel.EndpointBindingMetadata.GetInstance().SiteConfigurationApplied)
                return;

            var dbVersionCheck = DatabaseVersionAllowsSiteConfiguration();

            if (!dbVersionCheck.HasValue || dbVersionCheck.Value == false)
            {
                return;
            }

            // Get site configuration and apply metadata to static instance
            var factory = new DataAdapterFactory();
            var adapter = factory.CreateBindingConfigAdapter();
            var settings = adapter.SelectAll();

            // Check for the connection type specification first, since the other properties depend on it.
            foreach (Data.DataSets.BindingConfigDataSet.BindingConfigRow row in settings.Rows)
            {
                // If several BindingType rows exist, the last one read wins. Enum.Parse is
                // case-sensitive here, and an unknown name throws ArgumentException outside the
                // wrapping try below.
                if (row.Property == BindingConfigRowTranslator.ConfigConnectionTypeProp)
                {
                    var connectionType = (Common.ServiceModel.EndpointBindingMetadata.BindingType)Enum.Parse(typeof(Common.ServiceModel.EndpointBindingMetadata.BindingType), row.Value);
                    Common.ServiceModel.EndpointBindingMetadata.GetInstance().DefaultBinding = connectionType;
                }
            }

            // Get the config rows and translate them
            foreach (Data.DataSets.BindingConfigDataSet.BindingConfigRow row in settings.Rows)
            {
                // Rows without a translator, the BindingType row among them, come back null and
                // are skipped.
                IMetadataTranslator translator = BindingConfigRowTranslator.ConstructTranslator(row);
                if (translator != null)
                {
                    // ArgumentException from Enum.Parse or from a null Value is reported as an
                    // invalid value. FormatException or OverflowException from TimeSpan, long or
                    // Boolean parsing goes to the general catch. Either way the first bad row
                    // stops the loop.
                    try
                    {
                        translator.TranslateValue();
                    }
                    catch (ArgumentException ax)
                    {
                        throw new BindingConfigurationLoadException(string.Format("{0} detected an invalid binding configuration value.  {1}", translator.GetType(), ax.Message), ax);
                    }
                    catch (Exception ex)
                    {
                        throw new BindingConfigurationLoadException(string.Format("An error occured while loading the binding configurations with {0}.  {1}", translator.GetType(), ex.Message), ex);
                    }
                }
            }

            // Runs after every row, so the RunInWindowsAuthMode app setting overrides database
            // values for the security mode and the message credential type.
            ApplyConfigurationFileDefaults();

            // Set last, so a throw anywhere above leaves it false, and the next call starts again
            // from the first row.
            Common.ServiceModel.EndpointBindingMetadata.GetInstance().SiteConfigurationApplied = true;
        }

        /// <summary>
        /// Loads configuration file settings.  Note that these will override any previously configured settings of the same type.
        /// </summary>
        private static void ApplyConfigurationFileDefaults()
        {
            // Writes to WebHttpBindingDefaults whatever the DefaultBinding is, unlike the row
            // translators.
            var instance = Common.ServiceModel.EndpointBindingMetadata.GetInstance().WebHttpBindingDefaults;
            var currentParameter = System.Configuration.ConfigurationManager.AppSettings.Get("RunInWindowsAuthMode");
            // Only a value equal to "true", ignoring case, switches to TransportCredentialOnly
            // with Windows message credentials. A missing, empty or different value changes
            // nothing.
            if (!String.IsNullOrEmpty(currentParameter) && currentParameter.Equals("true", StringComparison.InvariantCultureIgnoreCase))
            {
                instance.Security.Mode = WebHttpSecurityMode.TransportCredentialOnly;
                instance.Security.Message.ClientCredentialType = MessageCredentialType.Windows;
            }
        }
    }
}
