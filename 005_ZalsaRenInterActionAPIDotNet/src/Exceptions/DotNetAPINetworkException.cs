/*
 * Network failure exception that passes a numeric error code and text to the DotNetAPIException
 * base; the parameterless form defaults to code 1007 with its matching resource text.
 */
using System;
using ZalsaRen.InterAction.API.DotNet.Properties;

namespace ZalsaRen.InterAction.API.DotNet.Exceptions
{
    public class DotNetAPINetworkException : DotNetAPIException
    {
        public static readonly int UnableToConnectToApiServer = 1007;
        public static readonly int ClientServerSecurityNegotiation = 1008;
        public static readonly int CrossDomainClientServer = 1009;

        public DotNetAPINetworkException()
            : base(UnableToConnectToApiServer, Resources.UnableToConnectToApiServer)
        {
        }

        /// <summary>
        /// Internal, so only this assembly can set a code without an inner exception.
        /// </summary>
        internal DotNetAPINetworkException(int errorCode, string errorText)
            : base(errorCode, errorText)
        {
        }

        public DotNetAPINetworkException(int errorCode, string errorText, Exception exc) : base(errorCode, errorText, exc)
        {
        }
    }
}
