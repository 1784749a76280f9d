/*
 * Adds no members: a distinct ContactAdditionalFieldDefinition subtype whose behavior is
 * identical.
 */
namespace ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields
{
    public class UserContactAdditionalFieldDefinition : ContactAdditionalFieldDefinition
    {
    }
}
