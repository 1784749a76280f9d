/*
 * Returns endpoint binding metadata as a single string, the only member added to BaseResponse.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "GetBindingConfigurationResponse")]
    public class GetBindingConfigurationResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// Optional, so it is null when the element is missing.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string EndpointBindingMetadata { get; set; }

        #endregion
    }
}
