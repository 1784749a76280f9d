// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    [System.Flags]
    public enum PhoneFlags
    {
        None = 0,
        Business = 1,
        Business2 = 2,
        AlternateBusiness = 4,
        Home = 8,
        AlternateHome = 16,
        Other = 32,
        Primary = 64,
        All = 127,
        HomePhone = Home,
        OtherPhone = Other,
        Cellular = 128,
        MobilePhone = 256,
        Fax = 512,
        Pager = 1024,
        Count_NoPreferences_NotNet = 2048,
    }
}
