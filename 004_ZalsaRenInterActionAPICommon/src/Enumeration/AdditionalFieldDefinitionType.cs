// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum AdditionalFieldDefinitionType
    {
        Contact = 0,
        Project = 1,
    }
}
