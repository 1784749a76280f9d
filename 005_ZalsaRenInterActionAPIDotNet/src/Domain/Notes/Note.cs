using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using System;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Notes
{
    /// <summary>
    /// A note on a contact. Getters call HandleGhost first, so a partly loaded note fills itself in
    /// before any field is read.
    /// </summary>
    public class Note : DomainObject, IModificationInfo
    {
        // User notes - These notes are never shared. Activities and firm notes are considered firm notes.
        // When getting a note, if 'IsUser' is false, ContactId will not be set. Set this to true to create a user note.
        private Boolean m_isUser;
        private DomainId m_contactId;
        private ExternalSystemInformation m_externalSystemInformation;
        private String m_body;
        private Folder m_folder;

        /// <summary>
        /// User notes are notes about a contact that other users cannot see or edit. 
        /// The ContactId is going to be empty and should be ignored in the case of
        /// a User note. By default this is False, meaning it is a Folder note (which
        /// is what the user always sees).
        /// </summary>
        public Boolean IsUser 
        {
            get 
            {
                HandleGhost();
                return m_isUser; 
            }
            set 
            { 
                // Assigned directly instead of through SetValue, so changing IsUser alone does not
                // register as a change.
                m_isUser = value; 
            }
        }

        /// <summary>
        /// Id relating this note to a contact (useful for handling folder-specific notes)
        /// </summary>
        public DomainId ContactId
        {
            get
            {
                HandleGhost();
                return m_contactId;
            }
            internal set
            {
                m_contactId = value;
            }
        }

        public ExternalSystemInformation ExternalSystemInformation
        {
            get
            {
                HandleGhost();
                return m_externalSystemInformation;
            }
            internal set
            {
                m_externalSystemInformation = value;
            }
        }

        /// <summary>
        /// Promotes a detected field change to Update, unless a Create or Delete is already
        /// pending, because those must win at submit time. Only Update, Create and Delete make this
        /// return true.
        /// </summary>
        public override Boolean IsUpdateNeeded()
        {
            //If the base understands that an update is needed, we wont get in the way.
            //Otherwise, we want to do a check to see if we're the appropriate pending
            //update action indicator when the submit occurs. If its not, the ghost-updated
            //value will cause us to get a received-empty-result-status
            if (base.IsUpdateNeeded()
                && this.PendingAction != UpdateActionIndicator.Create
                && this.PendingAction != UpdateActionIndicator.Delete)
            {
                //NOTE: UpdateActionIndicator.Ghost never gets here, so don't waste
                //the time trying to compare 
                this.PendingAction = UpdateActionIndicator.Update;
            }

            if (this.PendingAction == UpdateActionIndicator.Update
                || this.PendingAction == UpdateActionIndicator.Create
                || this.PendingAction == UpdateActionIndicator.Delete)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns information about who created the note and also when it was
        /// created. The property Created.DateTime will contain a value that is
        /// created by the server in the timezone of the webserver.
        /// Time is reported in UTC.
        /// </summary>
        public ModificationInfo Created 
        {
            get
            {
                return this.GetCreatedInfo();
            }
            internal set
            {
                this.SetCreatedInfo(value);
            }
        }

        /// <summary>
        /// Returns information about who last modified the note and also when it was
        /// last modified. The property LastModified.DateTime will contain a value that is
        /// created by the server in the timezone of the webserver. Time is reported in UTC.
        /// </summary>
        public ModificationInfo LastModified 
        {
            get
            {
                return this.GetLastModifiedInfo();
            }
            internal set
            {
                this.SetLastModifiedInfo(value);
            }
        }

        /// <summary>
        /// You can directly get and set Notes from LazyLists, however, this field will be 
        /// inaccessible by newly created Users unless this is set at the time of creation (e.g., 
        /// when you use contact.Notes.Add).
        /// </summary>
        public String Body
        {
            get 
            {
                HandleGhost();
                return m_body; 
            }
            set
            {
                // SetValue records the change, so IsUpdateNeeded can detect it through the base
                // class.
                SetValue<String>("Body", ref m_body, value);
            }
        }

        /// <summary>
        /// When set on a user note, the folder it belongs to will also be set.
        /// </summary>
        public Folder Folder 
        {
            get 
            {
                HandleGhost();
                return m_folder; 
            }
            set
            {
                SetValue<Folder>("Folder", ref m_folder, value);
            }
        }
    }
}
