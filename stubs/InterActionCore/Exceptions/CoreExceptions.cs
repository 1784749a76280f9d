// Stands in for the core's exceptions (ZalsaRen.InterAction.API.Core.Exceptions) used by the server
// start-up and sign-in; codes and texts come from 004 ErrorCode.
using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;

namespace ZalsaRen.InterAction.API.Core.Exceptions
{
    public class InterActionServerException : InterActionCommonException
    {
        public InterActionServerException()
        {
        }

        public InterActionServerException(string message) : base(message)
        {
        }

        public InterActionServerException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class SimpleErrorCodeException : InterActionServerException, IHasSimpleErrorText
    {
        public SimpleErrorCodeException(int errorCode) : base(Common.ErrorCode.GetMeaning(errorCode))
        {
            ErrorCode = errorCode;
        }

        public SimpleErrorCodeException(int errorCode, Exception innerException) : base(Common.ErrorCode.GetMeaning(errorCode), innerException)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }

    public class AppDefaultValueNotSetException : SimpleErrorCodeException
    {
        public AppDefaultValueNotSetException(DomainId appDefaultId)
            : base(Common.ErrorCode.AppDefaultValueNullOrEmpty, new InterActionServerException("Application default " + appDefaultId + " is not set."))
        {
        }
    }
}
