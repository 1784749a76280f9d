namespace SoldeTo.VSTOAuthor
{
    /// <summary>
    /// The company, office and language chosen for the current author among the favourites; each
    /// null when not chosen.
    /// </summary>
    public class CurrentAuthorSettings
    {
        public int? CompanyId { get; set; }
        public int? LocationId { get; set; }
        public int? LanguageId { get; set; }
    }
}
