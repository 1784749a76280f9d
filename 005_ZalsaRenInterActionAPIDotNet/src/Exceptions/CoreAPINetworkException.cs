/*
 * Network-level core API exception carrying a numeric ErrorCode that only its constructors can
 * set. The one-argument form passes a null message.
 */
using System;

namespace ZalsaRen.InterAction.API.DotNet.Exceptions
{
    public class CoreAPINetworkException : CoreAPIException
    {
        public static readonly int UnableToConnectToDb = 1006;

        public CoreAPINetworkException(int errorCode) : base(null, null)
        {
            ErrorCode = errorCode;
        }

        public CoreAPINetworkException(int errorCode, String errorMessage) : base(errorMessage, null)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }
}
