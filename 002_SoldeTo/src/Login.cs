using SoldeTo.Common;

namespace SoldeTo
{
    /// <summary>
    /// The licence gate in front of the ribbon commands.
    /// </summary>
    public static class Login
    {
        public static string VelvirenKeyFolder => ConfigSettings.VelvirenKeyFolder;

        /// <summary>
        /// Null when the licence check or sign-in is refused; the caller then aborts the command.
        /// </summary>
        public static int? AssureLogin(OperationType operationType)
        {
            return AdminPanelWebApi.AssureLogin(operationType);
        }
    }
}
