/*
 * Search criteria for contact alerts: flags choosing the preferred date range and activity types,
 * an explicit date range and list of activity type ids, and a contact id, all optional.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(
    Name = "ContactAlertSearchCriteriaData",
    Namespace = "http://www.interaction.example/v6.1/API/Transport")]
    public class ContactAlertSearchCriteriaData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public bool? UsePreferredContactAlertDateRange { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? UsePreferredActivityTypeIds { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public SimpleDateRangeData ContactAlertDateRange { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<string> ActivityTypeIds { get; set; }

        /// <summary>
        /// No Order is given, so the default applies and DataContractSerializer writes ContactId
        /// before all the Order 1 members rather than sorted among them.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string ContactId { get; set; }
    }
}
