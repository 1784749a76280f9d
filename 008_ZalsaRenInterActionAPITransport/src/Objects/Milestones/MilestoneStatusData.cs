/*
 * Carries one milestone status record to and from the API server; MilestoneTypeId ties the status
 * to a single milestone type.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects.Milestones
{
    [DataContract(Namespace = Namespaces.API)]
    public class MilestoneStatusData : TransportDataObject
    {
        [DataMember(Order = 1)]
        public string Id { get; set; }

        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        /// <summary>
        /// Non-nullable, so an absent value deserializes as false.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsOutOfBox { get; set; }

        [DataMember(Order = 1)]
        public string MilestoneTypeId { get; set; }
    }
}
