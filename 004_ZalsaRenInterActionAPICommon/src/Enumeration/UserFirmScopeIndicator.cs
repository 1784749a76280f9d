// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum UserFirmScopeIndicator
    {
        Firm = 0,
        User = 1,
        FirmAndUser = 2,
        UserOnly = User,
        UserScope = User,
        Both = FirmAndUser,
        UserAndFirm = FirmAndUser,
        UserFirm = FirmAndUser,
        FirmUserScope = FirmAndUser,
        Disabled = 3,
        MyContacts = 4,
        Share = 5,
        UserLogicalFirm = 6,
        FirmFilteredProfilePageNoInheritance = 7,
        UserCreatedOnly = 8,
    }
}
