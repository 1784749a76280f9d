/*
 * Contact ownership: Own at 0, the default, and Shared at 1.
 */
namespace SoldeTo.Common
{
    public enum OutlookContactType
    {
        Own = 0,
        Shared = 1,
    }
}
