/*
 * On top of what BaseRequest supplies, this narrows a task find by a task, milestone or project
 * id. ToString renders the three ids as labelled text.
 */
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// The request to Find Tasks.
    /// </summary>
    [DataContract(Name = "TaskSearchCriteriaData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class TaskSearchCriteriaData : BaseRequest
    {
        /// <summary>
        /// All three ids are optional strings, and any one that is omitted stays null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string MilestoneId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ProjectId { get; set; }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // The labels are literal strings that match the property names, so a rename must
            // update them by hand, unlike UserSearchCriteriaData, which uses nameof. No
            // BaseRequest members are passed in.
            var sb = new StringBuilder();
            StringBuilderTools.Append(sb, this.Id, "Id", BracketIndicator.Square);
            StringBuilderTools.Append(sb, this.MilestoneId, "MilestoneId", BracketIndicator.Square);
            StringBuilderTools.Append(sb, this.ProjectId, "ProjectId", BracketIndicator.Square);
            return sb.ToString();
        }
    }
}
