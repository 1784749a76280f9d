namespace ZalsaRen.InterAction.API.DotNet
{
    internal static class StringExtensions
    {
        /// <summary>
        /// The string itself, or an empty string for null.
        /// </summary>
        internal static string GetNonNull(this string value)
        {
            return value ?? string.Empty;
        }
    }
}
