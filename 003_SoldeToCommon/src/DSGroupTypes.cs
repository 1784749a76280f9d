namespace SoldeTo.Common
{
    public enum DSGroupTypes
    {
        /// <summary>
        /// Other is zero, so an unset value reads as Other.
        /// </summary>
        Other,
        Recipient,
        CC,
        BCC
    }
}
