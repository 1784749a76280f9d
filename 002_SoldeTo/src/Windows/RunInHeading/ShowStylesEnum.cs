/*
 * Style filter: show all styles, only defined ones, or only undefined ones.
 */
namespace SoldeTo.Windows.RunInHeading
{
    public enum ShowStylesEnum
    {
        All,
        Defined,
        Undefined
    }
}
