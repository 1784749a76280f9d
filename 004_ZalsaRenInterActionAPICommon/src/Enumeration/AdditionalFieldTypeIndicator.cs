// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum AdditionalFieldTypeIndicator
    {
        None = 0,
        Global = 1,
        FolderSpecific = 2,
        User = 3,
        All = 4,
    }
}
