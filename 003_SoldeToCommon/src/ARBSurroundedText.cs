/*
 * Two positions, Before and After; no member holds the default value 0.
 */
namespace SoldeTo.Common
{
    public enum ARBSurroundedText
    {
        Before = 1,
        After = 2
    }
}
