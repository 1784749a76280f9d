using System.Linq;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Common.Enumeration;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    /// <summary>
    /// Contact based flag which inherits from managed object.
    /// </summary>
    public class Flag : DomainObject
    {
        private Folder m_folder;
        private FlagIndicator m_flagIndicator;

        /// <summary>
        ///  Determine if this item needs to be updated on the server.
        ///  Primarily used for the impilicit flagging, where we get no action since the list
        ///  is already flagged.
        /// </summary>
        /// <returns></returns>
        public override bool IsUpdateNeeded()
        {
            // A pending action other than Insert or UpdateImplicitInsert that already counts as
            // needing an update is pinned to UpdateExisting, so the next pass does not treat it as
            // an insert and add a duplicate flag.
            if (base.IsUpdateNeeded() && PendingAction != UpdateActionIndicator.Insert && PendingAction != UpdateActionIndicator.UpdateImplicitInsert)
            {
                //we have already done an update, and it was not an insert.  Force updating existing
                //otherwise the next pass though setting up the calls the code will assume an 
                //insert is needed and we would add a duplicate flag causing issues.
                PendingAction = UpdateActionIndicator.UpdateExisting;
            }

            // Insert and UpdateImplicitInsert also count as needing an update here, unlike the
            // base check, which accepts only UpdateExisting.
            if (PendingAction == UpdateActionIndicator.UpdateExisting
                || PendingAction == UpdateActionIndicator.Insert
                || PendingAction == UpdateActionIndicator.UpdateImplicitInsert)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the folder where this contact is being flagged.
        /// </summary>
        /// <value>The folder.</value>
        public Folder Folder
        {
            get
            {
                return m_folder;
            }
            set
            {
                // The field is set directly with no change notification, and the setter always
                // queues UpdateExisting, even for a flag that has never been loaded.
                m_folder = value;
                PendingAction = UpdateActionIndicator.UpdateExisting;
            }
        }

        /// <summary>
        /// Sets or gets whether this contact is flagged in the current folder.  
        /// Getting this always works.
        /// If IsFlagged is set to true and folder is set the default folder flag is used.
        /// If IsFlagged is set to true and the folder is not set Default will be used.
        /// </summary>
        public bool IsFlagged
        {
            get
            {
                return m_flagIndicator != FlagIndicator.None;
            }
            set 
            {
                // Setting true uses the folder's default flag, or Default when no folder is set;
                // setting false stores None.
                FlagIndicator defaultFlag = m_folder == null ? FlagIndicator.Default : m_folder.DefaultFlagIndicator;
                FlagIndicator = value ? defaultFlag : FlagIndicator.None;
            }
        }

        /// <summary>
        /// Gets or sets the flag indicator applied to this contact within the folder.
        /// Default is the default flag for the folder, or Default (Red) if no folder is set.
        /// </summary>
        public FlagIndicator FlagIndicator
        {
            get
            {
                return this.m_flagIndicator;
            }
            set
            {
                // The FlagIndicator setter always queues UpdateExisting, so setting IsFlagged
                // marks the flag for update even when the value does not change.
                this.m_flagIndicator = value;
                this.PendingAction = UpdateActionIndicator.UpdateExisting;
            }
        }


    }
}
