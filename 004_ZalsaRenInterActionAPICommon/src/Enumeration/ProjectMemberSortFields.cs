// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ProjectMemberSortFields
    {
        Default = 0,
        RoleName = 1,
        DisplayName = 2,
        LastName = 3,
        FirstName = 4,
        MiddleName = 5,
        CompanyName = 6,
        JobTitle = 7,
    }
}
