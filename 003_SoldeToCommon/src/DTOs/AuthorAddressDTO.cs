namespace SoldeTo.Common.DTOs
{
    /// <summary>
    /// An office address (location) of a company or author.
    /// </summary>
    public partial class AuthorAddressDTO
    {
        public int Id { get; set; }
        public bool IsDefault { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
    }
}
