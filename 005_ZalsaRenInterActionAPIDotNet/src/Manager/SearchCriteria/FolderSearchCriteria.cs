using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    /// <summary>
    /// Contact and Contacts are turned into firm contact ids before they are sent, instead of being
    /// sent as they were given.
    /// </summary>
    public class FolderSearchCriteria : SearchCriteria<FolderSearchCriteriaData>, IBasicIdCriteria
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public DomainId Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the folder type id.
        /// </summary>
        /// <value>The folder type id.</value>
        public DomainId FolderTypeId { get; set; }

        /// <summary>
        /// Gets or sets the folder class id.
        /// </summary>
        /// <value>The folder class id.</value>
        public DomainId FolderClassId { get; set; }

        /// <summary>
        /// This holds the contact after any swap made by the setter, so the getter can return a
        /// different object from the one that was assigned.
        /// </summary>
        private Contact m_contact;
        /// <summary>
        /// Gets or sets the contact.
        /// </summary>
        /// <value>The contact.</value>
        public Contact Contact
        {
            get { return m_contact; }
            set
            {
                // Implement conversion to Firm Contact ID when necessary
                if(value != null && value.UserFirmScope == UserFirmScopeIndicator.UserLogicalFirm)
                {
                    // UserContactInformation is dereferenced without a null check whenever the
                    // scope matches.
                    if (value.UserContactInformation.AssociatedFirmContact != null)
                    {
                        m_contact = value.UserContactInformation.AssociatedFirmContact;
                    }
                    else
                    {
                        m_contact = value;
                    }
                }
                else
                {
                    m_contact = value;
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the contacts.
        /// </summary>
        /// <value>The contacts.</value>
        public List<Contact> Contacts { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is frequently used.
        /// </summary>
        /// <value><c>true</c> if is frequently used; otherwise, <c>false</c>.</value>
        public Nullable<bool> IsFrequentlyUsed { get; set; }

        /// <summary>
        /// Gets or sets the contact type id.
        /// </summary>
        /// <value>The contact type id.</value>
        public DomainId ContactTypeId { get; set; }

        /// <summary>
        /// Gets or sets the contact type plural name.
        /// </summary>
        /// <value>The contact type plural name.</value>
        public string ContactTypePluralName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is is contact type available on new.
        /// </summary>
        /// <value><c>true</c> if  contact type is available on new; otherwise, <c>false</c>.</value>
        public Nullable<bool> IsContactTypeAvailableOnNew { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can contain people.
        /// </summary>
        /// <value><c>true</c> if this instance can contain people; otherwise, <c>false</c>.</value>
        public Nullable<bool> CanContainPeople { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can contain companies.
        /// </summary>
        /// <value><c>true</c> if this instance can contain companies; otherwise, <c>false</c>.</value>
        public Nullable<bool> CanContainCompanies { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [starting with].
        /// </summary>
        /// <value><c>true</c> if [starting with]; otherwise, <c>false</c>.</value>
        public Nullable<bool> StartsWithSearch { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is an is enterprise folder.
        /// </summary>
        /// <value><c>true</c> if this is an is enterprise folder; otherwise, <c>false</c>.</value>
        public Nullable<bool> IsEnterpriseFolder { get; set; }

        /// <summary>
        /// Gets or sets the Ids.
        /// </summary>
        /// <value>The ids.</value>
        public List<DomainId> Ids { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether RetrieveSpecificMarketingListFolderClassFolders should be included.
        /// </summary>
        /// <value>The Retrieve Specific Marketing List Folder Class Folders.</value>
        public Nullable<bool> RetrieveSpecificMarketingListFolderClassFolders { get; set; }

        /// <summary>
        /// Populates the transport query fields.
        /// </summary>
        /// <param name="transportQueryFields">The fields.</param>
        protected override void PopulateTransportQueryFields(FolderSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.ContactTypeId = GetValueAsString(this.ContactTypeId);
            transportQueryFields.Id = GetValueAsString(this.Id);
            transportQueryFields.Name = this.Name;
            transportQueryFields.FolderTypeId = GetValueAsString(this.FolderTypeId);
            transportQueryFields.FolderClassId = GetValueAsString(this.FolderClassId);
            // This sends the stored contact object, which the setter may already have swapped for
            // the firm contact, rather than an id taken from it.
            transportQueryFields.FirmContactId = GetValueAsString(this.Contact);
            transportQueryFields.IsFrequentlyUsed = IsFrequentlyUsed;
            transportQueryFields.StartsWithSearch = StartsWithSearch;
            transportQueryFields.CanContainCompanies = CanContainCompanies;
            transportQueryFields.CanContainPeople = CanContainPeople;
            transportQueryFields.IsEnterpriseFolder = IsEnterpriseFolder;
            transportQueryFields.ContactTypePluralName = ContactTypePluralName;
            transportQueryFields.IsContactTypeAvailableOnNew = IsContactTypeAvailableOnNew;
            transportQueryFields.RetrieveSpecificMarketingListFolderClassFolders = RetrieveSpecificMarketingListFolderClassFolders;

            // A null list leaves Ids unset, while an empty list is sent as an empty list.
            if (Ids != null)
            {
                transportQueryFields.Ids = Ids.ConvertAll(domainId => domainId.ToString());
            }
            if (Contacts != null)
            {
                // There is one output entry for each contact, in the same order. A user contact
                // with no associated firm contact id becomes a null entry, so the list can hold
                // nulls.
                transportQueryFields.FirmContactIds = Contacts.ConvertAll(contact =>
                    {
                        string firmContactId = null;

                        // Reading contact.Id.ClassType assumes that no contact in the list, and no
                        // contact id, is null.
                        if (contact.Id.ClassType == DomainId.DomainIdClassType.UserContact)
                        {
                            if (contact.UserContactInformation != null && contact.UserContactInformation.AssociatedFirmContactId != null)
                            {
                                firmContactId = contact.UserContactInformation.AssociatedFirmContactId.ToString();
                            }
                        }
                        else
                        {
                            firmContactId = contact.Id.ToString();
                        }

                        return firmContactId;
                    });
            }
        }

        /// <summary>
        /// Provides easy criteria creation for FolderSearchCriteria.
        /// </summary>
        public static class EasyCriteria
        {
            /// <summary>
            /// Creates a criteria that searches for my folders only.
            /// </summary>
            public static FolderSearchCriteria MyFolders { get { return new FolderSearchCriteria { IsFrequentlyUsed = true }; } }

            /// <summary>
            /// Creates a criteria that searches for Marketing Lists
            /// </summary>
            public static FolderSearchCriteria MarketingLists { get { return new FolderSearchCriteria { FolderClassId = InterActionConstants.FolderClassId.MarketingList }; } }

            /// <summary>
            /// Creates a criteria that searches for Marketing Lists with sponsorship
            /// </summary>
            public static FolderSearchCriteria MarketingListsWithSponsorship { get { return new FolderSearchCriteria { FolderClassId = InterActionConstants.FolderClassId.MarketingListWithSponsorship }; } }

            /// <summary>
            /// Creates a criteria that searches for Working Lists
            /// </summary>
            public static FolderSearchCriteria WorkingLists { get { return new FolderSearchCriteria { FolderClassId = InterActionConstants.FolderClassId.WorkingList }; } }

            /// <summary>
            /// Creates a criteria that searches for Administrative Folders
            /// </summary>
            public static FolderSearchCriteria AdministrativeFolders { get { return new FolderSearchCriteria { FolderClassId = InterActionConstants.FolderClassId.AdministrativeFolder }; } }

            /// <summary>
            /// Creates a criteria that searches for Contact Types
            /// </summary>
            public static FolderSearchCriteria ContactTypes { get { return new FolderSearchCriteria { FolderClassId = InterActionConstants.FolderClassId.ContactType }; } }

            /// <summary>
            /// Creates a criteria that searches for Public Folders
            /// </summary>
            public static FolderSearchCriteria PublicFolders { get { return new FolderSearchCriteria { FolderTypeId = InterActionConstants.FolderTypeId.Public }; } }
        }
    }
}
