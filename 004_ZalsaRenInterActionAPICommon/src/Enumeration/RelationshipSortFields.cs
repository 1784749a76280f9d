// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum RelationshipSortFields
    {
        Default = 0,
        ContactDisplayName = 1,
        RelatedContactDisplayName = 2,
        RelationshipTypeName = 3,
        RelationshipTypeWeightedOrder = 4,
    }
}
