// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ProjectTypeSortFields
    {
        Default = 0,
    }
}
