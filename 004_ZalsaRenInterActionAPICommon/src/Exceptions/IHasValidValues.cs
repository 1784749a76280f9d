/*
 * Exposes the valid values as an untyped object array.
 */
namespace ZalsaRen.InterAction.API.Common.Exceptions
{
    public interface IHasValidValues
    {
        object[] ValidValues { get; }
    }
}
