// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ActivityRegardingTypeIndicator
    {
        Global = 1,
        Folder = 3,
        Project = 2,
        NoRegarding = 0,
        Activity = NoRegarding,
    }
}
