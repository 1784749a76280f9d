/*
 * Address kinds 0 to 3 with 0 as None; Work aliases Business.
 */
namespace SoldeTo.Common
{
    public enum MailingAddress
    {
        None = 0,
        Business = 1,
        Home = 2,
        Other = 3,
        Work = Business
    }
}
