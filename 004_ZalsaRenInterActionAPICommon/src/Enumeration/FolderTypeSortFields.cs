// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum FolderTypeSortFields
    {
        Default = 0,
        FolderTypeName = 1,
    }
}
