// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum UserSortFields
    {
        Default = 0,
        AccountName = 1,
        FirstName = 2,
        LastName = 3,
    }
}
