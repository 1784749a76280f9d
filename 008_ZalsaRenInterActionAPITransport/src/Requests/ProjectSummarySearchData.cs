/*
 * Shared project summary criteria: a required Id plus optional per-category status filters and
 * history-day windows, each nullable and left out of the message when null.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Data contract object for transporting search criteria data
    /// </summary>
    [DataContract(Name = "ProjectSummarySearchData", Namespace = Constants.ContractNamespace)]
    public abstract class ProjectSummarySearchData : TransportDataObject
    {
        [DataMember(IsRequired = true, Order = 1)]
        public string Id { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 1, IsRequired = false)]
        public TypeStatusFilters? OpportunitiesFilter { get; set; }

        /// <summary>
        /// Unlike its neighbours it has no Order, so DataContractSerializer writes it before the
        /// ordered members.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public TypeStatusFilters? MattersFilter { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 1, IsRequired = false)]
        public TypeStatusFilters? EngagementsFilter { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public int? OpportunitiesHistoryDays { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public int? MattersHistoryDays { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public int? EngagementsHistoryDays { get; set; }

        public enum TypeStatusFilters
        {
            Open,

            Close,

            Won,

            Lost,

            /// <summary>
            /// Aliases reuse the first four values: OnlyOpen equals Open (0), All equals Close (1),
            /// AllWon equals Won (2), AllLost equals Lost (3), so value comparisons cannot tell an
            /// alias from its base.
            /// </summary>
            OnlyOpen = Open, All = Close, AllWon = Won, AllLost = Lost
        }
    }
}
