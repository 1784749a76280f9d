// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum UnlinkedAttendeeReasonIndicator
    {
        NoMatch = 1,
        MoreThanOneMatch = 2,
        Employee = 3,
        ManuallyRemoved = 4,
        Duplicate = 5,
        Originator = 6,
    }
}
