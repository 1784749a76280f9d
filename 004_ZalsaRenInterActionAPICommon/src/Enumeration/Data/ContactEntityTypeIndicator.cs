// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum ContactEntityTypeIndicator
    {
        Person = 0,
        Company = 1,
        Unknown = 2,
        COMPANY = Company,
        Corporate = Company,
        Firm = 3,
    }
}
