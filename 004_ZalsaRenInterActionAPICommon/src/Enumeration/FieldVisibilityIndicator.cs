// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum FieldVisibilityIndicator
    {
        On = 0,
        Off = 1,
        Visible = On,
        Hidden = Off,
    }
}
