/*
 * Extends ReturnOptionsData with eight optional switches that name related data to return with
 * tasks: regarded projects and milestones, associated contacts, managing and assigned users,
 * types, statuses and priorities. Each switch is a nullable bool, so null, true and false all stay
 * distinct after deserialization. ToString lists the eight switches in declaration order through
 * StringBuilderTools.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using ZalsaRen.InterAction.API.Common.Logging;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Return options for task find operations.
    /// </summary>
    [DataContract(Name = "TaskReturnOptionsData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class TaskReturnOptionsData : ReturnOptionsData
    {
        /// <summary>
        /// Every member has Order 1, so DataContractSerializer sorts them by name on the wire
        /// regardless of declaration order. For example, IncludeAssignedToUsers comes before
        /// IncludeAssociatedContacts. The base ReturnOptionsData members are written before all of
        /// these.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeRegardedProjects { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeRegardedMilestones { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeAssociatedContacts { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeManagedByUsers { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeTaskTypes { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeTaskStatuses { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeTaskPriorities { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeAssignedToUsers { get; set; }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // Only this class's eight switches are passed to Append, so nothing held by
            // ReturnOptionsData appears in this text.
            var sb = new StringBuilder();
            StringBuilderTools.Append(sb, this.IncludeRegardedProjects, "IncludeRegardedProjects", BracketIndicator.Square);
            StringBuilderTools.Append(sb, this.IncludeRegardedMilestones, "IncludeRegardedMilestones", BracketIndicator.Square);
            StringBuilderTools.Append(sb, this.IncludeAssociatedContacts, "IncludeAssociatedContacts", BracketIndicator.Square);
            StringBuilderTools.Append(sb, this.IncludeManagedByUsers, "IncludeManagedByUsers", BracketIndicator.Square);
            StringBuilderTools.Append(sb, this.IncludeTaskTypes, "IncludeTaskTypes", BracketIndicator.Square);
            StringBuilderTools.Append(sb, this.IncludeTaskStatuses, "IncludeTaskStatuses", BracketIndicator.Square);
            StringBuilderTools.Append(sb, this.IncludeTaskPriorities, "IncludeTaskPriorities", BracketIndicator.Square);
            StringBuilderTools.Append(sb, this.IncludeAssignedToUsers, "IncludeAssignedToUsers", BracketIndicator.Square);
            return sb.ToString();
        }
    }
}
