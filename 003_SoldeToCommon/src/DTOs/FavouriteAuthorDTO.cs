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
    }
}
