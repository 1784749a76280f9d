namespace ZalsaRen.InterAction.API.Transport.Responses
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Objects;

    #region GetProjectSummaryResponse

    /// <summary>
    /// Gets the project summary for a project.
    /// </summary>
    [DataContract(Name = "GetProjectSummaryResponse", Namespace = "http://www.crm-schemas.example/v1.0/API/Transport")]
    public class GetProjectSummaryResponse : BaseResponse
	{
		/// <summary>
		/// Identifies the sum of actual awarded fees and estimate awarded fee types that are Fee and/or Fixed Fee.
		/// </summary>
		[DataMember(Order = 1, EmitDefaultValue = false)]
		public double? WonOpportunities { get; set; }

		/// <summary>
		/// Describes the summary for Opportunity types (Proposal Stage) associated with the Project.
		/// </summary>
		[DataMember(Order = 1, EmitDefaultValue = false)]
		public List<ProjectTypeSummary> OpportunityTypes { get; set; }

		/// <summary>
		/// Describes the summary for Matter types (Project Stage) associated with the Project.
		/// </summary>
		[DataMember(Order = 1, EmitDefaultValue = false)]
		public List<ProjectTypeSummary> MattersTypes { get; set; }
		/// <summary>
		/// Describes the summary for Engagement types (Lead entity type added to Project) associated with the Project.
		/// </summary>
		[DataMember(Order = 1, EmitDefaultValue = false)]
		public List<ProjectTypeSummary> EngagementsTypes { get; set; }

		/// <summary>
		/// Every member uses EmitDefaultValue = false, so any member left null is omitted from the
		/// message entirely. Clients must treat a missing element as null, not zero.
		/// </summary>
		public GetProjectSummaryResponse()
		{
		}
	}
	#endregion GetProjectSummaryResponse
}
