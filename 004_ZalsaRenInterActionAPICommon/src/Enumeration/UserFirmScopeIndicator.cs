// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum UserFirmScopeIndicator
    {
        Firm = 0,
        User = 1,
        FirmAndUser = 2,
    }
}
