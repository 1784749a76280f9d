/*
 * Pairs a compound search expression string with a nested TaskAdvancedSearchOptionsData for an
 * advanced task search. ToString builds a text form of both through StringBuilderTools.
 */
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = "TaskAdvancedSearchCriteriaData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class TaskAdvancedSearchCriteriaData : TransportDataObject
    {
        /// <summary>
        /// The expression is passed through as a string, and nothing in this class parses or
        /// validates it.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string CompoundSearchExpression { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public TaskAdvancedSearchOptionsData TaskSearchOptions { get; set; }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            // Both values use BracketIndicator.None, whereas the nested options class formats its
            // own flag with Square.
            StringBuilderTools.Append(sb, this.CompoundSearchExpression, "CompoundSearchExpression", BracketIndicator.None);
            StringBuilderTools.Append(sb, this.TaskSearchOptions, "TaskSearchOptions", BracketIndicator.None);
            return sb.ToString();
        }
    }
}
