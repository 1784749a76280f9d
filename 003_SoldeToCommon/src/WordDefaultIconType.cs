/*
 * Icon kinds 0 to 3; four aliases all equal Error at 3.
 */
namespace SoldeTo.Common
{
    public enum WordDefaultIconType
    {
        Information,
        Question,
        Warning,
        Error,
        Critical = Error,
        ErrorIcon = Error,
        ERROR = Error,
        Stop = Error
    }
}
