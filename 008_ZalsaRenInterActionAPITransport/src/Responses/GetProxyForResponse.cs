/*
 * Describes the user the caller acts as a proxy for, both as separate id, account and name strings
 * and as a full ContactData record, plus a contact collection id.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "GetProxyForResponse")]
    public class GetProxyForResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// Every member here is optional, so any that the reply leaves out stays null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ProxyForContactId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ProxyForAccountName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ProxyForFirstName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ProxyForLastName { get; set; }

        /// <summary>
        /// Carries the full record next to the separate strings; nothing in this class ties their
        /// values together.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public ContactData ProxyForContact { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ProxyForContactCollectionId { get; set; }

        #endregion
    }
}
