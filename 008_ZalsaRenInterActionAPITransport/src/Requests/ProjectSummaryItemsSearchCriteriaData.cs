/*
 * Narrows a project summary search to one module and one type, both required strings.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Data contract object for transporting search criteria data
    /// </summary>
    [DataContract(Name = "ProjectSummaryItemsSearchCriteriaData", Namespace = Constants.ContractNamespace)]
    public class ProjectSummaryItemsSearchCriteriaData : ProjectSummarySearchData
    {
        /// <summary>
        /// IsRequired makes deserialization fail if this element is absent from the incoming
        /// message.
        /// </summary>
        [DataMember(Order = 1, IsRequired = true)]
        public string ModuleId { get; set; }

        [DataMember(Order = 1, IsRequired = true)]
        public string TypeId { get; set; }
    }
}
