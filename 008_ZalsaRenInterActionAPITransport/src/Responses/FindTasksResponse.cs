/*
 * Returns one page of tasks along with lists of related users, projects, contacts, milestones,
 * task types, statuses and priorities, plus a total count and a next-page flag. Milestone data
 * comes from its own Milestones namespace, hence the extra using. GetItemCount counts the Tasks
 * list alone, so the related lists never change the number it reports.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindTasksResponse")]
    public class FindTasksResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<TaskData> Tasks { get; set; }

        /// <summary>
        /// The records related to tasks travel in their own lists instead of inside each task;
        /// every one of them is optional and may be null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<UserData> TaskUsers { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<ProjectData> TaskProjects { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<ContactData> TaskContacts { get; set; }

        /// <summary>
        /// MilestoneData is the type imported from the Milestones namespace.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<MilestoneData> TaskMilestones { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<TaskTypeData> TaskTypes { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<TaskStatusData> TaskStatuses { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<TaskPriorityData> TaskPriorities { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        /// <summary>
        /// If the element is missing on deserialization, this stays false.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool HasNextPage { get; set; }



        #endregion

        /// <summary>
        /// Only Tasks is counted: 20 tasks with 7 related users give 20, and a missing Tasks list
        /// gives null.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.Tasks == null)
            {
                return null;
            }
            else
            {
                return this.Tasks.Count;
            }
        }
    }
}
