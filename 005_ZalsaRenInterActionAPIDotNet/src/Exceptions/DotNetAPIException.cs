/*
 * Base exception for this API layer, carrying an optional numeric ErrorCode. The invalid-parameter
 * subclass also records the name of the offending parameter.
 */
using System;

using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Exceptions {
	public class DotNetAPIException : System.ApplicationException {
		#region Fields
		public static readonly int IncompatibleCoreApiVersion = 1002;
		#endregion Fields

		#region Construction - Destruction
		/// <summary>
		/// ErrorCode stays at its default of zero with this constructor.
		/// </summary>
		public DotNetAPIException( string errorText ) : base( errorText, null ) { }
		/// <summary>
		/// The message is looked up from the code through ErrorCode.GetMeaning, and the code itself
		/// is stored as well.
		/// </summary>
		public DotNetAPIException( int errorCode ) : base( ZalsaRen.InterAction.API.Common.ErrorCode.GetMeaning( errorCode ), null ) { this.ErrorCode = errorCode; }
		public DotNetAPIException( int errorCode, string errorText ) : this( errorCode, errorText, null ) { }
        public DotNetAPIException(int errorCode, string errorText, Exception innerException) : base(errorText, innerException) { this.ErrorCode = errorCode; }
		#endregion

		#region Properties
		public int ErrorCode { get; set; }
		#endregion Properties
	}

	public class DotNetAPIInvalidParameterException : DotNetAPIException {
		#region Construction - Destruction
		/// <summary>
		/// Leaves ErrorCode at zero and ParameterName null.
		/// </summary>
		public DotNetAPIInvalidParameterException( string errorText ) : base( errorText ) {  }
        public DotNetAPIInvalidParameterException(int errorCode, string errorText, string parameterName) : this(errorCode, errorText, parameterName, null) { }
        /// <summary>
        /// The other coded constructor funnels into this one, which sets ParameterName after the
        /// base stores the code, text and inner exception.
        /// </summary>
        public DotNetAPIInvalidParameterException(int errorCode, string errorText, string parameterName, Exception innerException) : base(errorCode, errorText, innerException) { this.ParameterName = parameterName; }
		#endregion Construction - Destruction

		#region Properties
		public string ParameterName { get; set; }
		#endregion Properties
	}
}
