/*
 * Four TOC style switches: bold, all caps, and space before or after.
 */
namespace SoldeTo
{
    public enum TocStyleSwitchType
    {
        Bold,
        AllCaps,
        Space12Before,
        Space12After
    }
}
