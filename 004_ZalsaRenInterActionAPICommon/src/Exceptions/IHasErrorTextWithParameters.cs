/*
 * Exposes an error code together with the parameter values that go with its error text.
 */
namespace ZalsaRen.InterAction.API.Common.Exceptions
{
    public interface IHasErrorTextWithParameters
    {
        int ErrorCode { get; }
        object[] Parameters { get; }
    }
}
