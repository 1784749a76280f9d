/*
 * Carries one optional id as the filter for finding contacts for attendees, serialized as a data
 * contract.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// The request to Find contacts for the attendees
    /// </summary>
    [DataContract(Name = "UnlinkedAttendeeSearchCriteriaData", Namespace = "http://www.crm-platform.example/v6.1/API/Transport")]
    public class UnlinkedAttendeeSearchCriteriaData : TransportDataObject
    {
        /// <summary>
        /// A message without this element deserializes with Id null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

    }
}
