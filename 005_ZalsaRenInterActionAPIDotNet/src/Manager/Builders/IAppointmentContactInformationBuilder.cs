/*
 * Ties AppointmentContactInformationData to AppointmentContactInformation through IBuilder and
 * declares no members of its own.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Appointments;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IAppointmentContactInformationBuilder : IBuilder<AppointmentContactInformationData, AppointmentContactInformation>
    {
    }
}
