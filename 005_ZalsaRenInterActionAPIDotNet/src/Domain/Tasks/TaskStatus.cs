/*
 * Represents a task status lookup entry with a name, a description and an out-of-box flag. Load
 * fetches every status using empty search criteria and copies the first one whose Id equals this
 * one. Without a Connection or a match, nothing changes.
 */
using System.Linq;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Tasks {
    public class TaskStatus : DomainObject {
        #region Variable declaration
        private string m_name;
        private string m_description;
        private bool m_isOutOfBox;
        #endregion VariableDeclaration

        protected override void Load() {
            if (Connection != null) {
                var statuses = Connection.Tasks.FindTaskStatuses(new TaskStatusSearchCriteria());
                var found = statuses.FirstOrDefault(status => status.Id.Equals(Id));
                if (found != null) {
                    CopyFrom(found);
                }
            }
        }

        /// <summary>
        /// Returns the raw field without HandleGhost, so the result may be null if the status has
        /// not been loaded.
        /// </summary>
        public override string ToString() {
            return m_name;
        }

        #region Properties
        public string Name { get { HandleGhost(); return m_name; } set { SetValue("Name", ref m_name, value); } }
        public string Description { get { HandleGhost(); return m_description; } set { SetValue("Description", ref m_description, value); } }
        public bool IsOutOfBox { get { HandleGhost(); return m_isOutOfBox; } set { SetValue("IsOutOfBox", ref m_isOutOfBox, value); } }
        #endregion Properties
    }
}
