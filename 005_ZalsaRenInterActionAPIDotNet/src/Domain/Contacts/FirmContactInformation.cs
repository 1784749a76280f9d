using System.Collections.Generic;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    /// <summary>
    /// Additional information about a company/firm only contact.
    /// </summary>
    public class FirmContactInformation
        : UpdateableObject
    {
        /// <summary>
        /// Information about the MyKnows relationship between the users on the account.
        /// </summary>
        public MyKnowsRelationship MyKnowsRelationship
        {
            // Created on first read and then cached, so every read returns the same instance bound
            // to Contact.
            get {
                if (m_myKnowsRelationship == null)
                {
                    // Uses the contact passed to the constructor; if that was null, the
                    // relationship is built with null.
                    m_myKnowsRelationship = new MyKnowsRelationship(Contact);
                }
                return m_myKnowsRelationship;
            }
        }
        internal MyKnowsRelationship m_myKnowsRelationship = null;


        /// <summary>
        /// <see cref="DomainObjectList{T}"/> for description of additional behavior.
        /// <para>
        /// List of sponsors for persons associated with this company.
        /// </para>
        /// <para>
        /// This property is a LazyList where the value will not be populated until first accessed.
        /// To determine if there are any Sponsors before accessing the property use Contact.HasSponsors.
        /// </para>
        /// </summary>
        public IList<Sponsor> Sponsors
        {
            get
            {

                return (m_sponsors);
            }
        }

        /// <summary>
        /// Nothing is fetched until the list is first enumerated, through the populator set up in
        /// the constructor.
        /// </summary>
        private LazyList<Sponsor> m_sponsors = null;


        /// <summary>
        /// List of flags.
        /// </summary>
        public IList<Flag> Flags
        {
            get
            {
                return (m_flags);
            }
        }

        private List<Flag> m_flags = null;


        /// <summary>
        /// Held as the owner for the lazy list, the relationship and the source-folder rule.
        /// </summary>
        internal Contact Contact;


        /// <summary>
        /// External system attributes.
        /// </summary>
        public ExternalSystemInformation ExternalSystemInformation;


        public FirmContactInformation(Contact contact)
        {
            Contact = contact;

            // The populator captures the contact now, so later changes to the Contact field do not
            // reach it.
            m_sponsors = new LazyList<Sponsor>(new FirmContactHelper.FirmContactPopulator(contact));
            m_flags = new List<Flag>();
        }


        /// <summary>
        /// The internal path bypasses both the Id check and change tracking, so loaders can set the
        /// folder on saved contacts.
        /// </summary>
        internal Folder SourceFolderInternal
        {
            get
            {
                return m_sourceFolder;
            }
            set => m_sourceFolder = value;
        }

        private Folder m_sourceFolder = null;


        /// <summary>
        /// Folder that the Contact was created within.
        /// </summary>
        public Folder SourceFolder
        {
            get
            {
                return m_sourceFolder;

            }
            set
            {
                // The folder can only be chosen before the contact has a server Id; a contact that
                // is already saved throws.
                if (Contact.Id == null)
                {
                    SetValue(nameof(SourceFolder), ref m_sourceFolder, value);
                }
                else
                {
                    throw (new DotNetAPIException(ErrorCode.DotNetCannotSetSourceFolderIfIdIsSet, ErrorCode.GetMeaning(ErrorCode.DotNetCannotSetSourceFolderIfIdIsSet)));
                }
            }
        }

        private MLVContactTypeIndicator m_mlvContactType = MLVContactTypeIndicator.None;

        /// <summary>
        /// Indicator used to indicate if this contact is a member of the MLV by means of being a relationship or company contact.
        /// </summary>
        public MLVContactTypeIndicator MLVContactType
        {
            get
            {
                return m_mlvContactType;
            }
            // Only this library can set the value; it defaults to None.
            internal set
            {
                SetValue(nameof(MLVContactType), ref m_mlvContactType, value);
            }
        }
    }
}
