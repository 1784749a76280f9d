using System;
using System.Linq;
using ZalsaRen.InterAction.API.Common;
using InterActionEnum = ZalsaRen.InterAction.API.Common.Enumeration;
using InterfaceFoundationDomain = Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Deals with translating Log config objects from the transport level to domain-level objects.
    /// </summary>
    internal class LogConfigurationBuilder : Builder, IBuilder<LogConfigurationData, LogConfiguration>
    {
        /// <summary>
        /// Creates a domain-level Log Configuration object from the transport data passed in.
        /// </summary>
        /// <param name="source">The transport object to be converted to a domain object</param>
        /// <returns>the new domain-level Log Configuration object</returns>
        public LogConfiguration BuildDomainObject(LogConfigurationData source)
        {
            // Id and Priority must be present; a null or unknown priority name makes Enum.Parse
            // throw, and the match is case-sensitive.
            LogConfiguration logConfiguration = new LogConfiguration() {
                Id = InterfaceFoundationDomain.DomainId.Parse(source.Id),
                IsEditable = source.Editable,
                ExpirationDateTime = String.IsNullOrEmpty(source.ExpirationDateTime) ? null : InterfaceFoundationDomain.GlobalDateTime.Parse(source.ExpirationDateTime),
                MachineIPMask = source.MachineIPMask,
                Priority = (InterActionEnum.LogLevel)Enum.Parse(typeof(InterActionEnum.LogLevel), source.Priority)
            };

            // Unlike the expiration date, an empty application id is not skipped and is still
            // parsed.
            if (source.ApplicationId != null)
            {
                logConfiguration.ApplicationId = InterfaceFoundationDomain.DomainId.Parse(source.ApplicationId);
            }

            // A missing expiration date becomes null rather than a parse failure.
            return logConfiguration;
        }

        /// <summary>
        /// Creates a transport-level data object from the domain-level object specified
        /// </summary>
        /// <param name="source">The domain-level object to be converted to transport level data</param>
        /// <returns>the new transport-level data object</returns>
        public LogConfigurationData BuildTransportObject(LogConfiguration source)
        {
            // Null application ids and expiration dates are sent as null, mirroring the domain
            // build.
            return new LogConfigurationData()
            {
                Id = source.Id.ToString(),
                ApplicationId = source.ApplicationId != null ? source.ApplicationId.ToString() : null,
                Editable = source.IsEditable,
                ExpirationDateTime = source.ExpirationDateTime != null ? source.ExpirationDateTime.ToString() : null,
                MachineIPMask = source.MachineIPMask,
                Priority = source.Priority.ToString()
            };
        }

    }
}
