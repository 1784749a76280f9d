/*
 * Three contact-source choices; Default and Outlook are aliases of OutlookOnly.
 */
namespace SoldeTo
{
    public enum ContactSearchSources
    {
        OutlookOnly,
        OutlookAndInterAction,
        InterActionOnly,
        Default = OutlookOnly,
        Outlook = OutlookOnly
    }
}
