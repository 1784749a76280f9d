// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ContactSearchType
    {
        ForNotMLVCompatibleClient = 0,
        AllMatchedVersions = 1,
        AllLanguageVersions = 2,
    }
}
