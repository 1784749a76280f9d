// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum LanguageSpecificTitleChoice
    {
        AllTitlesWithSpecificLanguage = 0,
        NoLanguageSpecificTitles = 1,
        TitlesForMyLanguage = 2,
        UseLanguageIdProperty = 3,
        AllLanguages = 4,
    }
}
