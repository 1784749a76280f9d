/*
 * Choices when a data-fill file already exists: overwrite, add, rename or cancel.
 */
namespace SoldeTo.Windows.WordDa
{
    public enum DataFillFileExistsResult
    {
        Overwrite,
        Add,
        Rename,
        Cancel
    }
}
