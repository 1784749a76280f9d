using System;
using System.Text;
using System.ComponentModel;
using System.Diagnostics;

using Interface.Foundation.Common.VersionSpecificStartupOperations;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.VersionSpecificStartupOperations
{
	/// <summary>
	/// Starts the program named by the operation. OperationData3 is the folder, OperationData1 is
	/// the executable name and OperationData2 is the arguments.
	/// </summary>
	public class ServerAPIExecuteProgramBehavior : ServerAPIBehavior
	{

		public ServerAPIExecuteProgramBehavior(IVersionSpecificStartupOperation operation)
			: base(operation)
		{
		}

		public override void Execute()
		{
			StringBuilder sb = new StringBuilder();

			if (Operation.OperationData3 != null)
			{
				//path not complete x: isn't a valid path to CreateProcess
				//Documentation for Process.Start says we should be using back slashes
				if(Operation.OperationData3.Length > 0 && !Operation.OperationData3.EndsWith("\\"))
				{
					Operation.OperationData3 = Operation.OperationData3 + "\\";
				}
				
				sb.Append(Operation.OperationData3);
			}
			
			// The executable name is required. Without it the operation throws before any process
			// is attempted.
			if (!String.IsNullOrEmpty(Operation.OperationData1))
			{
				// append the exe to be executed
				sb.Append(Operation.OperationData1);
			}
			else
			{
				// throw if a program/executable is not supplied in the operation
				throw new SimpleErrorCodeException(ErrorCode.APIVSSOExecuteProgramNullOperation);
			}

			try
			{
				// start the executable
				var startInfo = new ProcessStartInfo(sb.ToString(), Operation.OperationData2);
				// Only Win32Exception, raised when the process cannot start, is translated. Other
				// exceptions pass through unchanged.
				Process.Start(startInfo);
			}
			catch (Win32Exception e)
			{
				// throw an error if the process could not be started.
				throw new SimpleErrorCodeException(ErrorCode.CouldNotStartProcessForVSSOOperation, e);
			}
		}
	}
}
