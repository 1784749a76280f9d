/*
 * Numbering choices -1 to 1; the default 0 is SkipFirstPage, and upper-case names alias all three.
 */
namespace SoldeTo.Common
{
    public enum TOCPageNumbering
    {
        AllPages = -1,
        SkipFirstPage = 0,
        NoPageNumbering = 1,
        EVERY_PAGE = AllPages,
        SKIP_FIRST_PAGE = SkipFirstPage,
        NONE = NoPageNumbering
    }
}
