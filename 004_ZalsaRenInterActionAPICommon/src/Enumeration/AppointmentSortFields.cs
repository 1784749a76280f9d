// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum AppointmentSortFields
    {
        Default = 0,
        Regarding = 1,
        ActivityType = 2,
        Summary = 3,
        Originator = 4,
        AppointmentBeginDate = 5,
        AppointmentEndDate = 6,
    }
}
