// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum MLVContactTypeIndicator
    {
        NotMLV = 0,
        Primary = 1,
        Alternate = 2,
        None = NotMLV,
        AlternateLanguage = Alternate,
        Unknown = 3,
    }
}
