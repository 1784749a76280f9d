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
    }
}
