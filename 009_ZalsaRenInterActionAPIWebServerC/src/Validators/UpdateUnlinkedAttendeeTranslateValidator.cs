/*
 * Checks an update request for an unlinked attendee before it is translated. It validates the
 * appointment id, then runs the inherited attendee validation in Modify mode. Finally it requires
 * the request's Id to match the attendee's own Id.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using Common.Enumeration;
    using Core.Exceptions;
    using Core.Models;
    using Core.Validators;
    using Common;
    using static Interface.Foundation.Common.DomainId;
    using static ServiceImpl.CRMService.UpdateUnlinkedAttendeeImpl;

    public class UpdateUnlinkedAttendeeTranslateValidator : UnlinkedAttendeeTranslateValidator
    {
        public void Validate(Parameters request)
        {
            ValidateDomainIdArgument(
                    request.AppointmentId, "AppointmentId", IdType.Regular, RequiredIndicator.Required);

            ValidateDomainIdArgument(
                    request.AppointmentId, "Id", IdType.Regular, RequiredIndicator.Required);

            // Must run before the base validation below, which receives the attendee object
            // itself.
            if (request.UnlinkedAttendee == null)
            {
                throw new MissingArgumentException
                {
                    ArgumentName = "UnLinkedAttendee"
                };
            }

            // The Modify action context selects the base validator's rules for changing an
            // existing attendee.
            var actionContext = new ActionContext { Action = ActionType.Modify };
            Validate(request.UnlinkedAttendee, actionContext);

            // Runs only after the attendee has passed validation, so a mismatch is reported as
            // inconsistent input naming both fields.
            if (request.Id != request.UnlinkedAttendee.Id)
            {
                InconsistentInputException.Throw("Id", "UnlinkedAttendee.Id");
            }
        }
    }
}
