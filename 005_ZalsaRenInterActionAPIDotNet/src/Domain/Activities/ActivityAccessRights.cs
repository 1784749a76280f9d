/*
 * Holds an activity's access settings: the edit restriction, the visibility with its group, and
 * whether deletion and editing are allowed. Each of the five setters stores its value in the
 * matching private field and then sets PendingAction to UpdateActionIndicator.Clean. The getters
 * return the field directly, with no loading step.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Activities
{
    public class ActivityAccessRights : DomainObject
    {
        private ActivityRestrictEditIndicator m_restrictEditIndicator;
        private ActivityVisibilityIndicator m_visibility;
        private Group m_visibilityGroup;
        private bool m_canDelete;
        private bool m_canEdit;

        public ActivityRestrictEditIndicator RestrictEditIndicator
        {
            get
            {
                return m_restrictEditIndicator;
            }
            set
            {
                m_restrictEditIndicator = value;
                // PendingAction is left at Clean after every assignment, even when the assigned
                // value equals the current one.
                PendingAction = UpdateActionIndicator.Clean;
            }
        }
        public ActivityVisibilityIndicator Visibility
        {
            get
            {
                return m_visibility;
            }
            set
            {
                m_visibility = value;
                PendingAction = UpdateActionIndicator.Clean;
            }
        }
        public Group VisibilityGroup
        {
            get
            {
                return m_visibilityGroup;
            }
            set
            {
                m_visibilityGroup = value;
                // A null group is accepted and stored as is; nothing here ties it to the
                // Visibility value.
                PendingAction = UpdateActionIndicator.Clean;
            }
        }
        public bool CanDelete
        {
            get
            {
                return m_canDelete;
            }
            set
            {
                m_canDelete = value;
                PendingAction = UpdateActionIndicator.Clean;
            }
        }
        public bool CanEdit
        {
            get
            {
                return m_canEdit;
            }
            set
            {
                m_canEdit = value;
                PendingAction = UpdateActionIndicator.Clean;
            }
        }
    }
}
