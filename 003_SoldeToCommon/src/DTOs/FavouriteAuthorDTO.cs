namespace SoldeTo.Common.DTOs
{
    /// <summary>
    /// An author the user marked as favourite, with the company and office chosen for them.
    /// </summary>
    public class FavouriteAuthorDTO
    {
        public int Id { get; set; }
        public int? CurrentACompanyId { get; set; }
        public int? OfficeLocationId { get; set; }

        /// <summary>
        /// The language chosen for the favourite (an Office language id), if any.
        /// </summary>
        public int? LanguageId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string JobTitle { get; set; }
        public string Company { get; set; }
    }
}
