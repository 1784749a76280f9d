/*
 * Wraps a single project forecast in a BaseResponse subclass; because it holds one object and not
 * a list, it has no item count override.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindProjectForecastResponse")]
    public class FindProjectForecastResponse : BaseResponse
    {
        #region Properties
        /// <summary>
        /// Optional on the wire, so a reply without a forecast deserializes with this left null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public ProjectForecastData ProjectForecast { get; set; }

        #endregion
    }
}
