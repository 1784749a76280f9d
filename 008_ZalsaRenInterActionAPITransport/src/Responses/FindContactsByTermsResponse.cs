using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Find Contacts By Terms Response
    /// </summary>
    [DataContract(Name = "FindContactsByTermsResponse", Namespace = "http://contacts-crm.example/v1.1/API/Transport")]
    public class FindContactsByTermsResponse : BaseFindContactsResponse
    {
        /// <summary>
        /// MatchedContacts
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<MatchedContactData> MatchedContacts { get; set; }

        /// <summary>
        /// SearchText
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string SearchText { get; set; }
    }
}
