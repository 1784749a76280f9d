namespace ZalsaRen.InterAction.API.DotNet.Enumeration
{
    /// <summary>
    /// The Enumeration of available paging mode.
    /// </summary>
    public enum PagingMode
    {
        /// <summary>
        /// The usual paging to return maximum 250 rows.
        /// </summary>
        StandardPaging,

        /// <summary>
        /// No paging to return all matched rows.
        /// </summary>
        NoPaging
    }
}
