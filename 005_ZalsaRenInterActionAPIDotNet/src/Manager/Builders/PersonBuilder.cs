/*
 * Converts between Person domain objects and ContactData transport objects, adding person-specific
 * fields on top of the generic contact mapping done by the ContactBuilder base. On the inbound
 * path, BuildDomainObject stores the transport data in CurrentContactData and lets the base fill
 * the common fields. It then copies the names and titles and branches on the scope string. Firm
 * contacts get an associated Company stub plus knows-chain and alternate-language data, while
 * every other scope gets firm-company links on UserContactInformation. On the outbound path, the
 * two-argument BuildTransportObject runs the base mapping and then BuildPersonHelper, which writes
 * the person fields, company links, source folder, knows relationships, flags and list items back.
 * CreateContactObject supplies the Person instance used as the domain object.
 */
using System;
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Configuration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class PersonBuilder : ContactBuilder
    {
        public override void BuildDomainObject(Contact contact, ContactData contactData)
        {
            // Assigned before the base call and the helper calls, so anything that reads
            // CurrentContactData during this build sees this contactData rather than data left
            // over from an earlier build.
            CurrentContactData = contactData;
            base.BuildDomainObject(contact, contactData);
            // The cast throws InvalidCastException unless the caller passes a Person, such as the
            // one returned by CreateContactObject.
            Person person = (Person)contact;
            SetCalculatedFields(person);
            SetContactListItemsForDomainObject(person);
            person.FirstName = CurrentContactData.FirstName;
            person.LastName = CurrentContactData.LastName;
            person.JobTitle = CurrentContactData.JobTitle;
            person.AssistantName = CurrentContactData.AssistantName;
            person.Department = CurrentContactData.Department;
            person.MiddleName = CurrentContactData.MiddleName;
            person.Suffix = CurrentContactData.Suffix;
            person.Title = CurrentContactData.Title;
            person.GoesBy = CurrentContactData.GoesBy;
            person.m_companyName= CurrentContactData.CompanyName;
            // Compares the raw scope string with the name of the Firm member; any other value,
            // including null, takes the else branch.
            if(contactData.UserFirmScope == UserFirmScopeIndicator.Firm.ToString())
            {
                if (CurrentContactData.FirmContactExtendedData != null)
                {
                    // A Company stub is made only when the firm extended data carries a company
                    // id. The stub is firm-scoped and has only its name, display name, id and
                    // also-known-as set.
                    if (CurrentContactData.FirmContactExtendedData.CompanyId != null)
                    {
                        Company associatedCompany = new Company();
                        associatedCompany.UserFirmScope = UserFirmScopeIndicator.Firm;
                        associatedCompany.CompanyName = CurrentContactData.CompanyName;
                        associatedCompany.DisplayName = CurrentContactData.CompanyName;
                        associatedCompany.Id = DomainId.Parse(CurrentContactData.FirmContactExtendedData.CompanyId);
                        associatedCompany.CompanyAlsoKnownAs = CurrentContactData.FirmContactExtendedData.CompanyAlsoKnownAs;
                        person.m_companyName = CurrentContactData.CompanyName;
                        person.m_associatedCompany = associatedCompany;
                        
                    }
                    // Build myKnowsChain
                    BuildMyKnowsRelationshipDomain(person, contactData);
                    // Set alternate language versions
                    BuildAlternateLanguageVersionsDomain(person, contactData);                    
                }
                
                // The firm branch returns here, so it skips the alternate-language build and the
                // ResetPendingAction call at the end of the method. When FirmContactExtendedData
                // is null, neither the knows chain nor alternate languages are built.
                person.MarkLoaded();
                return;
               
            }
            else
            {
                person.CompanyName = CurrentContactData.CompanyName;
                // This branch reads UserContactExtendedData without a null check, so non-firm data
                // must carry it. The associated firm contact stub, which has only an Id, is
                // attached only when lazy loading is off; otherwise AssociatedFirmContact is left
                // as it is.
                if (!string.IsNullOrEmpty(contactData.UserContactExtendedData.AssociatedId) && LazyLoadStrategy.GetCurrentLazyLoadStrategyValue() == LazyLoadStrategy.LazyLoadOff)
                {
                    Person associatedContact = new Person();
                    associatedContact.Id = DomainId.Parse(contactData.UserContactExtendedData.AssociatedId);
                    person.UserContactInformation.AssociatedFirmContact = associatedContact;
                }
                
                // The firm company id, name, also-known-as and match flag are copied together, and
                // only when the transport carries a FirmCompanyId.
                if (contactData.UserContactExtendedData.FirmCompanyId != null)
                {
                    person.UserContactInformation.FirmCompanyId = DomainId.Parse(contactData.UserContactExtendedData.FirmCompanyId);
                    person.UserContactInformation.FirmCompanyName = contactData.UserContactExtendedData.FirmCompanyName;
                    person.UserContactInformation.FirmCompanyAlsoKnownAs = contactData.UserContactExtendedData.FirmCompanyAlsoKnownAs;
                    person.UserContactInformation.FirmCompanyMatchesUserCompany = contactData.UserContactExtendedData.FirmCompanyMatchesUserCompany;
                }
            }
            // Set alternate language versions
            BuildAlternateLanguageVersionsDomain(person, contactData);
            
            // Marked loaded only after every field is assigned; the user-contact helper is reset
            // afterwards.
            person.MarkLoaded();
            // Take the UserContactHelper out of reset state
            person.UserContactInformation.UserContactHelper.ResetPendingAction();
        }

        #region Domain to Transport

        /// <summary>
        /// This overload returns the base result unchanged and does not call BuildPersonHelper, so
        /// no person-specific fields are written. Only the scope-taking overload adds them.
        /// </summary>
        public override ContactData BuildTransportObject(Contact source)
        {
            ContactData contactTransportObject = base.BuildTransportObject(source);
            
            return contactTransportObject;
        }

        public override ContactData BuildTransportObject(Contact contact, UserFirmScopeIndicator userFirmIndicator)
        {
            ContactData contactTransportObject = base.BuildTransportObject(contact, userFirmIndicator);
            BuildPersonHelper(contactTransportObject, contact);
           
            return contactTransportObject;
        }
        /// <summary>
        /// Writes the person fields onto contactData, which the base builder has already populated,
        /// including its UserFirmScope string.
        /// </summary>
        private void BuildPersonHelper(ContactData contactData, Contact contact)
        {
            Person person = (Person)contact;
            contactData.FirstName = person.FirstName;
            contactData.MiddleName = person.MiddleName;
            contactData.LastName = person.LastName;
            contactData.AssistantName = person.AssistantName;
            contactData.Department = person.Department;
            contactData.JobTitle = person.JobTitle;
            contactData.Suffix = person.Suffix;
            contactData.Title = person.Title;
            contactData.GoesBy = person.GoesBy;
            
            contactData.ContactEntityType = ContactEntityTypeIndicator.Person.ToString();
            contactData.FormerEmploymentDetails = person.FormerEmploymentDetails;
            // Company, source-folder, knows and flag data are written only for the User and Firm
            // scopes. FirmContactExtendedData and FirmContactInformation are dereferenced here
            // without null checks, so both must exist when their values are set, unlike
            // UserContactExtendedData, which is checked.
            if (contactData.UserFirmScope == UserFirmScopeIndicator.User.ToString() || contactData.UserFirmScope == UserFirmScopeIndicator.Firm.ToString())
            {
                if (person.AssociatedCompany != null)
                {
                    if (person.AssociatedCompany.Id != null)
                    {
                        contactData.FirmContactExtendedData.CompanyId = person.AssociatedCompany.Id.ToString();
                    }
                    contactData.FirmContactExtendedData.CompanyAlsoKnownAs = person.AssociatedCompany.CompanyAlsoKnownAs;
                }
                if (contactData.UserContactExtendedData != null)
                {
                    if (person.UserContactInformation != null && person.UserContactInformation.FirmCompanyId != null)
                    {
                        contactData.UserContactExtendedData.FirmCompanyId = person.UserContactInformation.FirmCompanyId.ToString();
                    }
                }
                contactData.CompanyName = person.CompanyName;
                if (person.FirmContactInformation.SourceFolderInternal != null)
                {
                    contactData.FirmContactExtendedData.SourceFolderId = person.FirmContactInformation.SourceFolderInternal.Id.ToString();
                }
                BuildMyKnowsRelationshipTransport(person, contactData);
                if (person.FirmContactInformation.Flags != null)
                {
                    // Each flag is converted by a new FlagBuilder keyed to the person's Id. The
                    // target list is created on the first flag only, so an empty Flags collection
                    // leaves FirmContactExtendedData.Flags as it was.
                    foreach (Flag flag in person.FirmContactInformation.Flags)
                    {
                        FlagBuilder flagBuilder = new FlagBuilder();
                        FlagData flagData = flagBuilder.BuildTransportObject(flag, person.Id);

                        if(contactData.FirmContactExtendedData.Flags == null)
                        {
                            contactData.FirmContactExtendedData.Flags = new List<FlagData>();
                        }
                        contactData.FirmContactExtendedData.Flags.Add(flagData);
                    }
                }
            }
            else
            {
                // Any other scope sends only the company name.
                contactData.CompanyName = person.CompanyName;
            }
            // Person doesn't require company anymore
            contactData.ContactEntityType = ContactEntityTypeIndicator.Person.ToString();
            SetContactListItemsForTransportObject(contact, contactData);
        }
        #endregion

        /// <summary>
        /// Factory hook that gives the base builder a Person to populate.
        /// </summary>
        protected override Contact CreateContactObject()
        {
            return new Person();
        }
    }
}
