// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum AddRemoveActionIndicator
    {
        Add = 0,
        Remove = 1,
    }
}
