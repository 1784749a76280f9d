namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Common.Enumeration.Data;
    using ZalsaRen.InterAction.API.DotNet.Configuration;
    using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
    using ZalsaRen.InterAction.API.Transport.Objects;

    /// <summary>
    /// Builds unknown contacts, which are neither person nor company; it adds company name, name
    /// parts and scope-dependent extended data on top of the shared contact mapping.
    /// </summary>
    internal class UnknownContactBuilder : ContactBuilder
    {
        public override void BuildDomainObject(Contact contact, ContactData contactData)
        {
            // Set before calling the base so the helpers below and the base read the same incoming
            // message.
            this.CurrentContactData = contactData;

            base.BuildDomainObject(contact, contactData);

            // The cast holds only because CreateContactObject returns an UnknownContact; any other
            // Contact throws InvalidCastException here.
            UnknownContact unknown = (UnknownContact)contact;
            this.SetCalculatedFields(unknown);
            this.SetContactListItemsForDomainObject(unknown);

            unknown.CompanyName = this.CurrentContactData.CompanyName;
            unknown.FirstName = contactData.FirstName;
            unknown.JobTitle = contactData.JobTitle;
            unknown.AssistantName = contactData.AssistantName;
            unknown.Department = contactData.Department;
            unknown.MiddleName = contactData.MiddleName;
            unknown.Suffix = contactData.Suffix;
            unknown.Title = contactData.Title;
            unknown.GoesBy = contactData.GoesBy;
            // Scope is compared as the enum's name string, so the transport value must match that
            // spelling exactly. Only an exact "Firm" scope takes this branch, as for persons and
            // companies; any other value is handled as a user contact.
            if (contactData.UserFirmScope == UserFirmScopeIndicator.Firm.ToString())
            {
                // Firm data may come without firm extended data; the relationship and language
                // builders run only when it is present.
                if (this.CurrentContactData.FirmContactExtendedData != null)
                {
                    this.BuildMyKnowsRelationshipDomain(unknown, contactData);
                    this.BuildAlternateLanguageVersionsDomain(unknown, contactData);
                }

                // Marked loaded after the name fields are copied above, so those assignments are
                // not tracked as pending edits.
                unknown.MarkLoaded();
            }
            else
            {
                // To make sure to always load the UserContactExtendedData of a user contact

                if (!string.IsNullOrEmpty(contactData.UserContactExtendedData.AssociatedId) && LazyLoadStrategy.GetCurrentLazyLoadStrategyValue() == LazyLoadStrategy.LazyLoadOff)
                {
                    Company newFirm = new Company { Id = Interface.Foundation.Common.DomainId.Parse(contactData.UserContactExtendedData.AssociatedId) };
                    unknown.UserContactInformation.AssociatedFirmContact = newFirm;
                }

                this.BuildAlternateLanguageVersionsDomain(unknown, contactData);
                unknown.MarkLoaded();
                // Clears the pending action raised by populating user data during the build, so a
                // freshly loaded contact does not look changed.
                unknown.UserContactInformation.UserContactHelper.ResetPendingAction();
            }
        }

        public override ContactData BuildTransportObject(Contact source)
        {
            ContactData contactData = base.BuildTransportObject(source);
            return contactData;
        }

        public override ContactData BuildTransportObject(Contact contact, UserFirmScopeIndicator userFirmIndicator)
        {
            ContactData contactData = base.BuildTransportObject(contact, userFirmIndicator);
            // Only this overload adds the unknown-specific fields; the single-argument overload
            // returns the base mapping alone.
            this.BuildUnknownContactHelper(contactData, contact);
            return contactData;
        }

        private void BuildUnknownContactHelper(ContactData contactData, Contact contact)
        {
            UnknownContact unknown = (UnknownContact)contact;
            contactData.CompanyName = unknown.CompanyName;
            // Firm source folder and relationships are sent for Firm and Both scopes, as for
            // companies; a user scope has no firm block to carry them.
            if (contactData.UserFirmScope == UserFirmScopeIndicator.Firm.ToString() ||
                contactData.UserFirmScope == UserFirmScopeIndicator.Both.ToString())
            {
                if (unknown.FirmContactInformation.SourceFolderInternal != null)
                {
                    contactData.FirmContactExtendedData.SourceFolderId = unknown.FirmContactInformation.SourceFolderInternal.Id.ToString();
                }

                this.BuildMyKnowsRelationshipTransport(unknown, contactData);
            }

            // The entity type is always stamped Unknown, whatever the base builder wrote.
            contactData.ContactEntityType = ContactEntityTypeIndicator.Unknown.ToString();
            this.SetContactListItemsForTransportObject(contact, contactData);

            contactData.FirstName = unknown.FirstName;
            contactData.JobTitle = unknown.JobTitle;
            contactData.AssistantName = unknown.AssistantName;
            contactData.Department = unknown.Department;
            contactData.MiddleName = unknown.MiddleName;
            contactData.Suffix = unknown.Suffix;
            contactData.Title = unknown.Title;
            contactData.GoesBy = unknown.GoesBy;
        }

        protected override Contact CreateContactObject()
        {
            return new UnknownContact();
        }
    }
}
