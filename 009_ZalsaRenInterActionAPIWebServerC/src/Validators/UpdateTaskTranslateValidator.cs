/*
 * Checks and normalises an update-task request before it is translated. It first rejects a missing
 * task, because every later step dereferences it. It then replaces each null id list on the task
 * with an empty list, so the request object itself is changed. The update action must parse to a
 * value other than DoNothing, Add or Delete. The remaining checks go through the base-class
 * helpers, which cover the required ids, the name and the two dates.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using System.Collections.Generic;
    using Common;
    using Common.Enumeration;
    using Core.Exceptions;
    using Core.Validators;
    using static ServiceImpl.CRMService.UpdateTaskImpl;

    public class UpdateTaskTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Stops at the first failing rule by throwing, so any lists already defaulted stay
        /// defaulted even when a later check fails.
        /// </summary>
        public void Validate(Parameters parameters)
        {
            if (parameters.Task == null)
            {
                throw new MissingArgumentException { ArgumentName = "Task" };
            }

            // Code after validation can then enumerate these five lists without null checks,
            // because a missing list becomes an empty one.
            if (parameters.Task.AssignedToIds == null)
            {
                parameters.Task.AssignedToIds = new List<string>();
            }

            if (parameters.Task.ManagedByIds == null)
            {
                parameters.Task.ManagedByIds = new List<string>();
            }

            if (parameters.Task.AssociatedContactIds == null)
            {
                parameters.Task.AssociatedContactIds = new List<string>();
            }

            if (parameters.Task.RegardedMilestoneIds == null)
            {
                parameters.Task.RegardedMilestoneIds = new List<string>();
            }

            if (parameters.Task.RegardedProjectIds == null)
            {
                parameters.Task.RegardedProjectIds = new List<string>();
            }

            UpdateActionIndicator tempUpdateIndicator;
            bool transformSucceeded;
            // The parsed indicator comes back through the out parameter, and the three checks
            // below compare only that value.
            ValidateEnumeratedTypeArgument(
                parameters.Task.UpdateAction, "Task.UpdateAction", RequiredIndicator.Required, out tempUpdateIndicator, out transformSucceeded);
            // DoNothing, Add and Delete each raise their own error code, so the caller can tell
            // which case was rejected.
            if (tempUpdateIndicator == UpdateActionIndicator.DoNothing)
            {
                throw new SimpleErrorCodeException(ErrorCode.UpdateWithAllDoNothing);
            }

            if (tempUpdateIndicator == UpdateActionIndicator.Add)
            {
                throw new SimpleErrorCodeException(ErrorCode.UpdateWithAddActionForBaseObject);
            }

            if (tempUpdateIndicator == UpdateActionIndicator.Delete)
            {
                throw new SimpleErrorCodeException(ErrorCode.UpdateWithDeleteActionForBaseObject);
            }

            // The four ids below are all required and all checked as the Regular id type.
            ValidateDomainIdArgument(parameters.Task.Id, "Task.Id", Interface.Foundation.Common.DomainId.IdType.Regular, RequiredIndicator.Required);

            ValidateDomainIdArgument(
                parameters.Task.TypeId, "Task.TypeId", Interface.Foundation.Common.DomainId.IdType.Regular, RequiredIndicator.Required);

            ValidateDomainIdArgument(
                parameters.Task.StatusId, "Task.StatusId", Interface.Foundation.Common.DomainId.IdType.Regular, RequiredIndicator.Required);

            ValidateDomainIdArgument(
                parameters.Task.PriorityId, "Task.PriorityId", Interface.Foundation.Common.DomainId.IdType.Regular, RequiredIndicator.Required);

            ValidateStringArgument(parameters.Task.Name, "Task.Name", RequiredIndicator.Required);

            ValidateGlobalDateArgument(parameters.Task.DueDate, "Task.DueDate");

            ValidateGlobalDateArgument(parameters.Task.CompletionDate, "Task.CompletionDate");
        }
    }
}
