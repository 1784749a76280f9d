/*
 * Checks a search for unlinked appointment attendees. AppointmentId is required and is checked
 * first. Then SearchCriteria must be present, with an optional Id inside it of any domain id type.
 */
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindUnlinkedAttendeesImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Specifies the methods used by the TranslateEngine to validate parameter values passed to <see cref="FindUnlinkedAttendeesImpl" /> method.
    /// </summary>
    public class FindUnlinkedAttendeesTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters request)
        {
            // AppointmentId is checked before the criteria, so when both are wrong the
            // AppointmentId check runs first.
            this.ValidateDomainIdArgument(request.AppointmentId, "AppointmentId", Interface.Foundation.Common.DomainId.IdType.Undefined, RequiredIndicator.Required);
            var searchCriteria = request.SearchCriteria;
            if (searchCriteria != null)
            {
                this.ValidateDomainIdArgument(searchCriteria.Id, "Id", Interface.Foundation.Common.DomainId.IdType.Undefined, RequiredIndicator.Optional);
            }
            else
            {
                // Criteria are required here, unlike in the task and person searches.
                MissingArgumentException.Throw("UnlinkedAttendeeSearchCriteria");
            }
        }
    }
}
