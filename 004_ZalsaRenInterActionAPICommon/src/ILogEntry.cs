using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common
{
	/// <summary>
	/// Event to Write to Log File
	/// </summary>
	public interface ILogEntry
	{

		/// <summary>
		/// A Reference ID to the Calling Application
		/// </summary>
		DomainId ApplicationId { get; set; }

		/// <summary>
		/// Event Level
		/// </summary>
		LogLevel Level { get; set; }

		/// <summary>
		/// As defined by Client Application User
		/// </summary>
		string Category { get; set; }

		/// <summary>
		/// Database or RPC Call
		/// </summary>
		LogAction Action { get; set; }

		/// <summary>
		/// Autonumber Identifier
		/// </summary>
		/// <remarks>
		/// Used for correlating Database or RPC Calls
		/// </remarks>
		string GroupId { get; set; }

		/// <summary>
		/// Implemented in .Net
		/// </summary>
		string ClassName { get; set; }

		/// <summary>
		/// Implemented in .Net
		/// </summary>
		string MethodName { get; set; }

		/// <summary>
		/// The machine where the logging client runs, which may differ from HostMachine.
		/// </summary>
		string ClientMachine { get; set; }

		/// <summary>
		/// The machine hosting the server side of the call.
		/// </summary>
		string HostMachine { get; set; }

		/// <summary>
		/// The Error Message.
		/// </summary>
		string LogMessage { get; set; }

		/// <summary>
		/// Implemented in .Net
		/// </summary>
		string StackTrace { get; set; }

		/// <summary>
		/// The Reference ID for the User
		/// </summary>
		DomainId UserId { get; set; }

		/// <summary>
		/// Implemented in .Net
		/// </summary>
		int ThreadId { get; set; }

		/// <summary>
		/// The DateTime in UTC format.
		/// </summary>
		/// <remarks>
		/// An uses of a non nullable date in null form may potentially cause a runtime crash.
		/// </remarks>
		DateTime? CreateDateTime { get; set; }

		/// <summary>
		/// A read-only text form of CreateDateTime. Implementations must handle a null
		/// CreateDateTime, which the remarks above warn against treating as a non-nullable date.
		/// </summary>
		string CreateDateTimeString { get; }
	}
}
