using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Provides access to activity application defaults, settings that are used to configure InterAction,
    /// and trigger certain features or behaviors.
    /// Activity application defaults live in the application defaults and can only changed by a user with database administrator access.
    /// </summary>
    internal class ActivityApplicationDefaults
    {
        /// <summary>
        /// Each property reads the stored default anew on every access, so nothing is cached here.
        /// </summary>
        private ApplicationDefaultManager m_appDefaultsManager;

        internal ActivityApplicationDefaults(ApplicationDefaultManager appDefaultsManager)
        {
            m_appDefaultsManager = appDefaultsManager;
        }

        /// <summary>
        /// Indicates whether the MakeAvailableToClients ect checkbox is checked or not.
        /// </summary>
        public bool MakeAvailableToClientsEnabled
        {
            get
            {
                // bool.Parse throws unless the stored value is "True" or "False" in any case.
                return bool.Parse(m_appDefaultsManager.GetApplicationDefault(new DomainId(3244)).Value);
            }
        }

        /// <summary>
        /// Returns the maximum notes length.  If the maximum notes length is 0 in the DB, the "Unlimited" maximum notes length is returned.
        /// </summary>
        public int MaximumNotesLength
        {
            get
            {
                int notesLength = int.Parse(m_appDefaultsManager.GetApplicationDefault(new DomainId(3251)).Value);
                // A stored value of 0 means unlimited and becomes the 32700 cap.
                if (notesLength == 0)
                {
                    notesLength = 32700;
                }
                return notesLength;
            }
        }

        /// <summary>
        /// Will Associated Company Employees be included with other contacts linked to this activity in import.
        /// </summary>
        public bool IncludeOurEmployees
        {
            get
            {
                return bool.Parse(m_appDefaultsManager.GetApplicationDefault(InterActionConstants.ApplicationDefaultId.AddInternalPersonnelToActivity).Value);
            }
        }

        /// <summary>
        /// Will Associated Companies be included with other contacts linked to this activity in import. 
        /// </summary>
        public bool IncludeAssociatedCompany
        {
            get
            {
                return bool.Parse(m_appDefaultsManager.GetApplicationDefault(InterActionConstants.ApplicationDefaultId.AddPersonsAssociatedCompanyToActivity).Value);
            }
        }

        /// <summary>
        /// Whether or not to include the item body as the notes in the import.
        /// </summary>
        public bool IncludeItemBody
        {
            get
            {
                return bool.Parse(m_appDefaultsManager.GetApplicationDefault(InterActionConstants.ApplicationDefaultId.IncludeTextIndicator).Value);
            }
        }

        /// <summary>
        /// The activity type id in the App Defaults.  This may not be the actual activity type id - need to lookup by DefaultActivityTypeAppText
        /// </summary>
        public DomainId DefaultActivityTypeId
        {
            get
            {
                return m_appDefaultsManager.GetApplicationDefault(InterActionConstants.ApplicationDefaultId.DefaultActivityTypeId).ValueAsDomainId;
            }
        }
    }
}
