/*
 * Carries one milestone sub-type, with singular and plural names, tied to a milestone type through
 * MilestoneTypeId.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects.Milestones
{
    [DataContract(Namespace = Namespaces.API)]
    public class MilestoneSubTypeData: TransportDataObject
    {
        [DataMember(Order = 1)]
        public string Id { get; set; }

        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 1)]
        public string PluralName { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        /// <summary>
        /// Non-nullable bool, so a payload without it reads as false rather than unknown.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsOutOfBox { get; set; }

        [DataMember(Order = 1)]
        public string MilestoneTypeId { get; set; }
    }
}
