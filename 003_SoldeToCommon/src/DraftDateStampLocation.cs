/*
 * Stamp positions 0 to 2, each with a Margin-suffixed alias of equal value.
 */
namespace SoldeTo.Common
{
    public enum DraftDateStampLocation
    {
        Top = 0,
        Left = 1,
        Right = 2,
        LeftMargin = Left,
        RightMargin = Right,
        TopMargin = Top
    }
}
