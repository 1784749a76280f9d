namespace SoldeTo.Common.DTOs
{
    /// <summary>
    /// An author as listed for choosing: name, title and whether the user marked them favourite.
    /// </summary>
    public class AuthorDTO
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string DisplayName { get; set; }
        public string JobTitle { get; set; }
        public bool IsFavorite { get; set; }
    }
}
