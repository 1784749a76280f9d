/*
 * Maps an application id, a version and an id onto startup operation transport criteria as
 * strings.
 */
using System;

using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	public class VersionSpecificStartupOperationSearchCriteria : SearchCriteria<VersionSpecificStartupOperationSearchCriteriaData>
	{
		#region Properties

		public DomainId ApplicationId {get; set;}
		public Version Version {get; set;}
		public DomainId Id {get; set;}

		#endregion

		protected override void PopulateTransportQueryFields(VersionSpecificStartupOperationSearchCriteriaData transportQueryFields)
		{
            // Each null property is skipped, leaving that transport field as it was. Version is
            // rendered with Version.ToString, so new Version(2, 1, 0) becomes "2.1.0".
            if (this.ApplicationId != null) transportQueryFields.ApplicationId = this.GetValueAsString(this.ApplicationId);
            if (this.Id != null) transportQueryFields.Id = this.GetValueAsString(this.Id);
            if (this.Version != null) transportQueryFields.Version = this.Version.ToString();
        }
	}
}
