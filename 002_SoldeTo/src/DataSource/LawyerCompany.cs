using System.Collections.Generic;

namespace SoldeTo.DataSource
{
    /// <summary>
    /// A law firm acting on the loaded matter: its address, its lawyers and the parties it acts
    /// for, by party title.
    /// </summary>
    public class LawyerCompany
    {
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string PostalCode { get; set; }
        public bool? SelfRepresented { get; set; }
        public bool? Herein { get; set; }
        public List<Lawyer> Lawyers { get; set; }
        public Dictionary<string, List<string>> PartyNames { get; set; }
        public List<string> PartyTitles { get; set; }
        public List<int> PartyNumbers { get; set; }
        public LawyerCompany NextCompany { get; set; }
    }

    /// <summary>
    /// A lawyer of a firm on the matter, with the law society number and contact details written
    /// into court forms.
    /// </summary>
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
