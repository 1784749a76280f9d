using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Get Authentication Configuration Response
    /// </summary>
    [DataContract(Name = "GetAuthenticationConfigurationResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class GetAuthenticationConfigurationResponse : BaseResponse
    {
        /// <summary>
        /// Secret key used to create HMAC
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string HMACKey { get; set; }

        /// <summary>
        /// Web API public key used to encrypt sensitive data passed across the network
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string APIPublicKeyForEncryption { get; set; }

        /// <summary>
        /// Current authentication mode in place
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string AuthenticationMode { get; set; }
    }
}
