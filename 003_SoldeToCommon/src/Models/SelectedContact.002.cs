using System.Collections.Generic;
using SoldeTo.Common.DTOs;

namespace SoldeTo.Common.Models
{
    /// <summary>
    /// The add-in's side of a chosen contact: who it is, where it came from (and its ids there)
    /// and the addresses to write.
    /// </summary>
    public partial class SelectedContact
    {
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
        public bool IsSelected { get; set; }
        public string EntryId { get; set; }
        public string SecondEntryId { get; set; }
        public string StoreId { get; set; }
        public ContactSearchTab Source { get; set; }
        public bool UseAlternateAddress { get; set; }
    }
}
