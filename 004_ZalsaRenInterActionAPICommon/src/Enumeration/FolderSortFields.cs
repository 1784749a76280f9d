// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum FolderSortFields
    {
        Default = 0,
        FolderName = 1,
    }
}
