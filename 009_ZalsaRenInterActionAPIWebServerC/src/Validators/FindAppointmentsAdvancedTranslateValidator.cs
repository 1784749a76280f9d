/*
 * Checks an advanced appointment search: AdvancedSearchCriteria must be present, its contents are
 * not examined here, and a supplied sort context is checked against the appointment sort fields.
 */
using Frm = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindAppointmentsImpl;

using ZalsaRen.InterAction.API.Core.Validators;
using C = ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindAppointmentsAdvancedTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Frm.Parameters parameters)
        {
            // check search criteria
            if (parameters.AdvancedSearchCriteria == null)
            {
                MissingArgumentException.Throw("AppointmentSearchCriteria");
            }
            
            // Return options are optional; without them no sort check runs.
            if (parameters.ReturnOptions != null)
            {
                this.ValidateSortContext<C.AppointmentSortFields>(parameters.ReturnOptions.SortContext);
            }
        }
    }
}
