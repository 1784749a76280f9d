/*
 * Level scopes 0 to 3, each repeated by an upper-case alias.
 */
namespace SoldeTo.Common
{
    public enum TocLevelType
    {
        All = 0,
        Toc1 = 1,
        Toc2to9 = 2,
        None = 3,
        ALL = All,
        NONE = None,
        TOC1 = Toc1,
        TOC2_9 = Toc2to9
    }
}
