/*
 * Lists contact search tabs; GraphAPI's explicit 3 matches its implicit position.
 */
namespace SoldeTo.Common
{
    public enum ContactSearchTab
    {
        Local,
        Outlook,
        InterAction,
        GraphAPI = 3
    }
}
