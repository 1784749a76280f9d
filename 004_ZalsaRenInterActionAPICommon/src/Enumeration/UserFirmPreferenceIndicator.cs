// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum UserFirmPreferenceIndicator
    {
        User = 0,
        Firm = 1,
    }
}
