/*
 * Summarizes one forecast stage: its name and id, on-hold and unknown-outcome flags, total fees, a
 * unit of measure, a display order, and counts of all projects and restricted projects.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "ProjectForecastStageData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ProjectForecastStageData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsOnHoldStage { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool IsUnknownOutcome { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string StageName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string StageId { get; set; }

        /// <summary>
        /// TotalFees is a bare number; its unit travels separately as the UnitOfMeasure string.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public double TotalFees { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Both counts are plain ints, so an omitted element reads as 0.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int NumberOfRestrictedProjects { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public int NumberOfProjects { get; set; }
    }
}
