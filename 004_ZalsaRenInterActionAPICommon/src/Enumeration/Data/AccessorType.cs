// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum AccessorType
    {
        System = 1,
        None = 100,
        ListOwner = 500,
        ContactOwner = 600,
        User = 1000,
        Group = 2000,
        All = 3000,
    }
}
