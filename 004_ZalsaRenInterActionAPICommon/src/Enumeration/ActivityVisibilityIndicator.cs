// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ActivityVisibilityIndicator
    {
        UseFolderAccessAndVisibilityGroup = 0,
        UseProjectAccessAndVisibilityGroup = 1,
        UseVisibilityGroup = 2,
        Private = 3,
    }
}
