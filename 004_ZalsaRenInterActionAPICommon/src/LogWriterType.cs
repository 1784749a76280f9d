namespace ZalsaRen.InterAction.API.Common
{
    /// <summary>
    /// Selects where API log entries go; zero, the default, is the database log.
    /// </summary>
    public enum LogWriterType
    { 
        /// <summary>
        /// Writes to the Log in the Database; *.FIL_LOG.
        /// </summary>
        DatabaseLog = 0, 

        /// <summary>
        /// Writes to a text file.
        /// </summary>
        /// <remarks>
        ///  Requires .Net 2.0 or higher.
        /// </remarks>
        TextLog = 1
    }
}
