/*
 * Checks an add-milestone request and fills in defaults in place. Null child-milestone, project
 * and relationship lists become empty lists, and a null name becomes an empty string, so later
 * code can read them without null checks. It then checks the priority, status, type and subtype
 * ids and the three dates. Finally it enforces two type-specific rules: an Issue milestone needs
 * at least one issue, and a Goal milestone with the KeyObjective subtype needs at least one
 * objective. The caller's request object is changed by this call.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration.Data;
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Core.Validators;
    using System;
    using Interface.Foundation.Common;
    using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.AddMilestoneImpl;

    /// <summary>
    /// Validation rules for AddMilestone.
    /// </summary>
    public class AddMilestoneTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the specified request.
        /// </summary>
        /// <param name="parameters">The request.</param>
        public void Validate(Parameters parameters)
        {
            // This check must come first because every later line reads or writes
            // parameters.Milestone.
            if (parameters.Milestone == null)
            {
                throw new MissingArgumentException { ArgumentName = "Task" };
            }

            if (parameters.Milestone.ChildrenMilestoneIds == null)
            {
                // Replacing null with an empty list means a request that omits this list behaves
                // like one that sends it empty.
                parameters.Milestone.ChildrenMilestoneIds = new System.Collections.Generic.List<string>();
            }

            if (parameters.Milestone.RegardedProjectIds == null)
            {
                parameters.Milestone.RegardedProjectIds = new System.Collections.Generic.List<string>();
            }

            if (parameters.Milestone.RegardedRelationships == null)
            {
                parameters.Milestone.RegardedRelationships = new System.Collections.Generic.List<Transport.Objects.Milestones.MilestoneRelationshipInformationData>();
            }

            // A null name becomes an empty string here; the name is not otherwise checked by this
            // method.
            if (parameters.Milestone.Name == null)
            {
                parameters.Milestone.Name = string.Empty;
            }

            // The four ids below are checked as Backoffice ids with no RequiredIndicator argument.
            this.ValidateDomainIdArgument(parameters.Milestone.PriorityId, "Milestone.PriorityId", DomainId.IdType.Backoffice);
            this.ValidateDomainIdArgument(parameters.Milestone.StatusId, "Milestone.StatusId", DomainId.IdType.Backoffice);
            this.ValidateDomainIdArgument(parameters.Milestone.TypeId, "Milestone.TypeId", DomainId.IdType.Backoffice);
            this.ValidateDomainIdArgument(parameters.Milestone.SubTypeId, "Milestone.SubTypeId", DomainId.IdType.Backoffice);
            // Start, due and completion dates each go through the same global-date check.
            this.ValidateGlobalDateArgument(parameters.Milestone.StartDate, "Milestone.StartDate");
            this.ValidateGlobalDateArgument(parameters.Milestone.DueDate, "Milestone.DueDate");
            this.ValidateGlobalDateArgument(parameters.Milestone.CompletionDate, "Milestone.CompletionDate");

            // TypeId is compared as a string with the constant's ToString form. Example: a TypeId
            // equal to Issue's string form, with Issues null or Count 0, throws for "Issues".
            // Milestones of any other type may have no issues.
            if ((parameters.Milestone.Issues == null || parameters.Milestone.Issues.Count == 0) && parameters.Milestone.TypeId == InterActionConstants.MilestoneTypeId.Issue.ToString())
            {
                // Issue Type add requires at least one linked contact
                throw new MissingArgumentException { ArgumentName = "Issues" };
            }

            // This rule applies only when both TypeId matches Goal and SubTypeId matches
            // KeyObjective; a Goal milestone with another subtype needs no objectives.
            if ((parameters.Milestone.Objectives == null || parameters.Milestone.Objectives.Count == 0) && parameters.Milestone.TypeId == InterActionConstants.MilestoneTypeId.Goal.ToString() && parameters.Milestone.SubTypeId == InterActionConstants.MilestoneSubTypeId.KeyObjective.ToString())
            {
                throw new MissingArgumentException { ArgumentName = "Objectives" };
            }
        }
    }
}
