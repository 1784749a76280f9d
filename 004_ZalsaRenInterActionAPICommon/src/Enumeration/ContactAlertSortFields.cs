// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ContactAlertSortFields
    {
        Default = 0,
        CreateDateTime = 1,
        DateTime = 2,
    }
}
