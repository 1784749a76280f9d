/*
 * Checks manager method arguments and throws a DotNetAPIException carrying the null-parameter
 * error code when any passed value is null.
 */
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// ManagerArgumentValidator is a utility class used to validate method arguments
    /// </summary>
    internal static class ManagerArgumentValidator
    {
        internal static void ValidateArguments(params object[] values)
        {
            foreach(var value in values)
            {
                // Stops at the first null value, so later values go unchecked; a call with no
                // arguments passes.
                if (value == null)
                    throw new DotNetAPIException(ErrorCode.DotNetNullManagerMethodParameter, ErrorCode.GetMeaning(ErrorCode.DotNetNullManagerMethodParameter));
            }
            
        }
    }
}
