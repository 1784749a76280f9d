// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ActivitySortFields
    {
        Default = 0,
        Regarding = 1,
        ActivityType = 2,
        Summary = 3,
        Originator = 4,
        ActivityDate = 5,
    }
}
