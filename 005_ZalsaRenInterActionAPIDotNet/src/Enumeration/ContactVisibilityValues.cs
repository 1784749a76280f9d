namespace ZalsaRen.InterAction.API.DotNet.Enumeration
{
    /// <summary>
    /// Contact visibility settings.
    /// </summary>
    public enum ContactVisibilityValues
    {
        /// <summary>
        /// Personal contacts used to be visiblity = 1 or p, but is now managed on the client side.
        /// Only user-personal contacts will be created with this value.
        /// </summary>
        Personal,

        /// <summary>
        /// Conventional confidential visibility.
        /// </summary>
        Confidential,

        /// <summary>
        /// Conventional shared visibility.
        /// </summary>
        Business,

        /// <summary>
        /// Unknown contact on the client side.
        /// </summary>
        Unknown
    }
}
