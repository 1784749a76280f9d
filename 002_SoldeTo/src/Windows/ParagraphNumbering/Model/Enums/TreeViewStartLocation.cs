/*
 * Starting location choices for a tree view: firm, synced, last used, favourite.
 */
namespace SoldeTo.Windows.ParagraphNumbering.Model.Enums
{
    public enum TreeViewStartLocation
    {
        FIRM,
        SYNCED,
        LAST_USED,
        FAVOURITE
    }
}
