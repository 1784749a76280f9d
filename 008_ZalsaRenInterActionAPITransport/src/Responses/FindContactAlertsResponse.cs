using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// FindContactAlerts Response
    /// </summary>
    [DataContract(Name = "FindContactAlertsResponse",
        Namespace = "http://contacts-crm.example/v6.1/API/Transport")]
    public class FindContactAlertsResponse : BaseResponse
    {
        /// <summary>
        /// ContactAlerts
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ContactAlertData> ContactAlerts { get; set; }

        /// <summary>
        /// Contacts
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ContactData> Contacts { get; set; }

        /// <summary>
        /// HasNextPage
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool HasNextPage { get; set; }

        /// <summary>
        /// TotalCount
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }
    }
}
