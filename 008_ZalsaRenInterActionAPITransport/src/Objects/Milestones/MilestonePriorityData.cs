/*
 * Carries one milestone priority record, tied to a milestone type through MilestoneTypeId.
 */
namespace ZalsaRen.InterAction.API.Transport.Objects.Milestones
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = Namespaces.API)]
    public class MilestonePriorityData : TransportDataObject
    {
        [DataMember(Order = 1)]
        public string Id { get; set; }

        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        /// <summary>
        /// A short, unlike the bool IsOutOfBox on the status, sub-type and type records, so it
        /// serializes as a number.
        /// </summary>
        [DataMember(Order = 1)]
        public short OutOfBoxIndicator { get; set; }

        [DataMember(Order = 1)]
        public string MilestoneTypeId { get; set; }
    }
}
