/*
 * Insert positions: at the beginning, at the cursor, or at the end.
 */
namespace SoldeTo
{
    public enum PositionEnum
    {
        InsertAtBeginning,
        InsertAtCursor,
        InsertAtEnd
    }
}
