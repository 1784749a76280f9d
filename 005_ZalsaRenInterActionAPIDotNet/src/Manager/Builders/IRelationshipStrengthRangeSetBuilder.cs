/*
 * Ties RelationshipStrengthRangeSetData to RelationshipStrengthRangeSet through IBuilder and adds
 * no members of its own.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IRelationshipStrengthRangeSetBuilder : IBuilder<RelationshipStrengthRangeSetData, RelationshipStrengthRangeSet>
    {
    }
}
