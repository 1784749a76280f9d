/*
 * Describes one information item with a type, a version string and an error message; it does not
 * derive from BaseResponse.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
	[DataContract(Namespace = REITransport.V1Namespace, Name = "InformationItem")]
	public class InformationItem
	{
		#region Properties

		[DataMember(Order = 1)]
		public string InformationType { get; set; }

		/// <summary>
		/// All three members take the optional DataMember default, so any may come back null.
		/// </summary>
		[DataMember(Order = 1)]
		public string DeprecatedInVersion { get; set; }

		[DataMember(Order = 1)]
		public string ErrorMessage { get; set; }

		#endregion
	}
}
