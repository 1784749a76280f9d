// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum SimpleSortFields
    {
        Default = 0,
        Name = 1,
    }
}
