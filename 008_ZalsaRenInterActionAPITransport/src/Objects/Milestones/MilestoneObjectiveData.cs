/*
 * Carries one objective of a milestone: its type, description, and target and actual values,
 * linked to the milestone by MilestoneId.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects.Milestones
{
    /// <seealso cref="ZalsaRen.InterAction.API.Common.Transport.DataContracts.Interface.ITransportDataObject" />
    [DataContract(Name = "MilestoneObjectiveData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class MilestoneObjectiveData : TransportDataObject
    {
        [DataMember(Order = 1)]
        public string Id { get; set; }

        /// <summary>
        /// Actual and target values travel as strings with ValueDataType carried alongside, so
        /// comparing them as numbers needs a conversion first.
        /// </summary>
        [DataMember(Order = 1)]
        public string ActualValue { get; set; }

        [DataMember(Order = 1)]
        public string TargetValue { get; set; }

        [DataMember(Order = 1)]
        public string MilestoneId { get; set; }

        [DataMember(Order = 1)]
        public string TypeId { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        [DataMember(Order = 1)]
        public string ValueDataType { get; set; }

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
