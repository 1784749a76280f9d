// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum LocaleSearchOption
    {
        AllActiveLocales = 0,
        UnusedActiveLocalesForContact = 1,
        AnyLocales = AllActiveLocales,
        LocalesInGivenFirm = 2,
    }
}
