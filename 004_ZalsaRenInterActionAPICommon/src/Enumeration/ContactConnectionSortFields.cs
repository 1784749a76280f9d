// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ContactConnectionSortFields
    {
        Default = 0,
        DisplayName = 1,
    }
}
