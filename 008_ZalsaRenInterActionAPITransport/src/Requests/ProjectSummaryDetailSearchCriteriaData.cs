/*
 * Adds a won-opportunities look-back to the shared project summary criteria, serialized under
 * contract name ProjectSummarySearchCriteriaData.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Data contract object for transporting search criteria data
    /// </summary>
    [DataContract(Name = "ProjectSummarySearchCriteriaData", Namespace = Constants.ContractNamespace)]
    public class ProjectSummaryDetailSearchCriteriaData : ProjectSummarySearchData
    {
        /// <summary>
        /// Null leaves the element out of the message because EmitDefaultValue is false.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public int? WonOpportunitiesHistoryDays { get; set; }
    }
}
