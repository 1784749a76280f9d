namespace SoldeTo.Util
{
    /// <summary>
    /// An entry of a ribbon style menu: a style button or a separator.
    /// </summary>
    public interface ICustomStyle
    {
    }
}
