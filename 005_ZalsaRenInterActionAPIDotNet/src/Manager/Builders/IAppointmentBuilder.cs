/*
 * Extends the IBuilder contract for AppointmentData and Appointment with an overload that takes
 * three lookups keyed by DomainId. One holds projects, and two hold users.
 */
using Interface.Foundation.Common;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Appointments;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Appointment builder that also resolves projects, originators and owners from lookups.
    /// </summary>
    internal interface IAppointmentBuilder : IBuilder<AppointmentData, Appointment>
    {
        /// <summary>
        /// Originators and owners are separate dictionaries, so the same user may appear in both
        /// lookups.
        /// </summary>
        Appointment BuildDomainObject(AppointmentData appointmentData, Dictionary<DomainId, Project> projects, Dictionary<DomainId, User> originators, Dictionary<DomainId, User> owners);
    }
}
