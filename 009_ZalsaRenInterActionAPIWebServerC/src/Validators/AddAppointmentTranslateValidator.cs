/*
 * Passes the add-appointment request's appointment and contact list to the appointment check under
 * an Add context. The IList<AppointmentContactInformationData> overload reduces the contacts to
 * their ids.
 */
using ZalsaRen.InterAction.API.Core.Models;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService.AddAppointmentImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
      public class AddAppointmentTranslateValidator : AppointmentTranslateValidator
      {
            public void Validate(Parameters parameters)
            {
                  Validate(parameters.Appointment, new ActionContext()
                  {
                        Action = ActionType.Add
                  }, parameters.AppointmentContacts);
            }
      }
}
