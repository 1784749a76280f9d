/*
 * Recipient layouts 0 to 2: single row, multiple rows or no job title.
 */
namespace SoldeTo.Common
{
    public enum RecipientType
    {
        SingleRow = 0,
        MultiRow = 1,
        NoJobTitle = 2,
    }
}
