/*
 * A plain data holder with no behaviour. Its list properties start empty rather than null, so
 * callers can add to them at once.
 */
using System.Collections.Generic;
using SoldeTo.Common.DTOs;

namespace SoldeTo.Common.Models
{
    /// <summary>
    /// A contact picked as a recipient: who it is, where it came from (and its ids there) and the
    /// addresses to write.
    /// </summary>
    public class SelectedContact
    {
        /// <summary>
        /// Kept apart from FullName; nothing here derives one from the other.
        /// </summary>
        public string DispayName { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public List<ACompanyDTO> Companies { get; set; } = new List<ACompanyDTO>();
        public List<AContactInformationDTO> ContactInformations { get; set; } = new List<AContactInformationDTO>();
        public int Id { get; set; }
        public string Prefix { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }
        public string FullName { get; set; }
        public string JobTitle { get; set; }
        public string Department { get; set; }
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public List<AuthorAddressDTO> Addresses { get; set; } = new List<AuthorAddressDTO>();
        /// <summary>
        /// Setting this raises no change notification, because the class does not derive from
        /// ViewModelBase.
        /// </summary>
        public bool IsSelected { get; set; }
        public string EntryId { get; set; }
        public string SecondEntryId { get; set; }
        public string StoreId { get; set; }
        /// <summary>
        /// The contact search tab the contact was found in.
        /// </summary>
        public ContactSearchTab Source { get; set; }
        public bool UseAlternateAddress { get; set; }
    }
}
