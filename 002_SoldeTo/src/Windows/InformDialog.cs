namespace SoldeTo.Windows
{
    /// <summary>
    /// The court-form choices of the session.
    /// </summary>
    public partial class InformDialog
    {
        /// <summary>
        /// The collection of court forms in use (for example "Federal Tax Court"), which decides
        /// the party titles.
        /// </summary>
        public static string CurrentFormCollection { get; set; }
    }
}
