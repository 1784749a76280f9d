/*
 * Ties AdditionalFieldData to AdditionalField through IBuilder and adds no members of its own.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IAdditionalFieldBuilder : IBuilder<AdditionalFieldData, AdditionalField>
    {
    }
}
