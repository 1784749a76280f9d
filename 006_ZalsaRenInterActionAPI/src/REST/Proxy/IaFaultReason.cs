/*
 * Extends FaultReason with a numeric error code, an optional details string and an optional
 * exception. The constructors chain down to the two-argument one, which passes the message to the
 * base.
 */
using System;
using System.ServiceModel;

namespace ZalsaRen.InterAction.API.REST.Proxy
{
	public class IaFaultReason : FaultReason
	{
		public int ErrorCode { get; private set; }

		/// <summary>
		/// exception.ToString() runs in the chained call, so a null exception throws there.
		/// </summary>
		public IaFaultReason(int errorCode, string errorMessage, Exception exception)
			: this(errorCode, errorMessage, exception.ToString())
		{
			ReasonException = exception;
		}

		public IaFaultReason(int errorCode, string errorMessage, string errorDetails)
			: this(errorCode, errorMessage)
		{
			ErrorDetails = errorDetails;
		}

		public IaFaultReason(int errorCode, string errorMessage)
			: base(errorMessage)
		{
			ErrorCode = errorCode;
		}

		public string ErrorDetails { get; set; }

		public Exception ReasonException { get; set; }
	}
}
