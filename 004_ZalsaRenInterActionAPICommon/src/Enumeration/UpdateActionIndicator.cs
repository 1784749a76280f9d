// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum UpdateActionIndicator
    {
        DoNothing = 0,
        Add = 1,
        Update = 2,
        Delete = 3,
    }
}
