/*
 * Logs an error message tagged with the class and method names it came from.
 */
namespace ZalsaRen.InterAction.API.Common.Logging
{
    public interface ILogShim
    {
        void LogError(string className, string methodName, string message);
    }
}
