/*
 * Checks an add-unlinked-attendee request by running the inherited unlinked-attendee checks with
 * an Add action context, which selects the add rules there.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.AddUnlinkedAttendeeImpl;

    /// <summary>
    /// Validation rules for AddUnlinkedAttendee.
    /// </summary>
    public class AddUnlinkedAttendeeTranslateValidator : UnlinkedAttendeeTranslateValidator
    {
        /// <summary>
        /// Validates the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public void Validate(Parameters parameters)
        {
            // Only Action is set. The inherited Validate branches on Action alone, so Add selects
            // its presence checks.
            var context = new ActionContext()
            {
                Action = ActionType.Add
            };

            // The attendee is passed on without a null check here; the Add branch of the inherited
            // method rejects null.
            this.Validate(parameters.UnlinkedAttendee, context);
        }
    }
}
