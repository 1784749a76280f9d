using System.Collections.Generic;

namespace SoldeTo.DataSource
{
    /// <summary>
    /// A firm acting for parties of the matter, with its lawyers and the parties it acts for,
    /// as read from the matter database for the other-lawyers block.
    /// </summary>
    public class LawyerCompany
    {
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string PostalCode { get; set; }
        public bool SelfRepresented { get; set; }
        public bool Herein { get; set; }
        public List<Lawyer> Lawyers { get; set; }
        /// <summary>Party names per party title.</summary>
        public Dictionary<string, List<string>> PartyNames { get; set; }
        public List<string> PartyTitles { get; set; }
        public List<int> PartyNumbers { get; set; }
        /// <summary>A further company written into the same block.</summary>
        public LawyerCompany NextCompany { get; set; }
    }

    public class Lawyer
    {
        public int LawyerEntityId { get; set; }
        public string FullName { get; set; }
        public string LSNr { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
    }
}
