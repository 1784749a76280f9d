using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// ContactAlertData keeps the activity/appointment data returned in AlertEventsResponse
    /// </summary>
    [DataContract(Name = "ContactAlertData", Namespace = TransportData.Constants.NamespaceData60)]
    public class ContactAlertData : TransportDataObject
    {
        /// <summary>
        /// This class uses the NamespaceData60 namespace rather than NamespaceData. Changing it
        /// breaks matching with messages already sent in that namespace.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ActivityTypeGroupId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string DateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateId { get; set; }

        /// <summary>
        /// This can be null when the element is absent, and it can also arrive as an empty list.
        /// Check for both before iterating.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ActivityData> ChildActivities { get; set; }

        /// <summary>
        /// A single nested appointment, separate from the ChildActivities list. Either one may be
        /// null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public AppointmentData ChildAppointment { get; set; }
        /// <summary>
        /// Represents alert's contact ids.
        /// In non-archived case, one alert is created for just one contact, but in archived case
        /// one alert can have more than one contact ids.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<string> ContactIds { get; set; }
    }
}
