// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    [System.Flags]
    public enum ElectronicAddressFlags
    {
        None = 0,
        Business = 1,
        Business2 = 2,
        AlternateBusiness = 4,
        Home = 8,
        AlternateHome = 16,
        Other = 32,
        PrimaryEmail = 64,
        All = 127,
        Primary = PrimaryEmail,
        HomeEmail = Home,
        OtherEmail1 = Other,
        OtherEmail2 = 128,
        OtherEmail3 = 256,
        PersonalEmail = 512,
        WebSite = 1024,
        Count_NoPreferences_NotNet = 2048,
        BusinessPrimary = Business | PrimaryEmail,
    }
}
