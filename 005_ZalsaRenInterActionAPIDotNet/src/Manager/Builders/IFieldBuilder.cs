/*
 * Ties FieldData to Domain.Fields.Field through IBuilder and adds no members.
 */
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IFieldBuilder : IBuilder<FieldData, Domain.Fields.Field>
    {
    }
}
