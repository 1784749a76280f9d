// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ProjectRelationshipSortFields
    {
        Default = 0,
        ProjectName = 1,
        ProjectRelationshipTypeName = 2,
    }
}
