// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ContactSortFields
    {
        Default = 0,
        DisplayName = 1,
        LastName = 2,
        FirstName = 3,
        MiddleName = 4,
        CompanyName = 5,
        JobTitle = 6,
        ContactName = DisplayName,
        Name = DisplayName,
    }
}
