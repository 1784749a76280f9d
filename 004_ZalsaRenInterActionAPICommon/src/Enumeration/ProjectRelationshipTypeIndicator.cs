// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ProjectRelationshipTypeIndicator
    {
        Parent = 1,
        Child = 2,
        Originator = 3,
        Result = 4,
    }
}
