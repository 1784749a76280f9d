using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch.SearchOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Warnings;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// This class is meant only for managing contacts both user and firm.
    ///
    /// It must be called through the ConnectionManager to retrieve an instance of the ContactManager.
    /// </summary>
    public class ContactManager : BaseManager
    {
        #region Constructors
        /// <summary>
        /// Constructor used to construct a Contact Manager,
        /// which will use the default connection.
        /// </summary>
        internal ContactManager()
            : this(null)
        {
        }

        /// <summary>
        /// Constructor used to construct a Contact Manager.
        /// </summary>
        /// <param name="connection">the connection to use</param>
        internal ContactManager(Connection connection)
            : base(connection)
        {
        }
        #endregion

        #region ChangeToIndividual
        /// <summary>
        /// Converts an unknown contact to a person.
        /// </summary>
        /// <param name="unknownContact">
        /// An unknown contact.
        /// </param>
        /// <returns>
        /// Person contact.
        /// </returns>
        public Person ChangeToPerson(UnknownContact unknownContact)
        {
            Person person = null;
            PerformanceMeasure.ExecuteAndAggregate(
            Layer.Manager,
            "ContactManager.ChangeToPerson(UnknownContact)",
            () => 
            {
                Contact result = this.ChangeUnknownContactToType(unknownContact, ContactEntityTypeIndicator.Person);
                person = (Person) result;
            });

            return person;
        }
        #endregion

        #region ChangeToCompany
        /// <summary>
        /// Converts an unknown contact to a company.
        /// </summary>
        /// <param name="unknownContact">
        /// The unknown contact.
        /// </param>
        /// <returns>
        /// The Company.
        /// </returns>
        public Company ChangeToCompany(UnknownContact unknownContact)
        {
            Company company = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.ChangeToCompany(UnknownContact)",
                () => company = (Company) ChangeUnknownContactToType(unknownContact, ContactEntityTypeIndicator.Company));
            
            return company;
        }

        /// <summary>
        /// Converts an unknown contacts entity type to specified entity type.
        /// </summary>
        /// <param name="unknownContact">Contact to convert</param>
        /// <param name="changeToType">entity type to convert contact to</param>
        /// <returns>Converted contact</returns>
        private Contact ChangeUnknownContactToType(UnknownContact unknownContact, ContactEntityTypeIndicator changeToType)
        {
            ContactBuilder builder = CurrentConnection.BuilderFactory.GetContactBuilderFor(unknownContact);
            ContactData tgtObj = builder.BuildTransportObject(unknownContact);
            tgtObj.ContactEntityType = changeToType.ToString();
            tgtObj.ContactState = ContactStateIndicator.Complete.ToString();
            tgtObj.UserContactExtendedData.ContactVisibilityIndicator = ContactVisibilityIndicator.Public.ToString();
            if (changeToType == ContactEntityTypeIndicator.Company)
            {
                // A company keeps its name in FirstName while unknown, so the name moves to
                // CompanyName and the person-only fields are blanked.
                tgtObj.CompanyName = tgtObj.FirstName;
                tgtObj.FirstName = "";
                tgtObj.MiddleName = "";
                tgtObj.JobTitle = "";
                tgtObj.AssistantName = "";
                tgtObj.Department = "";
                tgtObj.Suffix = "";
                tgtObj.GoesBy = "";
                tgtObj.Title = "";
            }

            // A new builder is fetched because the entity type has changed, and the builder is
            // chosen from the transport object's type.
            builder = CurrentConnection.BuilderFactory.GetContactBuilderFor(tgtObj);
            Contact result = PrepareDomainObject(builder.BuildDomainObject(tgtObj));
            // The unknown contact's context is carried over so that the reload after UpdateContact
            // searches the same folder and return options.
            result.Context = unknownContact.Context;
            // Marked as an update so that a later UpdateContact sends the converted contact.
            // Nothing is sent to the server here.
            result.PendingAction = UpdateActionIndicator.Update;

            return result;
        }
        #endregion

        #region UpdateContact(s)
        /// <summary>
        /// Updates a contact in Contact Management System.
        /// </summary>
        /// <param name="contact">
        /// A Contact domain object.
        /// </param>
        /// <returns>
        /// Updated contact.
        /// </returns>
        public Contact UpdateContact(Contact contact)
        {
            Contact retContact = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.UpdateContact(Contact)",
                () => 
                {
                    DataChangeManagementWarning dcm;
                    retContact = this.UpdateContact(contact, out dcm);
                });
            
            return retContact;
        }

        /// <summary>
        /// Updates a contact.
        /// 
        /// This is the same as the other UpdateContact except it exposes DataChangeManagementWarning.
        /// </summary>
        /// <param name="contact">
        /// The contact.
        /// </param>
        /// <param name="dcmWarning">
        /// Contact data change management warning.
        /// </param>
        /// <returns>
        /// Updated contact.
        /// </returns>
        public Contact UpdateContact(Contact contact, out DataChangeManagementWarning dcmWarning)
        {
            Contact retContact = null;
            DataChangeManagementWarning retDcm = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.UpdateContact(Contact, out DataChangeManagementWarning)",
                () => 
                {
                    ManagerArgumentValidator.ValidateArguments(contact);
                    // Setup must come before validation. Setup fills in the Contact,
                    // RelatedContact and RelationshipType that ValidateMyKnowsRelationship then
                    // checks.
                    SetupMyKnowsRelationshipAdd(contact, contact.UserFirmScope.Value, UpdateActionIndicator.Update);
                    ValidateMyKnowsRelationship(contact, UpdateActionIndicator.Update);

                    SetupFlags(contact, UpdateActionIndicator.Update);

                    Contact result = contact;

                    try
                    {
                        // When nothing has changed, no request is made. The caller's own object is
                        // returned, no reload happens and dcmWarning stays null.
                        bool updateNeeded = contact.IsUpdateNeeded();

                        // Don't waste the time if there is no need.
                        if (updateNeeded)
                        {
                            ContactBuilder builder = CurrentConnection.BuilderFactory.GetContactBuilderFor(contact);
                            ContactData contactData = builder.BuildTransportObject(contact);
                            var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                            UpdateContactResponse response = restProxy.UpdateContact(CurrentConnection, contactData);
                            // The data change management result is captured before the error
                            // check, but on an error the exception prevents it from reaching the
                            // caller.
                            if (response.DataChangeManagementResult != null)
                            {
                                retDcm = new DataChangeManagementWarning(contact, response.DataChangeManagementResult.Result);
                            }

                            if (response.ErrorCode != ErrorCode.Success)
                            {
                                LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                                throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                            }

                            // The my-knows reset runs before the reload, on the caller's object.
                            // The reloaded contact is a separate object returned in its place.
                            this.DoPostUpdateProcessing(contact);
                            this.CheckForSystemWarnings(response);

                            // Reload contact since UpdateContact doesn't return a full response.
                            ContactSearchCriteriaData criteria = contact.Context.RebuildCriteria();
                            // The rebuilt criteria keep the original folder context but are
                            // narrowed to this one Id.
                            criteria.Id = contact.Id.ToString();
                            criteria.ContactSearchType = ContactSearchType.Id.ToString();

                            // FindContact will search all folders so we need to pass in return options
                            // so the returned contact will get the proper settings
                            var reloadedContacts = this.GetContactDomainObjects(criteria, contact.Context.ReturnOptions, new PageContext(ZalsaRen.InterAction.API.DotNet.Enumeration.PagingMode.NoPaging));
                            // The first match is taken. An Id search is expected to return exactly
                            // this contact.
                            result = reloadedContacts[0];
                        }
                    }
                    catch (FaultException faultException)
                    {
                        this.HandleException(faultException);
                    }
                    catch (SocketException socketException)
                    {
                        this.HandleException(socketException);
                    }
                    catch (CommunicationException communicationException)
                    {
                        this.HandleException(communicationException);
                    }

                    retContact = result;
                });

            dcmWarning = retDcm;

            return retContact;
        }

        /// <summary>
        /// Do post-UpdateContact processing steps.
        /// </summary>
        /// <param name="contact">
        /// The contact that was updated.
        /// </param>
        private void DoPostUpdateProcessing(Contact contact)
        {
            // Reset the my knows relationship locally after a pending add or delete has been sent.
            if (contact != null && contact.FirmContactInformation != null && contact.FirmContactInformation.MyKnowsRelationship != null)
            {
                if (contact.FirmContactInformation.MyKnowsRelationship.PendingAction == UpdateActionIndicator.Delete)
                {
                    contact.FirmContactInformation.m_myKnowsRelationship = null;
                }
                else if (contact.FirmContactInformation.MyKnowsRelationship.PendingAction == UpdateActionIndicator.Add)
                {
                    contact.FirmContactInformation.m_myKnowsRelationship = null;
                }
            }
        }

        /// <summary>
        /// Updates a list of contacts in Contact Management System.
        /// </summary>
        /// <param name="contacts">
        /// List of Contact domain objects.
        /// </param>
        /// <returns>
        /// Updated contacts.
        /// </returns>
        public IList<Contact> UpdateContacts(IList<Contact> contacts)
        {
            // The list is presized to the input count. Results come back in input order, one per
            // contact.
            List<Contact> updatedContacts = new List<Contact>(contacts.Count);
            PerformanceMeasure.ExecuteAndAggregate(
                Interface.Foundation.Common.PerformanceMeasure.Layer.Manager,
                "ContactManager.UpdateContacts(IList<Contact>)",
                () => 
                {
                    foreach (var contact in contacts)
                    {
                        updatedContacts.Add(this.UpdateContact(contact));
                    }
                });

            return updatedContacts;
        }

        /// <summary>
        /// Updates a list of contacts.
        /// 
        /// This is the same as the other UpdateContact except it exposes DataChangeManagementWarning.
        /// </summary>
        /// <param name="contacts">
        /// List of contacts.
        /// </param>
        /// <param name="dcmWarnings">
        /// Contact data change management warning.
        /// </param>
        /// <returns>
        /// The updated contacts.
        /// </returns>
        public IList<Contact> UpdateContacts(IList<Contact> contacts, out IList<DataChangeManagementWarning> dcmWarnings)
        {
            // Warnings are collected only for contacts that produced one, so their indexes do not
            // line up with the contact list.
            IList<DataChangeManagementWarning> dcmWarningList = new SortableBindingList<DataChangeManagementWarning>();
            List<Contact> updatedContacts = new List<Contact>(contacts.Count);
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.UpdateContacts(IList<Contact>, out IList<DataChangeManagementWarning>)",
                () => 
                {
                    DataChangeManagementWarning dcm;
                    foreach (Contact contact in contacts)
                    {
                        updatedContacts.Add(this.UpdateContact(contact, out dcm));
                        if (dcm != null)
                        {
                            dcmWarningList.Add(dcm);
                        }
                    }
                });

            // The caller gets null, not an empty list, when no contact produced a warning.
            dcmWarnings = dcmWarningList.Count > 0 ? dcmWarningList : null;

            return updatedContacts;
        }
        #endregion

        #region AddContact(s)
        /// <summary>
        /// Add contact to Crm
        /// </summary>
        /// <param name="contact">Contact to add.</param>
        /// <param name="userFirmScope">scope in which to add the contact.</param>
        /// <returns>domainId of created contact.</returns>
        public DomainId AddContact(Contact contact, UserFirmScopeIndicator userFirmScope)
        {
            DomainId domainId = null;
            PerformanceMeasure.ExecuteAndAggregate(
            Interface.Foundation.Common.PerformanceMeasure.Layer.Manager,
            "ContactManager.AddContact(Contact, UserFirmScopeIndicator)",
            () => domainId = this.AddContact(contact, userFirmScope, ContactHookUp.OneToLoggedInUser));
            
            return domainId;
        }

        /// <summary>
        /// Add contact to Crm
        /// </summary>
        /// <param name="contact">Contact to add</param>
        /// <param name="userFirmScope">scope in which to add the contact.</param>
        /// <param name="hookUp">Type of hookup to perform with logged in user.</param>
        /// <returns>domainId of created contact.</returns>
        public DomainId AddContact(Contact contact, UserFirmScopeIndicator userFirmScope, ContactHookUp hookUp)
        {
            DomainId contactId = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.AddContact(Contact, UserFirmScopeIndicator, ContactHookUp)",
                () => 
                {
                    this.PreprocessContactForAdd(contact, userFirmScope);

                    try
                    {
                        ContactBuilder builder = CurrentConnection.BuilderFactory.GetContactBuilderFor(contact);
                        ContactData contactData = builder.BuildTransportObject(contact, userFirmScope);
                        var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                        AddContactResponse response =
                            restProxy.AddContact(
                                CurrentConnection,
                                contactData,
                                new ContactAddOptionsData { HookUp = hookUp.ToString() });

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            this.LogClientAPIException(
                                this.GetType().ToString(),
                                new StackFrame().GetMethod().Name,
                                response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        contactId = this.PostProcessAddedContact(contact, userFirmScope, response);
                    }
                    catch (FaultException faultException)
                    {
                        this.HandleException(faultException);
                    }
                    catch (SocketException socketException)
                    {
                        this.HandleException(socketException);
                    }
                    catch (CommunicationException communicationException)
                    {
                        this.HandleException(communicationException);
                    }
                });
            
            return contactId;
        }

        private DomainId PostProcessAddedContact(Contact contact, UserFirmScopeIndicator userFirmScope, AddContactResponse response)
        {
            this.CheckForSystemWarnings(response);
            DomainId contactId;
            // An explicit User or Firm scope picks that Id from the response. Any other scope,
            // such as Share, uses the contact's own scope to choose between the user and firm Ids.
            switch (userFirmScope)
            {
                case UserFirmScopeIndicator.User:
                    contactId = DomainId.Parse(response.UserContactId);
                    break;

                case UserFirmScopeIndicator.Firm:
                    contactId = DomainId.Parse(response.FirmContactId);
                    break;

                default:
                    contactId =
                        DomainId.Parse(
                            contact.UserFirmScope == UserFirmScopeIndicator.User
                                ? response.UserContactId
                                : response.FirmContactId);
                    break;
            }

            // The new Id is written back and the contact is marked loaded, so the caller's object
            // now represents the stored contact.
            contact.Id = contactId;
            contact.MarkLoaded();
            return contactId;
        }

        private void PreprocessContactForAdd(Contact contact, UserFirmScopeIndicator userFirmScope)
        {
            ManagerArgumentValidator.ValidateArguments(contact);
            SetupMyKnowsRelationshipAdd(contact, userFirmScope, UpdateActionIndicator.Add);
            ValidateMyKnowsRelationship(contact, UpdateActionIndicator.Add);

            // A ghost contact cannot be added and is rejected before anything is sent.
            if (contact.IsGhost)
            {
                throw new DotNetAPIException(
                    ErrorCode.DotNetInvalidOperationAddId,
                    ErrorCode.GetMeaning(ErrorCode.DotNetInvalidOperationAddId));
            }

            // Share is allowed only when the source folder is unset or is the public companies or
            // public people folder. Any other folder is rejected.
            if (userFirmScope == UserFirmScopeIndicator.Share)
            {
                if (contact.FirmContactInformation.SourceFolder != null
                    && contact.FirmContactInformation.SourceFolder.Id != null
                    && contact.FirmContactInformation.SourceFolder.Id != this.CurrentConnection.Folders.GetPublicCompaniesFolder().Id
                    && contact.FirmContactInformation.SourceFolder.Id != this.CurrentConnection.Folders.GetPublicPeopleFolder().Id)
                {
                    throw new DotNetAPIInvalidParameterException(
                    ErrorCode.DotNetInvalidParameterUserFirmScopeAddContact,
                    ErrorCode.GetMeaning(ErrorCode.DotNetInvalidParameterUserFirmScopeAddContact), "userFirmScope");
                }
            }
        }

        /// <summary>
        /// Add a list of contacts to CRM.
        /// </summary>
        /// <param name="contacts">list of contacts to add.</param>
        /// <param name="userFirmScope">scope in which to add the contacts.</param>
        /// <returns>An IList of domainIds for the created contacts.</returns>
        public IList<DomainId> AddContacts(IList<Contact> contacts, UserFirmScopeIndicator userFirmScope)
        {
            IList<DomainId> domainIds = null;
            PerformanceMeasure.ExecuteAndAggregate(
            Interface.Foundation.Common.PerformanceMeasure.Layer.Manager,
            "ContactManager.AddContacts(IList<Contact>, UserFirmScopeIndicator)",
            () => domainIds = this.AddContacts(contacts, userFirmScope, ContactHookUp.OneToLoggedInUser));
            
            return domainIds;
        }

        /// <summary>
        /// Add a list of contacts to CRM
        /// </summary>
        /// <param name="contacts">A list of contacts to add.</param>
        /// <param name="userFirmScope">scope in which to add the contacts.</param>
        /// <param name="hookUp">Type of hookup to perform with logged in user.</param>
        /// <returns>An IList of domainIds for the created contacts.</returns>
        public IList<DomainId> AddContacts(IList<Contact> contacts, UserFirmScopeIndicator userFirmScope, ContactHookUp hookUp)
        {
            IList<DomainId> domainIds = new List<DomainId>();
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.AddContacts(IList<Contact>, UserFirmScopeIndicator, ContactHookUp)",
                () => 
                {
                    // Every contact is validated before anything is sent. One invalid contact
                    // therefore aborts the whole batch before any network call.
                    foreach (var contact in contacts)
                    {
                        this.PreprocessContactForAdd(contact, userFirmScope);
                    }

                    try
                    {
                        var contactsData = new List<ContactData>();

                        foreach (Contact contact in contacts)
                        {
                            ContactBuilder builder = CurrentConnection.BuilderFactory.GetContactBuilderFor(contact);
                            contactsData.Add(builder.BuildTransportObject(contact, userFirmScope));
                        }

                        var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                        var response =
                            restProxy.AddContacts(
                                CurrentConnection,
                                contactsData,
                                new ContactAddOptionsData { HookUp = hookUp.ToString() });

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            this.LogClientAPIException(
                                GetType().ToString(),
                                new StackFrame().GetMethod().Name,
                                response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        // Responses are paired with contacts by position. This relies on the
                        // server answering in request order. The loop follows the response count,
                        // so a shorter response leaves the trailing contacts without an Id or
                        // MarkLoaded.
                        for (int indx = 0; indx < response.AddContactResponses.Count; indx++)
                        {
                            var contactResponse = response.AddContactResponses[indx];
                            Contact addedContact = contacts[indx];
                            domainIds.Add(this.PostProcessAddedContact(addedContact, userFirmScope, contactResponse));
                        }
                    }
                    catch (FaultException faultException)
                    {
                        this.HandleException(faultException);
                    }
                    catch (SocketException socketException)
                    {
                        this.HandleException(socketException);
                    }
                    catch (CommunicationException communicationException)
                    {
                        this.HandleException(communicationException);
                    }
                });

            return domainIds;
        }
        #endregion

        #region FindContacts
        /// <summary>
        /// Searches for contacts and returns the contacts matching the passed criteria.
        /// <para>Uses the ExpandNotesSection and ExpandAddressesSection to determine whether to return a (possibly empty) 
        /// list for the Notes and Addresses collections respectively. However if those settings are false then the HasNotes and 
        /// HasAddresses flags will be set on return.</para>
        /// <para>Additional phones will be returned and the HasPhones flag will be set if additional phones exist.</para>
        /// </summary>
        /// <param name="criteria">The search criteria.</param>
        /// <param name="pageContext">Client page context.</param>
        /// <returns>A list of contacts that meet the passed contact search criteria.</returns>
        public IList<Contact> FindContacts(ContactSearchCriteria criteria, PageContext pageContext)
        {
            IList<Contact> contacts = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "FindContacts(ContactSearchCriteria, PageContext)",
                () => 
                {
                    contacts = this.FindContacts(
                        criteria,
                        ContactReturnOptions.EasyOptions.NoPhonesAndAddresses,
                        pageContext);
                });
            
            return contacts;
        }

        /// <summary>
        /// Searches for contacts and returns the contacts matching the passed search criteria.
        /// <para>Uses the ExpandNotesSection and ExpandAddressesSection to determine whether to return a (possibly empty) 
        /// list for the Notes and Addresses collections respectively. However if those settings are false then the HasNotes and 
        /// HasAddresses flags will be set on return.</para>
        /// <para>Uses the ExpandAdditionalPhonesSection  to determine whether to return a (possibly empty) 
        /// list for the Phones collection. However if this setting is false then the HasPhones flags will be set on return.</para>
        /// </summary>
        /// <param name="criteria">The search criteria.</param>
        /// <param name="returnOptions">Various options on how to fill the contact obtained by the search.</param>
        /// <param name="pageContext">Client Page context to enable paging though search results or the search can be unpaged.</param>
        /// <returns>A list of contacts that meet the passed contact search criteria.</returns>
        public IList<Contact> FindContacts(ContactSearchCriteria criteria, ContactReturnOptions returnOptions, PageContext pageContext)
        {
            IList<Contact> contacts = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.FindContacts(ContactSearchCriteria, ContactReturnOptions, PageContext)",
                () => 
                {
                    // Sorting defaults to ContactName when the caller gives no sort. This mutates
                    // the caller's returnOptions, so the default persists on later calls with the
                    // same object.
                    ManagerArgumentValidator.ValidateArguments(criteria, returnOptions, pageContext);
                    if (returnOptions.SortContext == null)
                    {
                        returnOptions.SortContext = new SortContext<ContactSortFields>();
                        var firstLevel = new SortLevel<ContactSortFields> { SortField = ContactSortFields.ContactName };
                        returnOptions.SortContext.SortLevels.Add(firstLevel);
                    }

                    contacts = this.GetContactDomainObjects(
                        criteria.BuildTransportQueryFields(),
                        returnOptions.BuildTransportReturnFields(),
                        pageContext);
                });
            
            return contacts;
        }

        /// <summary>
        /// Find Contacts
        /// </summary>
        /// <param name="criteria">An expression filters search results returned from the server. The expression can contain sub-expressions.</param>
        /// <param name="contactSearchOptions">ContactSearchOptions</param>
        /// <param name="returnOptions">ContactReturnOptions</param>
        /// <param name="pageContext">PageContext</param>
        /// <returns>A list of contacts matching the SearchExpression</returns>
        public IList<Contact> FindContacts(ISearchExpression criteria, ContactSearchOptions contactSearchOptions, ContactReturnOptions returnOptions, PageContext pageContext)
        {
            IList<Contact> contacts = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.FindContacts(ISearchExpression, ContactSearchOptions, ContactReturnOptions, PageContext)",
                () => 
                {
                    ManagerArgumentValidator.ValidateArguments(returnOptions, pageContext);
                    if (returnOptions.SortContext == null)
                    {
                        returnOptions.SortContext = new SortContext<ContactSortFields>();
                        var firstLevel = new SortLevel<ContactSortFields> { SortField = ContactSortFields.ContactName };
                        returnOptions.SortContext.SortLevels.Add(firstLevel);
                    }

                    // A bare SearchExpression is wrapped so that the server always receives a
                    // compound expression string.
                    if (criteria is SearchExpression)
                    {
                        criteria = new CompoundSearchExpression(criteria);
                    }

                    // Null search options become default options. A null criteria sends no
                    // expression at all.
                    if (contactSearchOptions == null)
                    {
                        contactSearchOptions = new ContactSearchOptions();
                    }

                    var searchCriteriaData = new ContactAdvancedSearchCriteriaData();
                    if (criteria != null)
                    {
                        searchCriteriaData.CompoundSearchExpressionData = criteria.ToString();
                    }

                    searchCriteriaData.ContactSearchOptionsData = contactSearchOptions.BuildTransportReturnFields();
                    // Call private function to talk to the server
                    contacts = this.GetContactDomainObjectsAdvanced(searchCriteriaData, returnOptions.BuildTransportReturnFields(), pageContext);
                });
            
            return contacts;
        }

        /// <summary>
        /// Find Contacts By Search Terms
        /// </summary>
        /// <param name="searchTerms">A space-separated search terms</param>
        /// <param name="scope">Firm, User, or UserFirm</param>
        /// <param name="contactEntityType">Person, Organization, or null</param>
        /// <param name="returnOptions">ContactReturnOptions</param>
        /// <param name="pageContext">PageContext</param>
        /// <returns>Object containing matched contacts, original search string, and a value indicating whether the search was truncated</returns>
        public FindBySearchTermsResult FindContactsBySearchTerms(string searchTerms, UserFirmScopeIndicator scope, ContactEntityTypeIndicator? contactEntityType, ContactReturnOptions returnOptions, PageContext pageContext)
        {
            FindBySearchTermsResult result = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.FindContactsBySearchTerms(string, UserFirmScopeIndicator, ContactEntityTypeIndicator?, ContactReturnOptions, PageContext)",
                () => 
                {
            ManagerArgumentValidator.ValidateArguments(searchTerms, returnOptions, pageContext);
            if (returnOptions.SortContext == null)
            {
                returnOptions.SortContext = new SortContext<ContactSortFields>();
                var firstLevel = new SortLevel<ContactSortFields> { SortField = ContactSortFields.ContactName };
                returnOptions.SortContext.SortLevels.Add(firstLevel);
            }

            // ContactEntityType is sent as null when not given, so both persons and companies are
            // searched.
            var criteria = new ContactSearchByTermsCriteriaData
            {
                SearchTerms = searchTerms,
                UserFirmScope = scope.ToString(),
                ContactEntityType = contactEntityType.HasValue ? contactEntityType.Value.ToString() : null,
            };

                    result = this.GetContactsBySearchTerms(criteria, returnOptions.BuildTransportReturnFields(), pageContext);
                });
            
            return result;
        }

        /// <summary>
        /// Find Contacts By Search Terms
        /// </summary>
        /// <param name="searchTerms">A space-separated search terms</param>
        /// <param name="scope">Firm, User, or UserFirm</param>
        /// <param name="contactEntityType">Person, Organization, or null</param>
        /// <param name="localeIds">An IList of language/locale DomainIds</param>
        /// <param name="mlvCompatibleClient">Indicates whether our client will handle the returned language/locale</param>
        /// <param name="returnOptions">ContactReturnOptions</param>
        /// <param name="pageContext">PageContext</param>
        /// <returns>Object containing matched contacts, original search string, and a value indicating whether the search was truncated</returns>
        public FindBySearchTermsResult FindContactsBySearchTerms(string searchTerms, UserFirmScopeIndicator scope, ContactEntityTypeIndicator? contactEntityType, List<DomainId> localeIds, bool? mlvCompatibleClient, ContactReturnOptions returnOptions, PageContext pageContext)
        {
            FindBySearchTermsResult result = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.FindContactsBySearchTerms(string, UserFirmScopeIndicator, ContactEntityTypeIndicator?, IList<DomainId>, bool?, ContactReturnOptions, PageContext)",
                () => 
                {
            ManagerArgumentValidator.ValidateArguments(searchTerms, returnOptions, pageContext);
            if (returnOptions.SortContext == null)
            {
                returnOptions.SortContext = new SortContext<ContactSortFields>();
                var firstLevel = new SortLevel<ContactSortFields> { SortField = ContactSortFields.ContactName };
                returnOptions.SortContext.SortLevels.Add(firstLevel);
            }
                    var criteria = new ContactSearchByTermsCriteriaData
                    {
                        SearchTerms = searchTerms,
                        UserFirmScope = scope.ToString(),
                        ContactEntityType = contactEntityType.HasValue ? contactEntityType.Value.ToString() : null,
                    };

                    // A null localeIds sends no locale filter. An empty list sends an empty one.
                    if (localeIds != null)
                    {
                        criteria.LocaleIds = new List<string>();
                        foreach (var localeId in localeIds)
                        {
                            criteria.LocaleIds.Add(localeId.ToString());
                        }
                    }

                    // Null is passed through as is, leaving the choice to the server.
                    criteria.MLVCompatibleClient = mlvCompatibleClient;

                    result = this.GetContactsBySearchTerms(criteria, returnOptions.BuildTransportReturnFields(), pageContext);
                });
            
            return result;
        }

        private FindBySearchTermsResult BuildSearchByTermsResult(FindContactsByTermsResponse response, ContactReturnOptionsData serverReturnOptions)
        {
            // Matches are wrapped as a FindContactsResponse so that the shared MLV alignment and
            // builder code can be reused.
            FindContactsResponse findContactsResponse = new FindContactsResponse
            {
                AdditionalFieldDefinitions = response.AdditionalFieldDefinitions,
                Contacts = (from match in response.MatchedContacts
                            select match.Contact).ToList(),
            };

            //When we get the response back from the server ensure that Alternate Language/locale Versions of non-mlv data matches their respective primary contacts' data.
            this.SetNonMLVDataFromPrimaryToAlternateContacts(findContactsResponse.Contacts, false);

            var matches = new List<MatchedContact>();
            var contacts = this.PrepareDomainObjects(this.BuildContactDomainObjects<ContactData>(findContactsResponse, null, serverReturnOptions));
            // Built contacts and response.MatchedContacts are walked by the same index, so the
            // builder must keep both the count and the order.
            for (int indx = 0; indx < contacts.Count; indx++)
            {
                var match = new MatchedContact
                {
                    Contact = contacts[indx],
                    MatchedFields = (from matchField in response.MatchedContacts[indx].MatchedFields
                                     select ExtensibleEnum<ContactMatchField>.Parse(matchField)).ToList(),
                    Relevance = response.MatchedContacts[indx].Relevance
                };
                matches.Add(match);
            }

            return new FindBySearchTermsResult { MatchedContacts = matches, SearchText = response.SearchText };
        }
        #endregion

        #region FindTitles/Suffixes
        #region FindPersonTitles

        /// <summary>
        /// Searches for titles and returns the titles matching the passed criteria.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>A list of titles that meet the passed title search criteria.</returns>
        public IList<Title> FindPersonTitles(PersonTitleSearchCriteria searchCriteria)
        {
            IList<Title> titleList = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.FindPersonTitles(PersonTitleSearchCriteria)",
                () => 
                        {
                            ManagerArgumentValidator.ValidateArguments(searchCriteria);
                            PersonTitleSearchCriteriaData transportSearchCriteria = searchCriteria.BuildTransportQueryFields();

                            try
                            {
                                var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                                FindPersonTitlesResponse response = restProxy.FindPersonTitles(CurrentConnection, transportSearchCriteria);
                                if (response.ErrorCode != ErrorCode.Success)
                                {
                                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                                }

                                this.CheckForSystemWarnings(response);

                                titleList = this.BuildPersonTitleDomainObjects(response.Titles);
                                titleList = this.PrepareDomainObjects(titleList);
                            }

                            catch (FaultException faultException)
                            {
                                this.HandleException(faultException);
                                throw;
                            }
                            catch (SocketException socketException)
                            {
                                this.HandleException(socketException);
                                throw;
                            }
                            catch (CommunicationException communicationException)
                            {
                                this.HandleException(communicationException);
                                throw;
                            }
                        });
            
            return titleList;
        }
        #endregion

        #region FindPersonSuffixes

        /// <summary>
        /// Searches for suffixes and returns the suffixes matching the passed criteria.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>A list of suffixes matching the passed suffix search criteria.</returns>       
        public IList<Suffix> FindPersonSuffixes(PersonSuffixSearchCriteria searchCriteria)
        {
            IList<Suffix> suffixList = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.FindPersonSuffixes(PersonSuffixSearchCriteria)",
                () => 
                        {
                            ManagerArgumentValidator.ValidateArguments(searchCriteria);
                            PersonSuffixSearchCriteriaData transportSearchCriteria = searchCriteria.BuildTransportQueryFields();

                            try
                            {
                                var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                                FindPersonSuffixesResponse response = restProxy.FindPersonSuffixes(CurrentConnection, transportSearchCriteria);
                                if (response.ErrorCode != ErrorCode.Success)
                                {
                                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                                }

                                this.CheckForSystemWarnings(response);

                                suffixList = this.BuildPersonSuffixDomainObjects(response.Suffixes);
                                suffixList = this.PrepareDomainObjects(suffixList);
                            }

                            catch (FaultException faultException)
                            {
                                this.HandleException(faultException);
                                throw;
                            }
                            catch (SocketException socketException)
                            {
                                this.HandleException(socketException);
                                throw;
                            }
                            catch (CommunicationException communicationException)
                            {
                                this.HandleException(communicationException);
                                throw;
                            }
                        });
            
            return suffixList;
        }

        #endregion

        private IList<Title> BuildPersonTitleDomainObjects<T>(IEnumerable<T> titleDataList) where T : TitleData
        {
            // Each title gets its own builder lookup, and the result keeps the input order.
            return titleDataList.Select(this.BuildPersonTitleDomainObject).ToList();
        }

        private Title BuildPersonTitleDomainObject<T>(T titleData) where T : TitleData
        {
            ITitleBuilder builder = this.CreateTitleBuilder(titleData);
            return builder.BuildDomainObject(titleData);
        }

        private IList<Suffix> BuildPersonSuffixDomainObjects<T>(IEnumerable<T> suffixDataList) where T : SuffixData
        {
            return suffixDataList.Select(this.BuildPersonSuffixDomainObject).ToList();
        }

        private Suffix BuildPersonSuffixDomainObject<T>(T suffixData) where T : SuffixData
        {
            ISuffixBuilder builder = this.CreateSuffixBuilder(suffixData);
            return builder.BuildDomainObject(suffixData);
        }

        internal ITitleBuilder CreateTitleBuilder(TitleData titleData)
        {
            return CurrentConnection.BuilderFactory.GetPersonTitleBuilder();
        }

        internal ISuffixBuilder CreateSuffixBuilder(SuffixData suffixData)
        {
            return CurrentConnection.BuilderFactory.GetPersonSuffixBuilder();
        }
        #endregion

        #region FindContactsCount
        /// <summary>
        /// Gets a count of the number of contacts that match the passed contact search criteria.
        /// </summary>
        /// <param name="criteria">The search criteria.</param>
        /// <returns>A count of the contacts that meet the passed contact search criteria.</returns>
        public int FindContactsCount(ContactSearchCriteria criteria)
        {
            int returnVal = 0;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.FindContactsCount(ContactSearchCriteria)",
                () => 
                {
                    ManagerArgumentValidator.ValidateArguments(criteria);
                    try
                    {
                        // Only the total is requested. Without IncludeTotalCount the TotalCount
                        // would be absent, and results are skipped to keep the response small.
                        var contactReturnOptionsData = new ContactReturnOptionsData
                        {
                            IncludeTotalCount = true,       // this is critical for this service
                            IncludeQueryResults = false     // we are not interested in the actual results
                        };

                        var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                        var response = restProxy.FindContacts(
                            CurrentConnection,
                            criteria.BuildTransportQueryFields(),
                            contactReturnOptionsData,
                            new PageContext(ZalsaRen.InterAction.API.DotNet.Enumeration.PagingMode.StandardPaging).BuildTransportPageContext());

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                        // A missing total is reported as zero.
                        returnVal = response.TotalCount ?? 0;
                    }
                    catch (FaultException faultException)
                    {
                        this.HandleException(faultException);
                        throw;
                    }
                    catch (SocketException socketException)
                    {
                        this.HandleException(socketException);
                        throw;
                    }
                    catch (CommunicationException communicationException)
                    {
                        this.HandleException(communicationException);
                        throw;
                    }
                });
            
            return returnVal;
        }
        #endregion

        #region Get (Firm/User) Contact
        /// <summary>
        /// Gets the firm contact, if any, associated with the current firm.
        /// 
        /// If the contact is not found returns null.
        /// </summary>
        /// <param name="contactId">The firm contact id.</param>
        /// <returns>DotNet Contact that sits on top of a firm contact.</returns>
        public Contact GetFirmContact(DomainId contactId)
        {
            Contact contact = null;
            PerformanceMeasure.ExecuteAndAggregate(
            Layer.Manager,
            "ContactManager.GetFirmContact(DomainId)",
            () => 
            {
                // Default return options are created fresh, so the UserFirmPreference written by
                // the called overload does not leak to any caller.
                ContactReturnOptions returnOptions = new ContactReturnOptions();

                contact = this.GetFirmContact(contactId, returnOptions);
            });
            
            return contact;
        }

        /// <summary>
        /// Gets the firm contact, if any, associated with the current firm.
        /// 
        /// If the contact is not found returns null.
        /// 
        /// Note: contains returnOptions parameter allowing to set additional criteria 
        /// exclusion/inclusion, which data to return with contact, etc.
        /// </summary>
        /// <param name="contactId">The firm contact id.</param>
        /// <param name="returnOptions">Additional criteria exclusion/inclusion, what data to return with contact, etc.</param>
        /// <returns>DotNet Contact that sits on top of a firm contact.</returns>
        public Contact GetFirmContact(DomainId contactId, ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions.ContactReturnOptions returnOptions)
        {
            Contact contact = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.GetFirmContact(DomainId, ContactReturnOptions)",
                () => 
                {
                    ManagerArgumentValidator.ValidateArguments(contactId);
                    ContactSearchCriteria criteria = new ContactSearchCriteria
                    {
                        Id = contactId,
                        UserFirmScope = UserFirmScopeIndicator.Firm
                    };
                    // This overwrites the caller's UserFirmPreference, and the change remains on
                    // the caller's object after the call.
                    returnOptions.UserFirmPreference = UserFirmPreferenceIndicator.FirmOnly;

                    contact = this.GetFirstContactDomainObject(criteria, returnOptions);
                });
            
            // A result that turns out to be user-scoped is discarded, so this method never returns
            // a user contact. Not found also gives null.
            if (contact != null && contact.UserFirmScope != UserFirmScopeIndicator.User)
            {
                // All is proper
                return contact;
            }
            
            return null;
        }

        /// <summary>
        /// Gets the user contact, if any, associated with the current firm.
        /// 
        /// If the contact is not found, returns null.
        /// </summary>
        /// <param name="contactId">The user contact id.</param>
        /// <returns>DotNet Contact that sits on top of a user contact.</returns>
        public Contact GetUserContact(DomainId contactId)
        {
            Contact contact = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.GetUserContact(DomainId)",
                () => 
                {
                    ContactReturnOptions returnOptions = new ContactReturnOptions();

                    contact = this.GetUserContact(contactId, returnOptions);
                });
            
            return contact;
        }

        /// <summary>
        /// Gets the user contact, if any, associated with the current firm.
        /// 
        /// If the contact is not found, returns null.
        /// 
        /// Note: contains returnOptions parameter allowing to set additional criteria 
        /// exclusion/inclusion, which data to return with contact, etc.
        /// </summary>
        /// <param name="contactId">The user contact id.</param>
        /// <param name="returnOptions">Additional criteria exclusion/inclusion, what data to return with contact, etc.</param>
        /// <returns>DotNet Contact that sits on top of a user contact.</returns>
        public Contact GetUserContact(DomainId contactId, ContactReturnOptions returnOptions)
        {
            Contact contact = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.GetUserContact(DomainId, ContactReturnOptions)",
                () => 
                {
                    ManagerArgumentValidator.ValidateArguments(contactId);
                    var criteria = new ContactSearchCriteria
                                       {
                                           Id = contactId,
                                           UserFirmScope = UserFirmScopeIndicator.User
                                       };

                    // UserLeaf is written onto the caller's options, and the change remains after
                    // the call.
                    returnOptions.UserFirmPreference = UserFirmPreferenceIndicator.UserLeaf;

                    contact = this.GetFirstContactDomainObject(criteria, returnOptions);
                });
            
            // A firm-scoped result is discarded, so only user or share contacts are returned.
            if (contact != null && contact.UserFirmScope != UserFirmScopeIndicator.Firm)
            {
                // All is proper
                return contact;
            }
            
            return null;
        }

        /// <summary>
        /// Gets the contact, if any, associated with the current firm or user.
        /// 
        /// If the contact is not found returns null.
        /// </summary>
        /// <param name="contactId">The firm or user contact id.</param>
        /// <returns>DotNet Contact.</returns>
        public Contact GetContact(DomainId contactId)
        {
            Contact contact = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.GetContact(DomainId)",
                () => 
                {
                    ManagerArgumentValidator.ValidateArguments(contactId);

                    try
                    {
                        var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                        FindContactsResponse response = restProxy.GetContact(CurrentConnection, contactId.ToString());
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);

                        //When we get the response back from the server ensure that Alternate Language/locale Versions of non-mlv data matches their respective primary contacts' data.
                        SetNonMLVDataFromPrimaryToAlternateContacts(response.Contacts, false);

                        var contacts = this.PrepareDomainObjects(
                            this.BuildContactDomainObjects<ContactData>(response, null, null));
                        // The first contact is taken, or null when the response holds no
                        // contact.
                        contact = contacts.Count > 0 ? contacts[0] : null;
                    }

                    catch (FaultException faultException)
                    {
                        this.HandleException(faultException);
                        throw;
                    }
                    catch (SocketException socketException)
                    {
                        this.HandleException(socketException);
                        throw;
                    }
                    catch (CommunicationException communicationException)
                    {
                        this.HandleException(communicationException);
                        throw;
                    }
                });
            
            return contact;
        }
        #endregion

        #region Delete Contact(s)
        #region Delete (Firm) Contact(s)
        /// <summary>
        /// Deletes the firm contact.
        /// </summary>
        /// <param name="firmContact">The firm contact to delete.</param>
        /// <remarks>The Contact must be a Firm Contact.</remarks>
        public void DeleteFirmContact(Contact firmContact)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.DeleteFirmContact(Contact)",
                () => this.DeleteFirmContact(firmContact.Id));
        }

        /// <summary>
        /// Deletes the specified list of firm contacts.
        /// </summary>
        /// <param name="firmContacts">The firm contacts to delete.</param>
        /// <remarks>The Contact must be a Firm Contact.</remarks>
        public void DeleteFirmContacts(IList<Contact> firmContacts)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.DeleteFirmContacts(IList<Contact>)",
                () => 
                {
                    foreach (var contact in firmContacts)
                    {
                        this.DeleteFirmContact(contact.Id);
                    }
                });
        }

        /// <summary>
        /// Deletes the specified firm contact.
        /// </summary>
        /// <param name="firmContactId">The firm Contact id.</param>
        /// <remarks>The Contact must be a Firm Contact.</remarks>
        public void DeleteFirmContact(DomainId firmContactId)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.DeleteFirmContact(DomainId)",
                () => 
                {
                    ManagerArgumentValidator.ValidateArguments(firmContactId);

                    try
                    {
                        // A user contact Id is refused here, before any request is made. Firm or
                        // share Ids go through.
                        if (firmContactId.ClassType == DomainId.DomainIdClassType.UserContact)
                        {
                            throw new ApplicationException("User contacts cannot be removed via DeleteFirmContact");
                        }

                        var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                        var response = restProxy.DeleteContact(CurrentConnection, firmContactId.ToString());
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException faultException)
                    {
                        this.HandleException(faultException);
                    }
                    catch (SocketException socketException)
                    {
                        this.HandleException(socketException);
                    }
                    catch (CommunicationException communicationException)
                    {
                        this.HandleException(communicationException);
                    }
                });
        }

        #endregion

        #region Delete (User) Contact(s)
        /// <summary>
        /// Deletes the user contact.
        /// 
        /// Note that a user contact may sit on top of a firm contact or
        /// might exist without association with any firm contact.
        /// This method affects only user contact object. Firm contact, if
        /// any, will be unaffected by this operation.
        /// </summary>
        /// <param name="userContact">The user contact to delete.</param>
        /// <remarks>The Contact must be a user contact.</remarks>
        public void DeleteUserContact(Contact userContact)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.DeleteUserContact(Contact)",
                () => this.DeleteUserContact(userContact.Id));
        }

        /// <summary>
        /// Deletes specified list of user contacts.
        /// 
        /// Note that a user contact may sit on top of a firm contact or
        /// might exist without association with any firm contact.
        /// This method affects only user contact object. Firm contact, if
        /// any, will be unaffected by this operation.
        /// </summary>
        /// <param name="userContacts">The list of user contacts to delete.</param>
        /// <remarks>The Contact must be a user contact.</remarks>
        public void DeleteUserContacts(IList<Contact> userContacts)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.DeleteUserContacts(IList<Contact>)",
                () => 
                {
                    foreach (var contact in userContacts)
                    {
                        this.DeleteUserContact(contact.Id);
                    }
                });
        }

        /// <summary>
        /// Removes the specified user contact.
        /// 
        /// Note that a user contact may sit on top of a firm contact or
        /// might exist without association with any firm contact.
        /// This method affects only user contact object. Firm contact, if
        /// any, will be unaffected by this operation. 
        /// </summary>
        /// <param name="userContact">The user Contact to remove from my collection.</param>
        /// <remarks>The Contact must be a user contact.</remarks>
        public void RemoveFromMyCollection(Contact userContact)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.RemoveFromMyCollection(Contact)",
                () => 
                {
                    ManagerArgumentValidator.ValidateArguments(userContact.Id);
                    try
                    {
                        var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                        var response = restProxy.RemoveContactFromMyCollection(CurrentConnection, userContact.Id.ToString());
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException faultException)
                    {
                        this.HandleException(faultException);
                    }
                    catch (SocketException socketException)
                    {
                        this.HandleException(socketException);
                    }
                    catch (CommunicationException communicationException)
                    {
                        this.HandleException(communicationException);
                    }
                });
        }

        /// <summary>
        /// Deletes the specified user contact.
        /// 
        /// Note that a user contact may sit on top of a firm contact or
        /// might exist without association with any firm contact.
        /// This method affects only user contact object. Firm contact, if
        /// any, will be unaffected by this operation.
        /// </summary>
        /// <param name="userContactId">The user Contact id to delete.</param>
        /// <remarks>The Contact must be a user contact.</remarks>
        public void DeleteUserContact(DomainId userContactId)
        {
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.DeleteUserContact(DomainId)",
                () => 
                {
                    ManagerArgumentValidator.ValidateArguments(userContactId);
                    try
                    {
                        // The mirror of the firm check: firm Ids are refused and the request is
                        // never made.
                        if (userContactId.ClassType == DomainId.DomainIdClassType.FirmContact)
                        {
                            throw new ApplicationException(
                                "Firm contacts cannot be removed via DeleteUserContact");
                        }

                        var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                        var response = restProxy.DeleteContact(CurrentConnection, userContactId.ToString());
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException faultException)
                    {
                        this.HandleException(faultException);
                    }
                    catch (SocketException socketException)
                    {
                        this.HandleException(socketException);
                    }
                    catch (CommunicationException communicationException)
                    {
                        this.HandleException(communicationException);
                    }
                });
        }
        #endregion
        #endregion

        #region MyCollection
        /// <summary>
        /// Adds the specified contact to "My Collection"
        /// </summary>
        /// <param name="contact">
        /// A Contact domain object.
        /// </param>
        /// <returns>
        /// On success DomainId of the user contact.
        /// </returns>
        public DomainId AddToMyCollection(Contact contact)
        {
            DomainId domainId = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.AddToMyCollection(Contact)",
                () => 
                {
                    ManagerArgumentValidator.ValidateArguments(contact.Id);

                    // Only a non-user contact can be added to My Collection. The returned Id is
                    // the new user contact's.
                    if (contact.UserFirmScope == UserFirmScopeIndicator.User)
                    {
                        throw new DotNetAPIException(
                            ErrorCode.DotNetInvalidContactNotFirm,
                            ErrorCode.GetMeaning(ErrorCode.DotNetInvalidContactNotFirm));
                    }

                    try
                    {
                        var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                        var response = restProxy.AddContactToMyCollection(CurrentConnection, contact.Id.ToString());
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);

                        domainId = DomainId.Parse(response.UserContactId);
                    }
                    catch (FaultException faultException)
                    {
                        this.HandleException(faultException);
                        throw;
                    }
                    catch (SocketException socketException)
                    {
                        this.HandleException(socketException);
                        throw;
                    }
                    catch (CommunicationException communicationException)
                    {
                        this.HandleException(communicationException);
                        throw;
                    }
                });
            
            return domainId;
        }
        #endregion

        #region Share/Break-Share User to/from Firm
        #region Promote User to Firm
        /// <summary>
        /// Promote User Contact to an FirmContact
        /// </summary>
        /// <param name="contact">Contact to promote from user to firm.</param>
        /// <returns>The domainId of the new FirmContact created for the newly promoted contact.</returns>
        public DomainId PromoteUserContactToFirm(Contact contact)
        {
            DomainId domainId = null;
            PerformanceMeasure.ExecuteAndAggregate(
            Layer.Manager,
            "ContactManager.PromoteUserContactToFirm(Contact)",
            () => 
            {
                DataChangeManagementWarning dcm;
                domainId = this.PromoteUserContactToFirm(contact, out dcm);
            });
            
            return domainId;
        }

        /// <summary>
        /// Promote User Contact to an FirmContact
        ///
        /// This is the same as the other PromoteUserContactToFirm except it exposes DataChangeManagementWarning.
        /// </summary>
        /// <param name="contact">Contact to promote from user to firm.</param>
        /// <param name="dcmWarning">Contact data change management warning.</param>
        /// <returns>The domainId of the new FirmContact created for the newly promoted contact.</returns>
        public DomainId PromoteUserContactToFirm(Contact contact, out DataChangeManagementWarning dcmWarning)
        {
            DomainId domainId = null;
            DataChangeManagementWarning retDcm = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.PromoteUserContactToFirm(Contact, out DataChangeManagementWarning)",
                () => domainId = this.PromoteUserContactToFirm(contact, ContactHookUp.OneToLoggedInUser, out retDcm));
            
            dcmWarning = retDcm;
            return domainId;
        }

        /// <summary>
        /// Promote User Contact to an FirmContact
        /// </summary>
        /// <param name="contact">Contact to promote from user to firm.</param>
        /// <param name="hookUp">Type of hookup to perform with logged in user.</param>
        /// <param name="dcmWarning">Contact data change management warning.</param>
        /// <returns>The domainId of the new FirmContact created for the newly promoted contact.</returns>
        public DomainId PromoteUserContactToFirm(Contact contact, ContactHookUp hookUp, out DataChangeManagementWarning dcmWarning)
        {
            DomainId domainId = null;
            DataChangeManagementWarning retDcm = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.PromoteUserContactToFirm(Contact, ContactHookUp, out DataChangeManagementWarning)",
                () => 
            {
                retDcm = null;
                // retDcm is reset inside the lambda so that the out value is null unless this call
                // produced a warning.
                ManagerArgumentValidator.ValidateArguments(contact.Id);

                // Promotion applies only to contacts that are not already firm-scoped.
                if (contact.UserFirmScope == UserFirmScopeIndicator.Firm)
                {
                    throw new DotNetAPIException(
                        ErrorCode.DotNetInvalidContactNotUser,
                        ErrorCode.GetMeaning(ErrorCode.DotNetInvalidContactNotUser));
                }

                try
                {
                    var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                    var response = restProxy.PromoteUserContactsToFirm(
                        CurrentConnection,
                        new List<string> { contact.Id.ToString() },
                        new ContactAddOptionsData { HookUp = hookUp.ToString() });
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);

                    // A warning is produced only when exactly one result comes back, matching the
                    // single Id sent.
                    if (response.DataChangeManagementResults != null && response.DataChangeManagementResults.Count == 1)
                    {
                        retDcm = new DataChangeManagementWarning(contact, response.DataChangeManagementResults[0].Result);
                    }

                    // A single Id was sent, so the first firm Id is the promoted contact's.
                    domainId = DomainId.Parse(response.FirmContactIds[0]);
                }
                catch (FaultException faultException)
                {
                    this.HandleException(faultException);
                    throw;
                }
                catch (SocketException socketException)
                {
                    this.HandleException(socketException);
                    throw;
                }
                catch (CommunicationException communicationException)
                {
                    this.HandleException(communicationException);
                    throw;
                }
            });
            
            dcmWarning = retDcm;
            return domainId;
        }
        #endregion

        #region Break Share
        /// <summary>
        /// Break "Share" between an existing UserContact and related FirmContact
        /// </summary>
        /// <param name="contact">Contact to break share on.</param>
        /// <param name="hookUp">Type of hookup to perform with logged in user.</param>
        /// <param name="dcmWarning">Contact data change management warning.</param>
        /// <returns>The domainId of the new UserContact created for the newly breakshared contact.</returns>
        public DomainId BreakShareUserToFirm(Contact contact, ContactHookUp hookUp, out DataChangeManagementWarning dcmWarning)
        {
            DomainId domainId = null;
            DataChangeManagementWarning retDcm = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.BreakShareUserToFirm(Contact, ContactHookUp, out DataChangeManagementWarning)",
                () => 
            {
                retDcm = null;
                ManagerArgumentValidator.ValidateArguments(contact.Id);

                // Only a shared contact can have its share broken. Any other scope is refused
                // before the request is made.
                if (contact.UserFirmScope != UserFirmScopeIndicator.Share)
                {
                    throw new DotNetAPIException(
                        ErrorCode.BreakShareUserToFirmNotAllowed,
                        ErrorCode.GetMeaning(ErrorCode.BreakShareUserToFirmNotAllowed));
                }

                try
                {
                    var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                    var response = restProxy.BreakShareUsersToFirm(
                        CurrentConnection,
                        new List<string> { contact.Id.ToString() },
                        new ContactAddOptionsData { HookUp = hookUp.ToString() });
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);

                    if (response.DataChangeManagementResults != null && response.DataChangeManagementResults.Count == 1)
                    {
                        retDcm = new DataChangeManagementWarning(contact, response.DataChangeManagementResults[0].Result);
                    }

                    // The single user Id sent maps to the first returned user Id.
                    domainId = DomainId.Parse(response.UserContactIds[0]);
                }
                catch (FaultException faultException)
                {
                    this.HandleException(faultException);
                    throw;
                }
                catch (SocketException socketException)
                {
                    this.HandleException(socketException);
                    throw;
                }
                catch (CommunicationException communicationException)
                {
                    this.HandleException(communicationException);
                    throw;
                }
            });
            
            dcmWarning = retDcm;
            return domainId;
        }
        #endregion
        #endregion

        #region Contact Alerts
        #region FindContactAlerts/Count

        /// <summary>
        /// Find the user's ContactAlert objects as matched by given criteria.
        /// </summary>
        /// <param name="searchCriteria">
        /// The search criteria.
        /// </param>
        /// <param name="returnOptions">
        /// The return options.
        /// </param>
        /// <param name="pageContext">
        /// The page context.
        /// </param>
        /// <returns>
        /// The list of Contact alerts that meet criteria.
        /// </returns>
        public IList<ContactAlert> FindContactAlerts(ContactAlertSearchCriteria searchCriteria, ContactAlertReturnOptions returnOptions, PageContext pageContext)
        {
            IList<ContactAlert> contactAlerts = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.FindContactAlerts(ContactAlertSearchCriteria, ContactAlertReturnOptions, PageContext)",
                () => 
                {
                    FindContactAlertsResponse response =
                        this.ProtectedCall(
                            delegate
                            {
                                var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                                // Null criteria, options or page context are passed through as
                                // null so that the server applies its defaults.
                                ContactAlertSearchCriteriaData searchCriteriaData = searchCriteria != null ? searchCriteria.BuildTransportQueryFields() : null;
                                ContactAlertReturnOptionsData returnOptionsData = returnOptions != null ? returnOptions.BuildTransportReturnFields() : null;
                                PageContextData pageContextData = pageContext != null ? pageContext.BuildTransportPageContext() : null;
                                return restProxy.FindContactAlerts(
                                    CurrentConnection,
                                    searchCriteriaData,
                                    returnOptionsData,
                                    pageContextData);
                            });

                    // Paging state is updated only when the caller passed a page context. A
                    // missing total becomes zero.
                    if (pageContext != null)
                    {
                        pageContext.ApparentPageSize = response.ContactAlerts != null ? response.ContactAlerts.Count : 0;
                        pageContext.TotalResultCount = response.TotalCount ?? 0;
                        pageContext.HasNextPage = response.HasNextPage;
                    }

                    IDictionary<DomainId, Contact> contacts = null;
                    if (response.Contacts != null)
                    {
                        //When we get the response back from the server ensure that Alternate Language/locale Versions of non-mlv data matches their respective primary contacts' data.
                        this.SetNonMLVDataFromPrimaryToAlternateContacts(response.Contacts, false);

                        contacts = new Dictionary<DomainId, Contact>(response.Contacts.Count);
                        // A single context with default return options is shared by every contact
                        // built for this alert page.
                        var context = new Contact.ContactContext(null, new ContactReturnOptionsData());
                        foreach (var contactData in response.Contacts)
                        {
                            var contact = this.BuildContactDomainObject(contactData);
                            contact.Context = context;
                            this.PrepareDomainObject(contact);

                            // Add it to our map just once. Note we must try not to add the alternate firm here.
                            contacts[contact.Id] = contact;

                            // Now add an entry for the firm contact associated with a User if available.
                            if (contact.Id.ClassType == DomainId.DomainIdClassType.UserContact
                                && contact.UserContactInformation.AssociatedFirmContactId != null)
                            {
                                // The dictionary is keyed by both the user contact Id and its
                                // associated firm contact Id, so an alert that refers to either
                                // one resolves to the same domain object. The indexer overwrites
                                // rather than throwing when an Id repeats.
                                contacts[contact.UserContactInformation.AssociatedFirmContactId] = contact;
                            }
                        }
                    }

                    ContactAlertBuilder contactAlertBuilder = CurrentConnection.BuilderFactory.GetContactAlertBuilder();
                    var tmpContactAlerts = new List<ContactAlert>(response.ContactAlerts.Count);
                    foreach (var alerts in response.ContactAlerts)
                    {
                        var contactAlert = contactAlertBuilder.BuildDomainObject(alerts, contacts);
                        tmpContactAlerts.Add(contactAlert);
                    }

                    contactAlerts = tmpContactAlerts;
                });

            return contactAlerts;
        }

        /// <summary>
        /// Find the user's Contact Alerts Count matched by given criteria.
        /// </summary>
        /// <param name="searchCriteria">
        /// The search criteria.
        /// </param>
        /// <returns>
        /// The number of Contact Alerts that meet criteria.
        /// </returns>
        public int FindContactAlertsCount(ContactAlertSearchCriteria searchCriteria)
        {
            int returnVal = 0;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Manager,
                "ContactManager.FindContactAlertsCount(ContactAlertSearchCriteria)",
                () => 
                {
                    FindContactAlertsResponse response =
                        this.ProtectedCall(
                            delegate
                            {
                                var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                                ContactAlertSearchCriteriaData searchCriteriaData = searchCriteria != null ? searchCriteria.BuildTransportQueryFields() : null;
                                // A count-only request. No results are returned, and no page
                                // context is sent.
                                ContactAlertReturnOptionsData contactAlertReturnOptionsData = new ContactAlertReturnOptionsData { IncludeQueryResults = false, IncludeTotalCount = true };
                                return restProxy.FindContactAlerts(
                                    CurrentConnection,
                                    searchCriteriaData,
                                    contactAlertReturnOptionsData,
                                    null);
                            });

                    // A missing total leaves the count at zero.
                    if (response.TotalCount != null)
                    {
                        returnVal = response.TotalCount.Value;
                    }
                });

            return returnVal;
        }
        #endregion
        #endregion

        #region PRIVATE methods
        /// <summary>
        /// Applies only to firm-scoped contacts that carry a my-knows relationship. On update, the
        /// relationship must link the current active user to this contact. On add, it must start
        /// from the current user and have no related contact yet. In both cases the type must be
        /// Knows.
        /// </summary>
        private void ValidateMyKnowsRelationship(Contact contact, UpdateActionIndicator action)
        {
            if (contact.UserFirmScope == UserFirmScopeIndicator.Firm)
            {
                // For Update the relationship must link the current user to this contact
                if (action == UpdateActionIndicator.Update)
                {
                    Relationship rel = contact.FirmContactInformation.MyKnowsRelationship.Relationship;
                    if (rel != null)
                    {
                        if ((rel.Contact == null) || (rel.RelatedContact == null) ||
                            (!rel.Contact.Equals(CurrentConnection.CurrentActiveUser.Contact) || !rel.RelatedContact.Equals(contact)))
                        {
                            throw new DotNetAPIException(
                                ErrorCode.DotNetUpdateContactAddKnowsRelationshipInvalidContacts,
                                ErrorCode.GetMeaning(
                                    ErrorCode.DotNetUpdateContactAddKnowsRelationshipInvalidContacts));
                        }
                        
                        if (rel.RelationshipType == null || rel.RelationshipType.Id == null 
                            || rel.RelationshipType.Id != InterActionConstants.RelationshipTypeId.Knows)
                        {
                            throw new DotNetAPIException(
                                ErrorCode.DotNetAddKnowsRelationshipInvalidRelationshipType,
                                ErrorCode.GetMeaning(ErrorCode.DotNetAddKnowsRelationshipInvalidRelationshipType));
                        }
                    }
                }
                else if (action == UpdateActionIndicator.Add)
                {
                    // For Add check whether the first contact in the Relationship matches the current user;
                    // the RelatedContact must not be set yet
                    Relationship rel = contact.FirmContactInformation.MyKnowsRelationship.Relationship;
                    if (rel != null)
                    {
                        if (rel.Contact == null || (!rel.Contact.Equals(CurrentConnection.CurrentUser.Contact)) || (rel.RelatedContact != null))
                        {
                            throw new DotNetAPIException(
                                ErrorCode.DotNetAddContactAddKnowsRelationshipInvalidContacts,
                                ErrorCode.GetMeaning(
                                    ErrorCode.DotNetAddContactAddKnowsRelationshipInvalidContacts));
                        }
                        
                        if (rel.RelationshipType == null || rel.RelationshipType.Id == null 
                            || rel.RelationshipType.Id != InterActionConstants.RelationshipTypeId.Knows)
                        {
                            throw new DotNetAPIException(
                                ErrorCode.DotNetAddKnowsRelationshipInvalidRelationshipType,
                                ErrorCode.GetMeaning(ErrorCode.DotNetAddKnowsRelationshipInvalidRelationshipType));
                        }
                    }
                }
            }
        }            
            
        private Contact GetFirstContactDomainObject(ContactSearchCriteria criteria, ContactReturnOptions filter)
        {
            // Standard paging is used, and only the first result is used.
            IList<Contact> criteriaList = this.FindContacts(criteria, filter, new PageContext(ZalsaRen.InterAction.API.DotNet.Enumeration.PagingMode.StandardPaging));
            // Null when nothing matches.
            return 0 < criteriaList.Count ? criteriaList[0] : null;
        }

        private IList<Contact> GetContactDomainObjects(
            ContactSearchCriteriaData contactSearchCriteria,
            ContactReturnOptionsData serverContactReturnOptions,
            PageContext clientPageContext)
        {
            try
            {
                var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                var response =
                    restProxy.FindContacts(
                        CurrentConnection,
                        contactSearchCriteria,
                        serverContactReturnOptions,
                        clientPageContext.BuildTransportPageContext());
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                // The page context is filled from the response, so the caller can page on from
                // here.
                clientPageContext.ApparentPageSize = response.Contacts.Count;
                clientPageContext.TotalResultCount = response.TotalCount ?? 0;
                clientPageContext.HasNextPage = response.HasNextPage;

                // Definitions from the response are cached before the contacts are built, so
                // additional fields resolve against current definitions.
                this.UpdateAdditionalFieldDefinitionCacheWithDataFromFindContacts(response);

                // The value of ContactSearchType decides which MLV alignment path is taken.
                bool includeAllLanguageVersionsInList = DetermineIncludeAllLanguageVersionsInList(contactSearchCriteria);

                //When we get the response back from the server ensure that Alternate Language/locale Versions of non-mlv data matches their respective primary contacts' data.
                SetNonMLVDataFromPrimaryToAlternateContacts(response.Contacts, includeAllLanguageVersionsInList);

                return this.PrepareDomainObjects(
                    this.BuildContactDomainObjects<ContactData>(response, contactSearchCriteria, serverContactReturnOptions));
            }
            catch (FaultException faultException)
            {
                this.HandleException(faultException);
                throw;
            }
            catch (SocketException socketException)
            {
                this.HandleException(socketException);
                throw;
            }
            catch (CommunicationException communicationException)
            {
                this.HandleException(communicationException);
                throw;
            }
        }

        internal void UpdateAdditionalFieldDefinitionCacheWithDataFromFindContacts(BaseFindContactsResponse response)
        {
            CurrentConnection.AdditionalFields.BuildAndCacheDefinitions(response.AdditionalFieldDefinitions);
        }

        private IList<Contact> GetContactDomainObjectsAdvanced(
            ContactAdvancedSearchCriteriaData ServerContactSearchExpression,
            ContactReturnOptionsData serverContactReturnOptions,
            PageContext clientPageContext)
        {
            try
            {
                IList<Contact> contacts = null;
                PerformanceMeasure.Execute(
                    Layer.Manager,
                    "ContactManager.GetContactDomainObjectsAdvanced(ContactAdvancedSearchCriteriaData, Transport.Requests.ContactReturnOptionsData, PageContext)",
                    () => 
                    {
                        var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                        FindContactsResponse response = restProxy.FindContacts(
                            CurrentConnection, 
                            ServerContactSearchExpression, 
                            serverContactReturnOptions, 
                            clientPageContext.BuildTransportPageContext());
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(
                                GetType().ToString(), 
                                new StackFrame().GetMethod().Name, 
                                response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);

                        clientPageContext.ApparentPageSize = response.Contacts.Count;
                        clientPageContext.TotalResultCount = response.TotalCount ?? 0;
                        clientPageContext.HasNextPage = response.HasNextPage;

                        this.UpdateAdditionalFieldDefinitionCacheWithDataFromFindContacts(response);

                        //When we get the response back from the server ensure that Alternate Language/locale Versions of non-mlv data matches their respective primary contacts' data.
                        SetNonMLVDataFromPrimaryToAlternateContacts(response.Contacts, false);

                        contacts = this.PrepareDomainObjects(this.BuildContactDomainObjects<ContactData>(response, null, serverContactReturnOptions));
                    });
                
                return contacts;
            }
            catch (FaultException faultException)
            {
                this.HandleException(faultException);
                throw;
            }
            catch (SocketException socketException)
            {
                this.HandleException(socketException);
                throw;
            }
            catch (CommunicationException communicationException)
            {
                this.HandleException(communicationException);
                throw;
            }
        }

        private FindBySearchTermsResult GetContactsBySearchTerms(ContactSearchByTermsCriteriaData searchCriteria, ContactReturnOptionsData serverReturnOptions, PageContext pageContext)
        {
            FindBySearchTermsResult domainResult;

            try
            {
                var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                var response = restProxy.FindContactsByTerms(
                    CurrentConnection,
                    searchCriteria,
                    serverReturnOptions,
                    pageContext.BuildTransportPageContext());

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                pageContext.ApparentPageSize = response.MatchedContacts.Count;
                pageContext.TotalResultCount = response.TotalCount ?? 0;
                pageContext.HasNextPage = response.HasNextPage;

                UpdateAdditionalFieldDefinitionCacheWithDataFromFindContacts(response);

                domainResult = this.BuildSearchByTermsResult(response, serverReturnOptions);
            }
            catch (FaultException faultException)
            {
                this.HandleException(faultException);
                throw;
            }
            catch (SocketException socketException)
            {
                this.HandleException(socketException);
                throw;
            }
            catch (CommunicationException communicationException)
            {
                this.HandleException(communicationException);
                throw;
            }

            return domainResult;
        }

        internal IList<Contact> BuildContactDomainObjects<T>(
            IFindContactsResponse response,
            ContactSearchCriteriaData criteria,
            ContactReturnOptionsData serverContactReturnOptions) where T : ContactData
        {
            var contacts = new List<Contact>();
            // This default context is shared by every contact when no criteria are given. A null
            // return-options argument becomes an empty ContactReturnOptionsData.
            Contact.ContactContext context = new Contact.ContactContext(
                null,
                serverContactReturnOptions ?? new ContactReturnOptionsData());

            foreach (ContactData contactData in response.Contacts)
            {
                var tempContactData = (T)contactData;

                Contact contact = this.BuildContactDomainObject(tempContactData);

                if (criteria != null)
                {
                    // Reflect actual values "exposed from contactData"
                    DomainId actualFolderId;
                    
                    // The TryParse result is not checked; whatever it writes to actualFolderId
                    // becomes the context folder.
                    DomainId.TryParse(criteria.FolderId, out actualFolderId);
                    contact.Context = new Contact.ContactContext(actualFolderId, serverContactReturnOptions);

                    // We do not want contact to reflect 2 contradictory values
                    // (SearchAllFolders = true at the same time it limits FolderId).
                    // For example, SearchAllFolders may be returned by service,
                    // if it is true, so we need to take care of this scenario manually.
                    // If SearchAllFolders is not true and FolderId is set -> service usually
                    // will not set SearchAllFolders flag on its own (however this is the end-user 
                    // interpretation of ContactSearchCriteria - that is, the contact was returned 
                    // from a specified folder ONLY - we need to keep this an accurate picture, therefore 
                    // will not show it as searched for all folders)
                    if (criteria.SearchAllFolders == true)
                    {
                        contact.Context.SearchAllFolders = true;
                    } 
                    else
                    {
                        // No criteria (meaning all user all firm) was issued.
                        // Need to manually set from response existing marker.
                        if (criteria.Id != null && criteria.FolderId == null)
                        {
                            contact.Context.SearchAllFolders = true;
                        }
                    }
                }
                else
                {
                    contact.Context = context;
                }

                // sort the additional field array
                List<ContactAdditionalField> sortList = contact.InternalAdditionalFields as List<ContactAdditionalField>;
                sortList.Sort(new ContactAdditionalFieldNameComparer());

                contacts.Add(contact);
            }

            return contacts;
        }

        internal Contact BuildContactDomainObject<T>(T contactData) where T : ContactData
        {
            ContactBuilder builder = CurrentConnection.BuilderFactory.GetContactBuilderFor(contactData);
            return builder.BuildDomainObject(contactData);
        }

        /// <summary>
        /// Keeps the non-MLV data (phones, electronic addresses, additional fields, notes,
        /// my-knows, sponsors, flags and the primary email, phone, mailing address and former
        /// employment attributes) of each firm-scoped alternate language version equal to that of
        /// its primary contact. It does nothing when the MLV feature is off or the list is null or
        /// empty. It may make one extra FindContacts call to fetch primaries that are not in the
        /// list.
        /// </summary>
        internal void SetNonMLVDataFromPrimaryToAlternateContacts(IList<ContactData> contacts, bool includeAllLanguageVersionsInList)
        {
            if (!CurrentConnection.ApplicationDefaults.IsEnableMLVContactsFeature() || contacts == null || !contacts.Any())
            {
                return;
            }

            IList<ContactData> primaryContactList = new List<ContactData>();
            //If there are any alternate lang versions we need to grab the primary contacts so we can update the non mlv data on the alternates.

            List<string> primaryContactIds;
            // There are two list shapes. With all language versions included, alternates arrive
            // nested in AlternateLanguageVersions, so only the user-scoped entries need their firm
            // primary fetched. Otherwise, alternates arrive as top-level firm contacts, and only a
            // primary that is absent from the list must be fetched.
            if (includeAllLanguageVersionsInList)
            {
                //When alternate lang versions were not filtered out we can simply get the corresponding FirmScoped primary contact
                //for the Users scoped alternate version returned.
                primaryContactIds = contacts.Where(
                    contact =>
                    contact.UserFirmScope == UserFirmScopeIndicator.User.ToString()
                    && contact.AlternateLanguageVersions != null).Select(
                        contact => contact.AlternateLanguageVersions.FirstOrDefault(x => x.UserFirmScope == UserFirmScopeIndicator.Firm.ToString()))
                    .Where(alternateFirmContact => alternateFirmContact != null).Select(
                        alternateFirmContact => alternateFirmContact.ParentId).ToList();
            }
            else
            {
                //When alternate lang versions were filtered out we must grab the corresponding primary contact
                //for the Firm scoped alternate version returned, since it was not returned.
                primaryContactIds = contacts.Where(
                    contact =>
                    contact.UserFirmScope == UserFirmScopeIndicator.Firm.ToString()
                    && contact.ParentId != null
                    && contact.FirmContactExtendedData != null && contact.FirmContactExtendedData.MLVContactType == MLVContactTypeIndicator.AlternateLanguage.ToString()
                    && !(contacts.Any(
                        x =>
                        x.Id != null && x.Id.Equals(contact.ParentId)))).Select(
                            contact => contact.ParentId).ToList();
            }

            // A server call is made only when at least one primary is missing. If the response is
            // null, primaryContactList stays empty and alternates whose primary could not be found
            // are left unchanged.
            if (primaryContactIds.Any())
            {
                // Prepare the request
                var searchCriteria = new ContactSearchCriteriaData
                {
                    Ids = primaryContactIds,
                    ContactSearchType = ContactSearchType.Id.ToString()
                };

                // FirmOnly is used because
                // CopyNonMLVDataFromIALPrimaryContactToIALAlternateVersion ignores any primary
                // that is not firm-scoped.
                var contactReturnOptionsData = new ContactReturnOptionsData
                {
                    UserFirmPreference = UserFirmPreferenceIndicator.FirmOnly.ToString()
                };

                // Request the contacts
                var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                var response = restProxy.FindContacts(
                    CurrentConnection,
                    searchCriteria,
                    contactReturnOptionsData,
                    new PageContextData());
                if (response != null)
                {
                    primaryContactList = response.Contacts;
                }
            }

            //Map the corresponding primary contacts onto the Alternate version contacts.
            if (includeAllLanguageVersionsInList)
            {
                //Map the Firm scoped alternate versions of every ProfCard that has alternate versions.
                foreach (var listedContact in contacts.Where(
                    contact => contact.AlternateLanguageVersions != null))
                {
                    foreach (var alernateLanguageVersionContact in listedContact.AlternateLanguageVersions.Where(
                        alternateLanguageVersion => alternateLanguageVersion.UserFirmScope == UserFirmScopeIndicator.Firm.ToString()))
                    {
                        // A firm-scoped listed contact is itself the primary of its nested
                        // alternates. A user-scoped one is not, so its alternates are matched by
                        // ParentId against the fetched primaries.
                        if (listedContact.UserFirmScope == UserFirmScopeIndicator.Firm.ToString())
                        {
                            //A Firm scoped ProfCard is the primary contact of its alternate versions.
                            CopyNonMLVDataFromIALPrimaryContactToIALAlternateVersion(listedContact, alernateLanguageVersionContact);
                        }
                        else if (listedContact.UserFirmScope == UserFirmScopeIndicator.User.ToString() && alernateLanguageVersionContact.ParentId != null)
                        {
                            ContactData parentContact = null;
                            //Try to map from contacts that were expanded later for non-MLV data
                            if (primaryContactList != null)
                            {
                                parentContact =
                                primaryContactList.FirstOrDefault(
                                    x => x.Id != null && x.Id.Equals(alernateLanguageVersionContact.ParentId));
                            }
                            if (parentContact != null)
                            {
                                CopyNonMLVDataFromIALPrimaryContactToIALAlternateVersion(parentContact, alernateLanguageVersionContact);
                            }
                        }
                    }
                }
            }
            else
            {
                //Map ProfCards that have UserFirmScope == Firm which is an alternate version, because they have an association to a primary contact.
                foreach (var alernateLanguageVersionContact in contacts.Where(
                    contact => contact.UserFirmScope == UserFirmScopeIndicator.Firm.ToString() && contact.ParentId != null
                    && contact.FirmContactExtendedData != null && contact.FirmContactExtendedData.MLVContactType == MLVContactTypeIndicator.AlternateLanguage.ToString()))
                {
                    //Try to map from contacts that were in the original response first.
                    ContactData parentContact =
                        contacts.FirstOrDefault(
                            x => x.Id != null && x.Id.Equals(alernateLanguageVersionContact.ParentId));
                    // A primary already present in the original response is preferred. The fetched
                    // list is the fallback.
                    if (parentContact == null && primaryContactList != null)
                    {
                        //Try to map from contacts that were expanded later for non-MLV data
                        parentContact =
                                primaryContactList.FirstOrDefault(
                                    x => x.Id != null && x.Id.Equals(alernateLanguageVersionContact.ParentId));
                    }
                    if (parentContact != null)
                    {
                        CopyNonMLVDataFromIALPrimaryContactToIALAlternateVersion(parentContact, alernateLanguageVersionContact);
                    }
                }
            }
        }

        /// <summary>
        /// A utility that makes a copy specific set of non-mlv data from one set of IAL to another set.
        /// </summary>
        /// <param name="primaryContact">
        /// The primary contact.
        /// </param>
        /// <param name="alternateVersionContact">
        /// The alternate version contact.
        /// </param>
        private void CopyNonMLVDataFromIALPrimaryContactToIALAlternateVersion(ContactData primaryContact, ContactData alternateVersionContact)
        {
            // Copying happens only from a firm-scoped primary to a firm-scoped alternate. Any
            // other pairing, including a null on either side, returns with nothing changed.
            if (primaryContact == null || primaryContact.UserFirmScope != UserFirmScopeIndicator.Firm.ToString())
            {
                return;
            }
            if (alternateVersionContact == null || alternateVersionContact.UserFirmScope != UserFirmScopeIndicator.Firm.ToString())
            {
                return;
            }

            #region Map Non-MLV data to alternate version contacts.
            //copy the phones
            if (primaryContact.Phones == null)
            {
                alternateVersionContact.Phones = null;
            }
            else
            {
                if (alternateVersionContact.Phones == null)
                {
                    alternateVersionContact.Phones = new List<PhoneData>();
                }
                alternateVersionContact.Phones.Clear();
                foreach (var phone in primaryContact.Phones)
                {
                    alternateVersionContact.Phones.Add(phone);
                }
            }

            //copy the ElectronicAddresses
            if (primaryContact.ElectronicAddresses == null)
            {
                alternateVersionContact.ElectronicAddresses = null;
            }
            else
            {
                if (alternateVersionContact.ElectronicAddresses == null)
                {
                    alternateVersionContact.ElectronicAddresses = new List<ElectronicAddressData>();
                }
                alternateVersionContact.ElectronicAddresses.Clear();
                foreach (var electronicElectronicAddress in primaryContact.ElectronicAddresses)
                {
                    alternateVersionContact.ElectronicAddresses.Add(electronicElectronicAddress);
                }
            }

            //copy the AdditionalFields
            if (primaryContact.AdditionalFields == null)
            {
                alternateVersionContact.AdditionalFields = null;
            }
            else
            {
                if (alternateVersionContact.AdditionalFields == null)
                {
                    alternateVersionContact.AdditionalFields = new List<ContactAdditionalFieldData>();
                }
                alternateVersionContact.AdditionalFields.Clear();
                foreach (var contactAdditionalField in primaryContact.AdditionalFields)
                {
                    alternateVersionContact.AdditionalFields.Add(contactAdditionalField);
                }
            }

            //copy the notes
            if (primaryContact.Notes == null)
            {
                alternateVersionContact.Notes = null;
            }
            else
            {
                if (alternateVersionContact.Notes == null)
                {
                    alternateVersionContact.Notes = new List<NoteData>();
                }
                alternateVersionContact.Notes.Clear();
                foreach (var note in primaryContact.Notes)
                {
                    alternateVersionContact.Notes.Add(note);
                }
            }
            // HasNotes is copied on its own because notes may not be expanded. Without it the flag
            // could disagree with the copied Notes list.
            alternateVersionContact.HasNotes = primaryContact.HasNotes;

            //copy myknows, sponsor and flags
            if (primaryContact.FirmContactExtendedData != null && alternateVersionContact.FirmContactExtendedData != null)
            {
                alternateVersionContact.FirmContactExtendedData.MyKnowsRelationship = primaryContact.FirmContactExtendedData.MyKnowsRelationship;
                alternateVersionContact.FirmContactExtendedData.Sponsors = primaryContact.FirmContactExtendedData.Sponsors;
                alternateVersionContact.FirmContactExtendedData.Flags = primaryContact.FirmContactExtendedData.Flags;
            }

            //copy the emailattribute
            alternateVersionContact.PrimaryEmail = primaryContact.PrimaryEmail;

            //copy the phoneattribute
            alternateVersionContact.PrimaryPhone = primaryContact.PrimaryPhone;

            //copy the postaladdressattribute
            alternateVersionContact.MailingAddress = primaryContact.MailingAddress;

            //copy the formeremploymentdetailsattribute
            alternateVersionContact.FormerEmploymentDetails = primaryContact.FormerEmploymentDetails;
            #endregion
        }

        private void SetupFlags(Contact contact, UpdateActionIndicator indicator)
        {
            // Every flag on a firm contact takes the contact's pending action, so the flags are
            // sent along with it. Other scopes are left untouched.
            if (contact.UserFirmScope == UserFirmScopeIndicator.Firm)
            {
                if (contact.FirmContactInformation.Flags != null)
                {
                    foreach (Flag flag in contact.FirmContactInformation.Flags)
                    {
                        flag.PendingAction = indicator;
                    }
                }
            }
        }

        private void SetupMyKnowsRelationshipAdd(
            Contact contact,
            UserFirmScopeIndicator contactFlavor,
            UpdateActionIndicator indicator)
        {
            // Only firm or share contacts have a my-knows relationship to set up, and only a
            // loaded one with a pending Add.
            if ((contactFlavor == UserFirmScopeIndicator.Firm) || (contactFlavor == UserFirmScopeIndicator.Share))
            {
                if (contact.FirmContactInformation.MyKnowsRelationship.RelationshipLoaded 
                    && (contact.FirmContactInformation.MyKnowsRelationship.PendingAction == UpdateActionIndicator.Add))
                {
                    // The current active user is always the known-by side, and the type is forced
                    // to Knows.
                    contact.FirmContactInformation.MyKnowsRelationship.Relationship.Contact = CurrentConnection.CurrentActiveUser.Contact;
                    contact.FirmContactInformation.MyKnowsRelationship.Relationship.RelationshipType = new RelationshipType
                        {
                            Id = InterActionConstants.RelationshipTypeId.Knows
                        };

                    // On Add the contact has no server identity yet, so RelatedContact stays null.
                    // On Update it points back to the contact itself. Validation checks these
                    // exact shapes.
                    switch (indicator)
                    {
                        // Add - UnknownPerson/UnknownCompany -> Person/Company
                        case UpdateActionIndicator.Add:
                            contact.FirmContactInformation.MyKnowsRelationship.Relationship.RelatedContact = null;
                            break;

                        // Update - current contact object is already created
                        case UpdateActionIndicator.Update:
                            contact.FirmContactInformation.MyKnowsRelationship.Relationship.RelatedContact = contact;
                            break;
                    }
                    // The relationship itself is marked as an add, whatever the contact action is.
                    contact.FirmContactInformation.MyKnowsRelationship.Relationship.PendingAction = UpdateActionIndicator.Add;
                }
            }
        }

        internal ContactData FindContactDataForAPELoading(DomainId contactId, ContactReturnOptions options)
        {
            try
            {
                var criteria = new ContactSearchCriteriaData
                                   {
                                        Id = contactId.ToString(),
                                        ContactSearchType = ContactSearchType.Id.ToString()
                                   };

                var restProxy = new CRMProxy(Connection.RESTAPIUrl);
                // No page context is sent. The first contact returned is taken as the one for this
                // Id.
                FindContactsResponse response = restProxy.FindContacts(
                    CurrentConnection, criteria, options.BuildTransportReturnFields(), null);

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                return response.Contacts[0];
            }
            catch (FaultException faultException)
            {
                this.HandleException(faultException);
                throw;
            }
            catch (SocketException socketException)
            {
                this.HandleException(socketException);
                throw;
            }
            catch (CommunicationException communicationException)
            {
                this.HandleException(communicationException);
                throw;
            }
        }

        private static bool DetermineIncludeAllLanguageVersionsInList(ContactSearchCriteriaData contactSearchCriteria)
        {
            bool retval = false;
            // An empty or whitespace search type counts as not including all language versions.
            if (!string.IsNullOrWhiteSpace(contactSearchCriteria.ContactSearchType))
            {
                ContactSearchType contactSearchType = ExtensibleEnum<ContactSearchType>.Parse(contactSearchCriteria.ContactSearchType);
                if (contactSearchType == ContactSearchType.AllLanguageVersions)
                {
                    retval = true;
                }
            }

            return retval;
        }
        #endregion

        #region Result structures to wrap multiple return values.

        /// <summary>
        /// Class containing multiple results returned from FindContacts By Terms
        /// </summary>
        public class FindBySearchTermsResult
        {
            /// <summary>
            /// Gets or sets contacts matching supplied terms.
            /// </summary>
            public IList<MatchedContact> MatchedContacts { get; set; }

            /// <summary>
            /// Gets or sets search Text
            /// </summary>
            public string SearchText { get; set; }
        }
        #endregion
    }
}
