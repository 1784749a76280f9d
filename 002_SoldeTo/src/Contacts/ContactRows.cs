namespace SoldeTo.Common.Models
{
    /// <summary>
    /// A row of the contact picker listing the firm's own authors.
    /// </summary>
    public class LocalContact
    {
        public int Id { get; set; }
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string JobTitle { get; set; }
    }

    /// <summary>
    /// A row of the contact picker listing mail-client (or Graph) contacts, found again by their
    /// entry and store ids.
    /// </summary>
    public class OutlookContact
    {
        public string EntryId { get; set; }
        public string SecondEntryId { get; set; }
        public string StoreId { get; set; }
        public string FullName { get; set; }
        public string CompanyName { get; set; }
        public string JobTitle { get; set; }
    }

    /// <summary>
    /// A row of the contact picker listing relationship-management contacts.
    /// </summary>
    public class InterActionContact
    {
        public string Id { get; set; }
        public string FullName { get; set; }
        public string CompanyName { get; set; }
        public string JobTitle { get; set; }
    }
}
