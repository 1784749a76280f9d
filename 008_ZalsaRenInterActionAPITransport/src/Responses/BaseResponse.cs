namespace ZalsaRen.InterAction.API.Transport.Responses
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using Interface.Foundation.Common.PerformanceMeasure;
	using Objects;

	#region BaseResponse

	/// <summary>
	/// All responses will derive from this. Some data members that are common to
	/// all responses will be included here.
	/// </summary>
	[DataContract( Name = "BaseResponse", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport" )]
	abstract public class BaseResponse : IExtensibleDataObject
	{
		private string m_requestID;
		private int m_errorCode;
		private string m_errorText;
		private string m_errorAdditionalText;
		private string m_errorFixSuggestion;
		private string m_errorFixSupportContact;
		private string[] m_errorParameters;
		private int m_responseTime;
		private ExtensionDataObject m_extensionData;

		/// <summary>
		/// Default (no parameter) constructor for serialization
		/// </summary>
		public BaseResponse()
		{
			m_requestID = string.Empty;
			m_errorCode = 0; // No error

			m_errorText = string.Empty;
			m_errorAdditionalText = string.Empty;
			m_errorFixSuggestion = string.Empty;
			m_errorFixSupportContact = string.Empty;
			m_responseTime = 0;
			// Null means no substitution parameters; callers must null-check before indexing.
			m_errorParameters = null;

			// Starts empty rather than null, so handlers can add items without checking first.
			this.InformationItems = new List<InformationItem>();
			// Assumes success until a handler sets a failure status.
			this.HttpStatusCode = 200;
		}

		/// <summary>
		/// Sets only RequestID. It does not chain to the default constructor, so the error strings
		/// stay null, InformationItems stays null and HttpStatusCode stays 0 instead of 200.
		/// </summary>
		public BaseResponse(string requestId)
		{
			m_requestID = requestId;
		}
		#region [Error and Status Data Members]

		/// <summary>
		/// A unique id created by the server for the request that returned this response.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public string RequestID
		{
			get { return m_requestID; }
			set { m_requestID = value; }
		}

		/// <summary>
		/// The error code returned.
		/// Returns zero (0) if OK
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public int ErrorCode
		{
			get { return m_errorCode; }
			set { m_errorCode = value; }
		}

		/// <summary>
		/// The text description of the error.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public string ErrorText
		{
			get { return m_errorText; }
			set { m_errorText = value; }
		}

		/// <summary>
		/// Additional text explaining more about the error.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public string ErrorAdditionalText
		{
			get { return m_errorAdditionalText; }
			set { m_errorAdditionalText = value; }
		}

		/// <summary>
		/// Text returned to tell the user if there is anything he can do to correct the failure.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public string ErrorFixSuggestion
		{
			get { return m_errorFixSuggestion; }
			set { m_errorFixSuggestion = value; }
		}

		/// <summary>
		/// Contact string to tell the user where to call for help if they cannot correct the issue by following the suggestion in ErrorFixSuggestion (should contain organization name and phone number).
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public string ErrorFixSupportContact
		{
			get { return m_errorFixSupportContact; }
			set { m_errorFixSupportContact = value; }
		}

		/// <summary>
		/// An optional array of text strings that can be used to substitute parameters into text.
		/// A registered message could include api format strings in brackets such as: Update failed due to error {0}, but a colleague was able to update.  This parameter could then be populated with "1011"
		/// to build message:  "Update failed due to error code 1011 , but a colleague was able to update."
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public string[] ErrorParameters
		{
			get { return m_errorParameters; }
			set { m_errorParameters = value; }
		}
		/// <summary>
		/// Time that was required to service the request.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public int ResponseTime
		{
			get { return m_responseTime; }
			set { m_responseTime = value; }
		}

		#endregion [Error and Status Data Members]

		/// <summary>
		/// Stores the elapsed wall-clock milliseconds since beginDateTime. beginDateTime must also
		/// come from DateTime.Now, or the local time-zone offset ends up in the result.
		/// </summary>
		public void CalculateAndUpdateResponseTime(DateTime beginDateTime)
		{
			TimeSpan executionTime = DateTime.Now - beginDateTime;
			// The cast truncates toward zero: 1234.9 ms is stored as 1234. It does not round.
			ResponseTime = (Int32)executionTime.TotalMilliseconds;
		}

		public override String ToString()
		{
			return Utilities.SerializeObjectToString(this);
		}

		/// <summary>
		/// Keeps members from a newer contract version that this type does not know, so they
		/// survive a round trip through this object.
		/// </summary>
		public ExtensionDataObject ExtensionData
		{
			get { return m_extensionData; }
			set { m_extensionData = value; }
		}

		/// <summary>
		/// An optional list of additional information items if user requested (through return options) for the response
		/// </summary>
		[DataMember(IsRequired = false, Order = 0)]
		public List<InformationItem> InformationItems { get; set; }

		/// <summary>
		/// HTTP StatusCode of the request to be returned back from the web service
		/// </summary>
		[DataMember(IsRequired = false, Order = 0)]
		public Int32 HttpStatusCode { get; set; }

		/// <summary>
		/// Contains performance information related to server side processing to service the request
		/// </summary>
		[DataMember(IsRequired = false, EmitDefaultValue = false)]
		public LinkedMethod PerformanceData { get; set; }

		/// <summary>
		/// Contains exception handled by the api. Null if no exception was handled.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Exception ExceptionHandled { get; set; }

		/// <summary>
		/// Null means the response carries no countable items. Derived responses override this to
		/// report how many they hold.
		/// </summary>
		public virtual Int32? GetItemCount()
		{
			return null;
		}
	}
	#endregion BaseResponse
}
