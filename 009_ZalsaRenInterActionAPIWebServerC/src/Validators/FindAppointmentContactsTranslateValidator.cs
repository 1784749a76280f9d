using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindAppointmentContactsImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Appointment contact search accepts any criteria, including none, so nothing is checked.
    /// </summary>
    public class FindAppointmentContactsTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            var requestData = parameters.SearchCriteria;
      
            // No search criteria is allowed.  findAppointmentContacts should return all the
            // appointment contacts.
        }
    }   
}
