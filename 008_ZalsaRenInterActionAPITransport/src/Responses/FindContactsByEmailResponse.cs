using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// FindContactsByEmail Response
    /// </summary>
    [DataContract(Name = "FindContactsByEmailResponse", Namespace = "http://contacts-crm.example/v6.1/API/Transport")]
    public class FindContactsByEmailResponse : FindContactsResponse
    {
        /// <summary>
        /// MatchedEmails
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<MatchedEmailData> MatchedEmails { get; set; }
    }
}
