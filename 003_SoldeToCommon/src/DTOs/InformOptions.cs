namespace SoldeTo.Common.DTOs
{
    /// <summary>
    /// Court-form options of a document.
    /// </summary>
    public class InformOptions
    {
    }
}
