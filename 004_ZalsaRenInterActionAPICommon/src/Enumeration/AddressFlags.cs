// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    [System.Flags]
    public enum AddressFlags
    {
        None = 0,
        Business = 1,
        Business2 = 2,
        AlternateBusiness = 4,
        Home = 8,
        AlternateHome = 16,
        Other = 32,
        MailingAddress = 64,
        All = 127,
        BusinessAddress1 = Business,
        BusinessAddress2 = Business2,
        HomeAddress = Home,
        OtherAddress = Other,
        BusinessAddress3 = 128,
        Primary = 256,
        Preferred = 512,
        Actual = 1024,
        Count_NoPreferences_NotNet = 2048,
        BusinessPrimary = Business | Primary,
    }
}
