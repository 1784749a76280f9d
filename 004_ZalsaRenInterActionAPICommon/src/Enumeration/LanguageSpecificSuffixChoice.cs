// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum LanguageSpecificSuffixChoice
    {
        AllSuffixesWithSpecificLanguage = 0,
        NoLanguageSpecificSuffixes = 1,
        SuffixesForMyLanguage = 2,
        UseLanguageIdProperty = 3,
        CurrentLanguageOnly = SuffixesForMyLanguage,
    }
}
