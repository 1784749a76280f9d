namespace SoldeTo.Common
{
    public static partial class BaseUtils
    {
        /// <summary>
        /// Set while a letterhead goes in, a change that is not to be undone piecemeal.
        /// </summary>
        public static bool UndoNotAllowed { get; set; }
    }
}
