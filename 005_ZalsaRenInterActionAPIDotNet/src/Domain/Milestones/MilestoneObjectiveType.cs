/*
 * A named milestone objective type with an active flag, whose fields are filled on demand. Its
 * getters call HandleGhost first, and Load fills this instance from the connection's full list of
 * objective types.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Milestones
{
    public class MilestoneObjectiveType : DomainObject
    {
        private string m_name;
        private bool m_isActive;

        protected override void Load()
        {
            if (Connection != null)
            {
                // Load fetches every objective type and picks the one whose Id matches this one.
                // With no connection, or with no match, the fields keep their current values.
                IList<MilestoneObjectiveType> milestoneObjectiveTypes = Connection.Milestones.FindMilestoneObjectiveTypes();

                MilestoneObjectiveType obj = milestoneObjectiveTypes.FirstOrDefault(type => type.Id.Equals(Id));

                if (obj != null)
                {
                    CopyFrom(obj);
                }
            }
        }

        public string Name
        {
            get
            {
                HandleGhost();
                return m_name;
            }
            set
            {
                SetValue("Name", ref m_name, value);
            }
        }

        public bool IsActive
        {
            get
            {
                HandleGhost();
                return m_isActive;
            }
            set
            {
                SetValue("IsActive", ref m_isActive, value);
            }
        }
    }
}
