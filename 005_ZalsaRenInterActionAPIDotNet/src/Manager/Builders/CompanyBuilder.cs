/*
 * Builds Company domain objects from ContactData and back, adding company fields on top of the
 * shared contact handling in ContactBuilder. When building the domain object, the record is stored
 * in CurrentContactData before the base build runs, and the contact's scope then decides which
 * extended data is read: Firm scope reads FirmContactExtendedData, any other scope reads
 * UserContactExtendedData. The transport direction adds company fields only in the overload that
 * takes a UserFirmScopeIndicator, and CreateContactObject overrides the base factory to return a
 * Company.
 */
using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Configuration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class CompanyBuilder : ContactBuilder
    {
        public override void BuildDomainObject(Contact contact, ContactData contactData)
        {
            // Stored before the base call; the rest of this method reads the record through
            // CurrentContactData.
            CurrentContactData = contactData;
            base.BuildDomainObject(contact, contactData);

            // The cast requires the contact passed in to be a Company; any other Contact type
            // throws InvalidCastException.
            var company = (Company) contact;

            SetCalculatedFields(company);
            SetContactListItemsForDomainObject(company);

            company.CompanyName = CurrentContactData.CompanyName;

            // Scope is compared as the enum name string, and only Firm takes this branch, so Both
            // or any other value goes to the user branch.
            if (contactData.UserFirmScope == UserFirmScopeIndicator.Firm.ToString())
            {
                // Without firm extended data, the also-known-as name, knows relationships and
                // alternate language versions are skipped, yet the company is still marked loaded
                // below.
                if (CurrentContactData.FirmContactExtendedData != null)
                {
                    company.CompanyAlsoKnownAs = CurrentContactData.FirmContactExtendedData.CompanyAlsoKnownAs;
                    BuildMyKnowsRelationshipDomain(company, contactData);
                    BuildAlternateLanguageVersionsDomain(company, contactData);
                }
                    
                company.MarkLoaded();

            }
            else
            {
                // The associated firm contact is attached only when an Id is present and lazy
                // loading is off, and then only as a stub Company holding just the parsed Id.
                if (!String.IsNullOrEmpty(contactData.UserContactExtendedData.AssociatedId) && LazyLoadStrategy.GetCurrentLazyLoadStrategyValue() ==
                                LazyLoadStrategy.LazyLoadOff)

                {
                    var company1 = new Company { Id = DomainId.Parse(contactData.UserContactExtendedData.AssociatedId) };
                    company.UserContactInformation.AssociatedFirmContact = company1;
                }
                BuildAlternateLanguageVersionsDomain(company, contactData);
                company.MarkLoaded();
                company.UserContactInformation.UserContactHelper.ResetPendingAction();
            }
         
        }

        /// <summary>
        /// Adds nothing to the base conversion; company fields are filled only by the overload that
        /// takes a UserFirmScopeIndicator.
        /// </summary>
        public override ContactData BuildTransportObject(Contact source)
        {
            var contactData = base.BuildTransportObject(source);
            return contactData;
        }

        public override ContactData BuildTransportObject(Contact contact, UserFirmScopeIndicator userFirmIndicator)
        {
            var contactData = base.BuildTransportObject(contact, userFirmIndicator);
           
            BuildCompanyHelper(contactData, contact);

            return contactData;
        }

        private void BuildCompanyHelper(ContactData contactData, Contact contact)
        {
            var company = (Company) contact;
            contactData.CompanyName = company.CompanyName;
            // Firm and Both scopes copy the firm-side fields: CompanyAlsoKnownAs into GoesBy, the
            // source folder Id as text when a folder is set, and the knows relationships.
            if (contactData.UserFirmScope == UserFirmScopeIndicator.Firm.ToString() ||
                contactData.UserFirmScope == UserFirmScopeIndicator.Both.ToString())
            {
                contactData.GoesBy = company.CompanyAlsoKnownAs;
                if (company.FirmContactInformation.SourceFolderInternal != null)
                {
                    contactData.FirmContactExtendedData.SourceFolderId = company.FirmContactInformation.SourceFolderInternal.Id.ToString();
                }
                BuildMyKnowsRelationshipTransport(company, contactData);
            }

            //BR 265650 has to be applied
            contactData.ContactEntityType = ContactEntityTypeIndicator.COMPANY.ToString();
            SetContactListItemsForTransportObject(contact, contactData);
        }

        protected override Contact CreateContactObject()
        {
            return new Company();
        }
    }
}
