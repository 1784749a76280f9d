// Stands in for the core's ContactDirector (ZalsaRen.InterAction.API.Core.Directors): contacts held in
// memory by id, so that what one call adds the next one finds.
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public ContactDirector ContactDirector => new ContactDirector(m_Request);
    }

    public partial class ContactDirector
    {
        internal static readonly ModelStore<ContactModel> Contacts = new ModelStore<ContactModel>(10000);

        private readonly CoreRequest m_Request;

        public ContactDirector(CoreRequest request)
        {
            m_Request = request;
        }

        /// <summary>The contact with its names only; null when there is none.</summary>
        public ContactModel FindContactLiteById(DomainId contactId)
        {
            ContactModel contact = Contacts.Get(contactId);
            return contact == null ? null : new ContactModel
            {
                Id = contact.Id,
                FirstName = contact.FirstName,
                LastName = contact.LastName,
                CompanyName = contact.CompanyName,
                DisplayName = contact.DisplayName,
                ContactEntityType = contact.ContactEntityType
            };
        }
    }
}
