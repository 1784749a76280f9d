namespace SoldeTo.Common.Models
{
    /// <summary>
    /// One help video of a category.
    /// </summary>
    public class HelpVideo
    {
    }
}
