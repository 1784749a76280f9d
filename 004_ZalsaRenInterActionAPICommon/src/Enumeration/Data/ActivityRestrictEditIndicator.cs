// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum ActivityRestrictEditIndicator
    {
        Everyone = 0,
        Originator = 1,
        Administrator = 2,
    }
}
