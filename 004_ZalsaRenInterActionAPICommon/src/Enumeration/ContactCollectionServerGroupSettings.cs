// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ContactCollectionServerGroupSettings
    {
        AddToServerGroup = 0,
        RemoveFromAnyServerGroup = 1,
        UseFirmDefaultServerGroup = 2,
    }
}
