// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum UserFirmPreferenceIndicator
    {
        User = 0,
        Firm = 1,
        BlendFirmFirst = 2,
        FirmContacts = 3,
        FirmOnly = 4,
        None = 5,
        Preferred = 6,
        Unknown = 7,
        UserLeaf = 8,
        Default = 9,
        NoUpdateNeeded = 10,
        UpdateFirmPreferenceNeeded = 11,
    }
}
