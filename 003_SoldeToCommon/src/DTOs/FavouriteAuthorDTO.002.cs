namespace SoldeTo.Common.DTOs
{
    public partial class FavouriteAuthorDTO
    {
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
