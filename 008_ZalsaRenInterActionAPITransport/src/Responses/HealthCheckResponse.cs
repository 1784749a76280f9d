/*
 * Returns database server, database name, port, version and app server authentication mode values
 * for a health check.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "HealthCheckResponse")]
    public class HealthCheckResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public string DatabaseServerName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string DatabaseName { get; set; }

        /// <summary>
        /// An int, not nullable, so a missing element reads as port 0.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int DatabasePort { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Version { get; set; }

        /// <summary>
        /// Optional like the rest, so a missing element leaves it null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string AppServerAuthenticationMode { get; set; }

        #endregion
    }
}
