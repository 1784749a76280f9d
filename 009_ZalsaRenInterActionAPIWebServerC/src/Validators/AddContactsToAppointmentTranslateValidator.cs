/*
 * Requires an appointment id and the contact ids drawn from the request's appointment contact
 * entries.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService.AddContactsToAppointmentImpl;
using System.Linq;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class AddContactsToAppointmentTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            ValidateDomainIdArgument(parameters.AppointmentId, "AppointmentId", DomainId.IdType.Id, RequiredIndicator.Required);
            // Only ContactId is taken from each entry, and the projection is copied into a list
            // for the list helper. The check uses the name AppointmentContacts, not ContactIds.
            ValidateNonEmptyDomainIdListArgument(parameters.AppointmentContacts.Select(info => info.ContactId).ToList(), "AppointmentContacts", DomainId.IdType.CompanyContactId, RequiredIndicator.Required);
        }
    }
}
