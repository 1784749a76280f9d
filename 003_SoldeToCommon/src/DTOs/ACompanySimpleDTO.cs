/*
 * Plain data carrier with settable properties and no logic; callers fill and read its fields
 * directly, and any string may be left null.
 */
namespace SoldeTo.Common.DTOs
{
    /// <summary>
    /// A company flattened with one of its addresses, as filled into the letterhead.
    /// </summary>
    public class ACompanySimpleDTO
    {
        public int Id { get; set; }
        public string CompanyName { get; set; }
        public string Description { get; set; }
        public string Tagline { get; set; }
        public string CompanyWebsite { get; set; }
        public string CompanyPhone { get; set; }
        public string CompanyFax { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Nullable, so a company without a default location holds null here rather than an id of
        /// 0.
        /// </summary>
        public int? DefaultLocationId { get; set; }
    }
}
