// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum UserGroupingType
    {
        User = 0,
        Group = 1,
        All = 2,
        SystemAdministrator = 3,
        AllUsers = All,
        FirmGroup = Group,
        AdminOnly = 4,
        DBAdminOnly = 5,
        FirmEveryone = 6,
        PersonalGroup = 7,
    }
}
