// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum AdditionalFieldDefinitionSortFields
    {
        Default = 0,
        Name = 1,
    }
}
