using System;

namespace SoldeTo.Windows.Inform
{
    /// <summary>
    /// A party of the loaded matter as offered for service of a court form: who it is, who
    /// represents it, and when and how it was served.
    /// </summary>
    public class Party
    {
        public int EN_Key { get; set; }
        public short PartyNo { get; set; }
        public string PartyNoStr => PartyNo > 0 ? PartyNo.ToString() : string.Empty;
        public string Name { get; set; }
        public string Role { get; set; }
        public string RoleCode { get; set; }
        public bool IsClient { get; set; }
        public bool IsRepRole { get; set; }
        public int Rep { get; set; }
        public int Rep1 { get; set; }
        public int Rep2 { get; set; }
        public int Rep3 { get; set; }
        public int Rep4 { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string Lawyers { get; set; }
        public Party Lawyer { get; set; }
        public bool Use { get; set; }
        public DateTime? DateOfService { get; set; }
        public string Time { get; set; }
        public string Service { get; set; }
    }
}
