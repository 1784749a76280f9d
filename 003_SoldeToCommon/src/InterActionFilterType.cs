/*
 * Four filter fields numbered implicitly 0 to 3 in declaration order.
 */
namespace SoldeTo.Common
{
    public enum InterActionFilterType
    {
        LastName,
        FirstName,
        CompanyName,
        LastNameAndFirstName
    }
}
