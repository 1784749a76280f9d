/*
 * Two languages, with English at 0, which is also the default value.
 */
namespace SoldeTo.Common.Language
{
    public enum LanguageEnum
    {
        English,
        French,
    }
}
