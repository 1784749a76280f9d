using System;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common
{
	/// <summary>
	/// Read SessionToken again after Reauthenticate rather than caching it, because
	/// re-authentication retrieves a new token and a cached copy keeps the old session.
	/// Re-authentication always reuses the original AuthenticationMethod, so that value stays fixed
	/// for the life of the connection. ProxyUserId is String.Empty, not null, when no proxy has
	/// been accepted, so test for empty rather than for null.
	/// </summary>
	public interface IConnection
	{
		/// <summary>
		/// The current user's session token for interface with ZalsaRen InterAction.
		/// </summary>
		/// <remarks>
		/// The lifetime of this token depends on the authentication method used.
		///	For <see cref="AuthenticationType.NamePassword"/> this is the lifetime of the Connection.
		/// </remarks>
		string SessionToken { get; }

		/// <summary>
		/// Reauthenticate with the ZalsaRen InterAction application server using the authentication type used to create
		/// this Connection and the connection parameters stored in the <see cref="ConnectionSettings"/>.
		/// This will cause a new <see cref="SessionToken"/> to be retrieved from the authentication server.
		/// </summary>
		/// <remarks>
		/// This will be necessary either to reestablish a session after the ConnectionTimeOut has occurred or
		/// for applications that wish to use a long term connection and to begin a new session when the SessionToken expires.
		/// The <see cref="AuthenticationType"/> used for the re-authentication will be the <see cref="AuthenticationType"/>
		/// originally used to authenticate for this Connection.
		/// </remarks>
		void Reauthenticate();

		/// <summary>
		/// The authenticated user's UserName.
		/// </summary>
		string UserName { get; }

		/// <summary>
		/// The authentication mechanism used to connect to the server.
		/// </summary>
		AuthenticationType AuthenticationMethod { get; }

		/// <summary>
		/// The version of the underlying InterAction .Net API distributed as
		/// VersionNumber.Major.Minor.StatusWeek.ReleaseNumber where
		/// ReleaseNumber incrementally increases until the next version update.
		/// </summary>
		Version DotNetAPIVersion { get; }

		/// <summary>
		/// Retrieve the UserRefID for the "proxying" user when accepting a proxy.
		/// </summary>
		/// <remarks>
		/// This property will be <see cref="String.Empty"/> if a proxy has not been accepted.
		/// </remarks>
		string ProxyUserId { get; }

		/// <summary>
		/// The "billing" method for the API code (for example, IPM Billing Rule, LPM).
		/// </summary>
		string ReservedKeyCode { get; }

		/// <summary>
		/// The name of the package (or application) that is making use of the API.
		/// </summary>
		string CallerAppName { get; }
	}
}
