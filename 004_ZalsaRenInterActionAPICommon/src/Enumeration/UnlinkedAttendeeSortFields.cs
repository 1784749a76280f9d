// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum UnlinkedAttendeeSortFields
    {
        Default = 0,
        ElectronicAddress = 1,
        SysAttendeeStrId = 2,
    }
}
