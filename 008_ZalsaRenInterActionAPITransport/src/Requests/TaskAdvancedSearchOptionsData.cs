/*
 * Holds the single option flag nested inside TaskAdvancedSearchCriteriaData and renders it as
 * labelled text through StringBuilderTools.
 */
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = "TaskAdvancedSearchOptionsData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class TaskAdvancedSearchOptionsData : TransportDataObject
    {
        /// <summary>
        /// This is a plain bool, not nullable like most flags here. An omitted element deserializes
        /// to false, so "unset" and "false" cannot be told apart.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool FromProjectMilestones { get; set; }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            StringBuilderTools.Append(sb, this.FromProjectMilestones, "FromProjectMilestones", BracketIndicator.Square);

            return sb.ToString();
        }
    }
}
