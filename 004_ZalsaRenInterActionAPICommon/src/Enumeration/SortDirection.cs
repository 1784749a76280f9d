// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum SortDirection
    {
        Ascending = 0,
        Descending = 1,
    }
}
