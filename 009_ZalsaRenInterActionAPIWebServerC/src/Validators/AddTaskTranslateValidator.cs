/*
 * Checks an add-task request and fills in defaults in place. Five null id lists become empty
 * lists, and a null IsPrivate becomes false. Type, status and priority ids, the name, and the due
 * and completion dates are checked through the base-class helpers. The caller sees the changed
 * request after this call.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Core.Validators;

    using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.AddTaskImpl;
    using Interface.Foundation.Common;

    /// <summary>
    /// Validation rules for AddTask.
    /// </summary>
    public class AddTaskTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the specified request.
        /// </summary>
        /// <param name="parameters">The request.</param>
        public void Validate(Parameters parameters)
        {
            // This check must come first because every later line reads or writes parameters.Task.
            if (parameters.Task == null)
            {
                throw new MissingArgumentException { ArgumentName = "Task" };
            }

            // Each null id list below is replaced with an empty list, so omitting a list behaves
            // like sending it empty.
            if (parameters.Task.AssignedToIds == null)
            {
                parameters.Task.AssignedToIds = new System.Collections.Generic.List<string>();
            }

            if (parameters.Task.ManagedByIds == null)
            {
                parameters.Task.ManagedByIds = new System.Collections.Generic.List<string>();
            }

            if (parameters.Task.AssociatedContactIds == null)
            {
                parameters.Task.AssociatedContactIds = new System.Collections.Generic.List<string>();
            }

            if (parameters.Task.RegardedMilestoneIds == null)
            {
                parameters.Task.RegardedMilestoneIds = new System.Collections.Generic.List<string>();
            }

            if (parameters.Task.RegardedProjectIds == null)
            {
                parameters.Task.RegardedProjectIds = new System.Collections.Generic.List<string>();
            }

            this.ValidateDomainIdArgument(parameters.Task.TypeId, "Task.TypeId", DomainId.IdType.Backoffice);
            this.ValidateDomainIdArgument(parameters.Task.StatusId, "Task.StatusId", DomainId.IdType.Backoffice);
            // The priority id is reported under "Task.Priority".
            this.ValidateDomainIdArgument(parameters.Task.PriorityId, "Task.Priority", DomainId.IdType.Backoffice);
            // The name is checked with no RequiredIndicator argument.
            this.ValidateStringArgument(parameters.Task.Name, "Task.Name");
            
            // GetValueOrDefault on a null bool? gives false, so a missing flag is stored
            // explicitly as false. A supplied true or false is left as it is.
            if (!parameters.Task.IsPrivate.HasValue)
            {
                parameters.Task.IsPrivate = parameters.Task.IsPrivate.GetValueOrDefault();
            }

            // The due and completion dates go through the same global-date check.
            this.ValidateGlobalDateArgument(parameters.Task.DueDate, "Task.DueDate");
            this.ValidateGlobalDateArgument(parameters.Task.CompletionDate, "Task.CompletionDate");
        }
    }
}
