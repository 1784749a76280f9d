/*
 * Exposes only an integer error code, with no parameters.
 */
namespace ZalsaRen.InterAction.API.Common.Exceptions
{
    public interface IHasSimpleErrorText
    {
        int ErrorCode { get; }
    }
}
