using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Milestones;
using System;
using System.Linq;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders.Milestones
{
    /// <summary>
    /// Defines members of the MilestoneIssueBuilder class.
    /// </summary>
    #region class: MilestoneIssueBuilder

    /// <summary>
    /// Builds MilestoneIssue transport objects from the MilestoneIssue domain objects, and vice versa.
    /// </summary>
    internal class MilestoneIssueBuilder : Builder, IBuilder<MilestoneIssueData, MilestoneIssue>
    {
        #region IBuilder<MilestoneIssueData, MilestoneIssue> Members

        #region public MilestoneIssue BuildDomainObject(MilestoneIssueData source)

        /// <summary>
        /// Converts the MilestoneIssueData transport object to its corresponding MilestoneIssue domain object.
        /// </summary>
        /// <param name="source">The transport object to convert.</param>
        /// <returns>The transport object as an MilestoneIssue domain object.</returns>
        public MilestoneIssue BuildDomainObject(MilestoneIssueData source)
        {
            // The object is marked as loading before any property is set and marked loaded only
            // after the last one, so every assignment in between counts as loading rather than as
            // a user edit.
            MilestoneIssue milestoneIssue = new MilestoneIssue();
            milestoneIssue.MarkLoading();

            // A null or empty issue id leaves Id unset, which is how an issue that has not been
            // saved yet comes across.
            if (!String.IsNullOrEmpty(source.IssueId))
            {
                milestoneIssue.Id = DomainId.Parse(source.IssueId);
            }

            milestoneIssue.Description = source.IssueDescription;
            // Severity and priority arrive as strings and are parsed into extensible enums;
            // BuildTransportObject writes them back with ToString.
            milestoneIssue.Severity = ExtensibleEnum<MilestoneIssueSeverityIndicator>.Parse(source.SeverityIndicator);
            milestoneIssue.Priority = ExtensibleEnum<MilestoneIssuePriorityIndicator>.Parse(source.PriorityIndicator);

            // Only a ghost of the owning milestone is attached, built from its id, not the full
            // milestone.
            milestoneIssue.Milestone = this.BuildGhost<Milestone>(source.MilestoneId);

            milestoneIssue.MarkLoaded();

            return milestoneIssue;
        }

        #endregion

        #region public MilestoneIssueData BuildTransportObject(MilestoneIssue source)

        /// <summary>
        /// Converts the given MilestoneIssue domain object into its corresponding transport object.
        /// </summary>
        /// <param name="source">The domain object to transform.</param>
        /// <returns>The domain object as a MilestoneIssueData transport object.</returns>
        public MilestoneIssueData BuildTransportObject(MilestoneIssue source)
        {
            MilestoneIssueData milestoneIssueData = new MilestoneIssueData();

            // An unsaved issue has no Id, so IssueId stays unset in the transport object.
            if (source.Id != null)
            {
                milestoneIssueData.IssueId = source.Id.ToString();
            }
            milestoneIssueData.IssueDescription = source.Description;
            milestoneIssueData.PriorityIndicator = source.Priority.ToString();
            milestoneIssueData.SeverityIndicator = source.Severity.ToString();
            // The pending action travels as UpdateAction so the server can tell what to do with
            // this issue.
            milestoneIssueData.UpdateAction = source.PendingAction.ToString();

            return milestoneIssueData;
        }

        #endregion

        #endregion
    }

    #endregion
}
