namespace SoldeTo.Common.Models
{
    /// <summary>
    /// One help video of a category.
    /// </summary>
    public class HelpVideo
    {
        public string Title { get; set; }
        public string Folder { get; set; }
        public int? OperationType { get; set; }
    }
}
