using System.Collections.Generic;
using SoldeTo.Common.DTOs;

namespace SoldeTo.Common.Models
{
    /// <summary>
    /// A contact picked as a recipient.
    /// </summary>
    public class SelectedContact
    {
        public string DispayName { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public List<ACompanyDTO> Companies { get; set; } = new List<ACompanyDTO>();
        public List<AContactInformationDTO> ContactInformations { get; set; } = new List<AContactInformationDTO>();
    }
}
