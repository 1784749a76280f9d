using System.Collections.Generic;

namespace SoldeTo.Common.DTOs
{
    /// <summary>
    /// An author as the web API returns it, with contact details and the company worked out for
    /// the document.
    /// </summary>
    public class AuthorWithPathsDTO
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Initials { get; set; }
        public List<AContactInformationDTO> ContactInformations { get; set; }
        public ACompanySimpleDTO CurrentCompany { get; set; }
    }
}
