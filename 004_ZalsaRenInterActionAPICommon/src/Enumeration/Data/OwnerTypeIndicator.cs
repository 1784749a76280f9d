// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum OwnerTypeIndicator
    {
        Undefined = 0,
        User = 1000,
        Group = 2000,
    }
}
