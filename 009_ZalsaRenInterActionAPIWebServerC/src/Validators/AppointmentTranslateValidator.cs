/*
 * Checks an appointment before translation. The overload taking contact information records
 * reduces them to their ContactId values and hands off to the overload taking ids. That overload
 * checks the regarding type against the contact list, an optional link state, and the four start
 * and end date-times.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;
using System.Linq;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class AppointmentTranslateValidator : BaseTranslateValidator
    {
        public void Validate(AppointmentData appointment, ActionContext actionContext, IList<AppointmentContactInformationData> apptContacts)
        {
            // A null contact list stays null rather than becoming an empty list. The ids overload
            // treats null and empty alike through its null-or-zero check.
            List<string> contactIds = null;
            if (apptContacts != null)
            {
                contactIds = apptContacts.Select(ac => ac.ContactId).ToList();
            }
            Validate(appointment, actionContext, contactIds);
        }

        public void Validate(AppointmentData appointment, ActionContext actionContext, IList<string> contactIds)
        {
            if (appointment == null)
            {
                MissingArgumentException.Throw("Appointment");
            }

            ValidateEnumeratedTypeArgument(appointment.Regarding.RegardingType, "Appointment.Regarding.RegardingType", RequiredIndicator.Required, out ActivityRegardingTypeIndicator activityRegardingTypeIndicator, out _);
            // This is the same rule as for activities: regarding type Activity needs no contacts.
            // For any other type, a null or empty contact list fails under the name ContactIds.
            if (activityRegardingTypeIndicator != ActivityRegardingTypeIndicator.Activity && (contactIds == null || contactIds.Count == 0))
            {
                MissingArgumentException.Throw("ContactIds");
            }

            // LinkStateIndicator is optional, but a non-empty value must parse as
            // AppointmentLinkStateIndicator.
            if (!string.IsNullOrEmpty(appointment.LinkStateIndicator))
            {
                ValidateEnumeratedTypeArgument<AppointmentLinkStateIndicator>(appointment.LinkStateIndicator, "Appointment.LinkStateIndicator", RequiredIndicator.Required);
            }
            // The local and GMT forms of both start and end go through the same date-time check.
            // No ordering between start and end is checked here.
            ValidateGlobalDateTimeArgument(appointment.AppointmentEndDateTime, "Appointment.AppointmentEndDateTime");
            ValidateGlobalDateTimeArgument(appointment.AppointmentEndDateTimeGMT, "Appointment.AppointmentEndDateTimeGMT");
            ValidateGlobalDateTimeArgument(appointment.AppointmentStartDateTime, "Appointment.AppointmentStartDateTime");
            ValidateGlobalDateTimeArgument(appointment.AppointmentStartDateTimeGMT, "Appointment.AppointmentStartDateTimeGMT");
        }
    }
}
