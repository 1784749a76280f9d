/*
 * Summarises one contact: its type, the contact record, notes, a nested contact alerts response, a
 * connections summary list, and counts of activities, connections, co-workers, memberships,
 * matters, opportunities and engagements. Every member except ContactType has EmitDefaultValue =
 * false, so zeros and nulls are left out of the serialized message. They read back as the member
 * type's default.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "GetContactSummaryResponse")]
    public class GetContactSummaryResponse : BaseResponse
    {
        #region Properties
        /// <summary>
        /// The one required member: deserialization fails when ContactType is absent, and with
        /// EmitDefaultValue = true a null value is still written out.
        /// </summary>
        [DataMember(EmitDefaultValue = true, IsRequired = true, Order = 1)]
        public string ContactType { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
        public ContactData Contact { get; set; }

        /// <summary>
        /// With EmitDefaultValue false, a count of 0 is not written, and the receiver sees 0 again
        /// because that is the int default.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
        public int UpcomingActivities { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
        public int PastActivities { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
        public int Connections { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
        public string Notes { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
        public int CoWorkers { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
        public int Memberships { get; set; }

        /// <summary>
        /// Holds a whole FindContactAlertsResponse, so that response's own BaseResponse members
        /// nest inside this one.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
        public FindContactAlertsResponse LastContact { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
        public int OpenMatters { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
        public int OpenOpportunities { get; set; }

        /// <summary>
        /// A double, unlike the int counts around it; 0.0 is omitted like the other defaults.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
        public double WonOpportunities { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
        public List<ContactConnectionsData> ConnectionsSummary { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
        public int Engagements { get; set; }

        #endregion
    }
}
