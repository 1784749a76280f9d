// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum ContactVisibilityIndicator
    {
        Unknown = 0,
        Confidential = 1,
        Personal = 2,
        Business = 3,
        FirmUserScope = 4,
        Public = 5,
        Both = 6,
    }
}
