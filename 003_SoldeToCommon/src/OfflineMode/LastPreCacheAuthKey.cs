/*
 * Three key states, none, same or different, valued 0 to 2.
 */
namespace SoldeTo.Common.OfflineMode
{
    public enum LastPreCacheAuthKey
    {
        NoAuthKey = 0,
        SameAuthKey = 1,
        DifferentAuthKey = 2
    }
}
