/*
 * Enumerates the two outcomes a button event can report: OK or Cancel.
 */
namespace SoldeTo.Common
{
    public enum ButtonEventType
    {
        OK,
        Cancel
    }
}
