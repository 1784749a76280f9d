/*
 * Starts an external program described by a startup operation. OperationData3 gives an optional
 * directory, OperationData1 the executable and OperationData2 the arguments. A missing executable
 * and a Win32 start failure both surface as DotNetAPIException.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Interface.Foundation.Common.VersionSpecificStartupOperations;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Exceptions;

namespace ZalsaRen.InterAction.API.DotNet
{
    public class ClientAPIExecuteProgramBehavior : ClientAPIBehavior
    {
        public ClientAPIExecuteProgramBehavior(IVersionSpecificStartupOperation operation)
            : base(operation)
        {
        }

        public override void Execute()
        {
            StringBuilder sb = new StringBuilder();

            if (Operation.OperationData3 != null)
            {
                // Adds a trailing backslash so the directory and executable join cleanly: C:\Tools
                // plus run.exe gives C:\Tools\run.exe. The change is written back to the shared
                // operation, and it stays there even if the OperationData1 check below then
                // throws.
                if (!Operation.OperationData3.EndsWith("\\"))
                {
                    Operation.OperationData3 += "\\";
                }
                sb.Append(Operation.OperationData3);
            }

            if (!string.IsNullOrEmpty(Operation.OperationData1))
            {
                // The executable with any path is specified in the 1st operation data.
                sb.Append(Operation.OperationData1);
            }
            else
            {
                // 15712: API VSSO. If OData1 is empty, then throw exception for Api Version Specific Startup.
                throw new DotNetAPIException(ErrorCode.APIVSSOExecuteProgramNullOperation);
            }

            try
            {
                // Only Win32Exception is translated into DotNetAPIException. The started Process
                // is neither kept nor waited for.
                ProcessStartInfo processStartInfo = new ProcessStartInfo(sb.ToString(), Operation.OperationData2);
                Process.Start(processStartInfo);
            }
            catch (Win32Exception ex)
            {
                throw new DotNetAPIException(ErrorCode.CouldNotStartProcessForVSSOOperation, ErrorCode.GetMeaning(ErrorCode.CouldNotStartProcessForVSSOOperation), ex);
            }
        }
    }
}
