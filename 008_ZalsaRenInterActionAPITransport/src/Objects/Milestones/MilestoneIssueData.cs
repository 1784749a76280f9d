using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects.Milestones
{
    /// <summary>
    /// Used to represent  milestone issue data which is part of milestone
    /// </summary>
    /// <seealso cref="ZalsaRen.InterAction.API.Common.Transport.DataContracts.Interface.ITransportDataObject" />
    [DataContract(Name = "MilestoneIssueData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class MilestoneIssueData : TransportDataObject
    {
        /// <summary>
        /// Data contract for an issue raised against a milestone. MilestoneId links it to its
        /// parent milestone.
        /// </summary>
        [DataMember(Order = 1)]
        public string IssueId { get; set; }

        [DataMember(Order = 1)]
        public string IssueDescription { get; set; }

        /// <summary>
        /// Severity and priority travel as strings; this type does not restrict their values.
        /// </summary>
        [DataMember(Order = 1)]
        public string SeverityIndicator { get; set; }

        [DataMember(Order = 1)]
        public string PriorityIndicator { get; set; }

        [DataMember(Order = 1)]
        public string MilestoneId { get; set; }

        /// <summary>
        /// Gets or sets the update action.
        /// </summary>
        /// <value>
        /// The update action.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }
    }
}
