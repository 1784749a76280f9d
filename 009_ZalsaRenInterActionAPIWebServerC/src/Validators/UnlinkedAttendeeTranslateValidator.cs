/*
 * Checks an unlinked attendee according to the action in the context. For Add, the attendee must
 * exist and have a non-empty display name and reason indicator. For Update, only its id is
 * checked, as a required back-office id. Any other action passes with no checks.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Validators;
    using ZalsaRen.InterAction.API.Transport.Objects;

    using Interface.Foundation.Common;

    /// <summary>
    /// Validation rules for UnlinkedAttendee.
    /// </summary>
    public class UnlinkedAttendeeTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the specified unlinked attendee.
        /// </summary>
        /// <param name="unlinkedAttendee">The unlinked attendee.</param>
        /// <param name="actionContext">The action context.</param>
        public void Validate(UnlinkedAttendeeData unlinkedAttendee, ActionContext actionContext)
        {
            // The Add branch checks presence only: DisplayName and ReasonIndicator are tested for
            // emptiness, not parsed.
            if (actionContext.Action == ActionType.Add)
            {
                if (unlinkedAttendee == null)
                {
                    MissingArgumentException.Throw("UnlinkedAttendee");
                }

                if (string.IsNullOrEmpty(unlinkedAttendee.DisplayName))
                {
                    MissingArgumentException.Throw("UnlinkedAttendee.DisplayName");
                }

                if (string.IsNullOrEmpty(unlinkedAttendee.ReasonIndicator))
                {
                    MissingArgumentException.Throw("UnlinkedAttendee.ReasonIndicator");
                }
            }

            // This branch is independent of the Add branch, so a context runs at most one of them.
            if (actionContext.Action == ActionType.Update)
            {
                // There is no null check on unlinkedAttendee in this branch before Id is read.
                this.ValidateDomainIdArgument(unlinkedAttendee.Id, "UnlinkedAttendee.Id", DomainId.IdType.Backoffice, RequiredIndicator.Required);
            }
        }
    }
}
