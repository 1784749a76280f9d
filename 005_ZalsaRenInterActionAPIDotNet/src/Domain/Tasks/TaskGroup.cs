using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Tasks
{
    /// <summary>
    /// Represents a group of tasks.
    /// </summary> 
    public class TaskGroup : DomainObject
    {
        string m_name;

        /// <summary>
        /// Fetches every task group and copies the one with the matching Id. Any later duplicate
        /// copies over an earlier one.
        /// </summary>
        protected override void Load()
        {
            if (Connection != null)
            {
                IList<TaskGroup> list = Connection.Tasks.FindTaskGroups(new TaskGroupSearchCriteria());
                foreach (TaskGroup group in list)
                {
                    // Throws when a returned group has a null Id.
                    if (group.Id.Equals(Id))
                        CopyFrom(group);
                }
            }
        }

        /// <summary>
        /// Gets and sets the name of the Task group.
        /// </summary>
        public string Name
        {
            get { HandleGhost(); return m_name; }
            set { SetValue<string>("Name", ref m_name, value); }
        }
    }
}
