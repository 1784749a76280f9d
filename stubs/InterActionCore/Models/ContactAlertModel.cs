// Stands in for the core's ContactAlertModel (ZalsaRen.InterAction.API.Core.Models): one activity or
// appointment of a contact, at its date, with the contacts it is linked to.
using System.Collections.Generic;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class ContactAlertModel
    {
        public DomainId ActivityTypeGroupId { get; set; }
        public List<ActivityModel> ChildActivities { get; set; }
        public AppointmentModel ChildAppointment { get; set; }
        public List<DomainId> ContactIds { get; set; }
        public GlobalDateTime DateTime { get; set; }
        public string CreateDateTime { get; set; }
        public DomainId CreateId { get; set; }
    }
}
