namespace SoldeTo.Common
{
    /// <summary>
    /// A name read from a recipient line: its title (Mr., Dr., ...), first and last name.
    /// </summary>
    public class UserFullName
    {
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
