/*
 * Takes log entries one at a time and writes them out.
 */
namespace ZalsaRen.InterAction.API.Common
{
    public interface IAPILogWriter
    {
        void WriteLogEntry(ILogEntry logEntry);
	}
}
