/*
 * Three cover page kinds: multi-party, window and firm custom.
 */
namespace SoldeTo
{
    public enum CoverPageType
    {
        MultiParty,
        Window,
        FirmCustom
    }
}
