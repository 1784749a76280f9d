/*
 * Represents a task type lookup entry: name, description, out-of-box and active flags, an
 * expiration period in days, whether that period may be overridden, and a task group. Load fetches
 * all task types using empty criteria and copies the first one whose Id matches. Without a
 * Connection or a match, the fields are left unchanged.
 */
using System.Linq;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Tasks {
    public class TaskType : DomainObject {
        #region Variable declaration
        private string m_name;
        private string m_description;
        private bool m_isOutOfBox;
        private int m_expirationDays;
        private bool m_isExpirationOverridable;
        private TaskGroup m_taskGroup;
        private bool m_isActive;
        #endregion VariableDeclaration

        protected override void Load() {
            if (Connection != null) {
                var types = Connection.Tasks.FindTaskTypes(new TaskTypeSearchCriteria());
                var found = types.FirstOrDefault(type => type.Id.Equals(Id));
                if (found != null) {
                    CopyFrom(found);
                }
            }
        }

        /// <summary>
        /// Returns the raw name field and skips HandleGhost, so it may be null before loading.
        /// </summary>
        public override string ToString() {
            return m_name;
        }

        #region Properties
        public string Name { get { HandleGhost(); return m_name; } set { SetValue("Name", ref m_name, value); } }
        public string Description { get { HandleGhost(); return m_description; } set { SetValue("Description", ref m_description, value); } }
        public bool IsOutOfBox { get { HandleGhost(); return m_isOutOfBox; } set { SetValue("IsOutOfBox", ref m_isOutOfBox, value); } }
        public int ExpirationDays { get { HandleGhost(); return m_expirationDays; } set { SetValue("ExpirationDays", ref m_expirationDays, value); } }
        /// <summary>
        /// The change is reported to SetValue under the name ExpirationOverrideIndicator, not under
        /// the property's own name.
        /// </summary>
        public bool IsExpirationOverridable { get { HandleGhost(); return m_isExpirationOverridable; } set { SetValue("ExpirationOverrideIndicator", ref m_isExpirationOverridable, value); } }
        public bool IsActive { get { HandleGhost(); return m_isActive; } set { SetValue("IsActive", ref m_isActive, value); } }
        /// <summary>
        /// TaskGroup can be assigned only from within the assembly.
        /// </summary>
        public TaskGroup TaskGroup { get { HandleGhost(); return m_taskGroup; } internal set { SetValue("TaskGroup", ref m_taskGroup, value); } }
        #endregion Properties
    }
}
