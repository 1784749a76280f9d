/*
 * Read-only contract giving a field's name and an order start position.
 */
namespace SoldeTo.Common.Models
{
    public interface IDataField
    {
        string Name { get; }
        int OrderRangeStartPosition { get; }
    }
}
