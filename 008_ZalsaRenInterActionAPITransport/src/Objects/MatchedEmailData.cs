using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// MatchedEmailData object in contact search response represents  an Exchange contact and
    /// the email addresses on that contact.
    /// </summary>
    [DataContract(Name = "MatchedEmailData", Namespace = TransportData.Constants.NamespaceData60)]
    public class MatchedEmailData
    {
        #region Properties
        /// <summary>
        /// Each ContactIds entry is a contact carrying this address. The list may be null or hold
        /// more than one ID.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Email { get; set; }
        [DataMember(IsRequired = false, Order = 1)]
        public List<string> ContactIds { get; set; }
        #endregion
    }
}
