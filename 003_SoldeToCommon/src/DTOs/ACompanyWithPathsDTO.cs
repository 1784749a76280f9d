using System.Collections.Generic;

namespace SoldeTo.Common.DTOs
{
    /// <summary>
    /// A company with its addresses.
    /// </summary>
    public class ACompanyWithPathsDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Tagline { get; set; }
        public string Website { get; set; }
        public List<AuthorAddressDTO> Addresses { get; set; } = new List<AuthorAddressDTO>();
    }

    /// <summary>
    /// A company in a list, the default one marked.
    /// </summary>
    public class ACompanyDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsDefault { get; set; }
    }
}
