// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    /// <summary>
    /// Set whether I know the employee or the employee knows me.
    /// </summary>
    /// <remarks>
    /// There will be no difference in visibility between showing connections as <see cref="CoworkersKnow"/>
    /// versus <see cref="CoworkersAndIKnow"/>. The difference is that with <see cref="CoworkersKnow"/> the
    /// system will show a connection in the appropriate situation (default: the son of the employee). With
    /// <see cref="CoworkersAndIKnow"/> those connections and the "reciprocal" connection will be shown to
    /// indicate the manager knows the employee (default: the supervisor of the employee). This is the same
    /// option available to other users that are setting up a relationship with anyone at the time the
    /// relationship is setup. This option allows the system administrator to setup the reciprocal relationship
    /// so that as new employees are added the reciprocal relationships can also be added for each existing
    /// manager/supervisor that should know each new employee.
    /// </remarks>
    public enum EmployeeConnectionType
    {
        CoworkersKnow = 0,
        CoworkersAndIKnow = 1,
        Connections = 2,
    }
}
