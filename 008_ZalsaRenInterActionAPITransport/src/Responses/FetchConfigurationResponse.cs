using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// FetchConfiguration Response
    /// </summary>
    [DataContract(Name = "FetchConfigurationResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FetchConfigurationResponse : BaseResponse
    {
        /// <summary>
        /// ConfigurationData
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ConfigurationData { get; set; }
    }
}
