/*
 * Carries log configuration entries as a data contract; GetItemCount reports how many entries came
 * back.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindLogConfigurationResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindLogConfigurationResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<LogConfigurationData> LogConfigEntries { get; set; }

        public override int? GetItemCount()
        {
            // Null when LogConfigEntries was not deserialized.
            return LogConfigEntries?.Count;
        }
    }
}
