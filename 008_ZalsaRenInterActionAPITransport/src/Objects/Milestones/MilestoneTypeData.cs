/*
 * Carries one milestone type record to and from the API server; its members all have Order 1, so
 * they serialize alphabetically.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects.Milestones
{
    [DataContract(Namespace = Namespaces.API)]
    public class MilestoneTypeData : TransportDataObject
    {
        [DataMember(Order = 1)]
        public string Id { get; set; }

        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        /// <summary>
        /// Non-nullable, so an absent value reads as false.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsOutOfBox { get; set; }
    }
}
