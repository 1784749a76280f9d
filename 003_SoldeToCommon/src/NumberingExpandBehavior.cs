/*
 * Expand or collapse choices 0 to 2; upper-case names alias two of them.
 */
namespace SoldeTo.Common
{
    public enum NumberingExpandBehavior
    {
        ExpandAll = 0,
        ExpandDefault = 1,
        CollapseAll = 2,
        COLLAPSE_ALL = CollapseAll,
        EXPAND_ALL = ExpandAll
    }
}
