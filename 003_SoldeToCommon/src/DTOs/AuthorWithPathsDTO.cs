/*
 * Carries one author or contact as the web API and the contact sources return it: names, contact
 * details, companies and addresses. ToAuthorDTO reduces it to the short form used in lists of
 * authors.
 */
using System.Collections.Generic;

namespace SoldeTo.Common.DTOs
{
    /// <summary>
    /// An author or contact as the web API and the contact sources give it, with contact details and
    /// the company worked out for the document.
    /// </summary>
    public class AuthorWithPathsDTO
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Initials { get; set; }
        /// <summary>
        /// Unlike the company and address lists below, this list has no initializer, so it stays
        /// null until it is set.
        /// </summary>
        public List<AContactInformationDTO> ContactInformations { get; set; }
        public ACompanySimpleDTO CurrentCompany { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public string FullName { get; set; }
        public string JobTitle { get; set; }
        public string Department { get; set; }
        public string CompanyName { get; set; }
        public List<ACompanyDTO> Companies { get; set; } = new List<ACompanyDTO>();
        public List<AuthorAddressDTO> Addresses { get; set; } = new List<AuthorAddressDTO>();
        public List<AuthorAddressDTO> AlternateAddresses { get; set; } = new List<AuthorAddressDTO>();
        public string DefaultClosing { get; set; }
        public string LawyerNumber { get; set; }
        public string EntryId { get; set; }
        public string SecondEntryId { get; set; }
        public string StoreId { get; set; }

        /// <summary>
        /// Copies only the id, names and job title, and IsFavorite stays false. DisplayName falls
        /// back to first and last name when FullName is blank, so FirstName "Ann" with a null
        /// LastName gives "Ann" once the trailing space is trimmed.
        /// </summary>
        public AuthorDTO ToAuthorDTO()
        {
            return new AuthorDTO
            {
                Id = Id,
                FirstName = FirstName,
                LastName = LastName,
                FullName = FullName,
                DisplayName = string.IsNullOrWhiteSpace(FullName) ? (FirstName + " " + LastName).Trim() : FullName,
                JobTitle = JobTitle,
            };
        }
    }
}
