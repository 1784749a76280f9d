/*
 * Ties UnitOfMeasureData to UnitOfMeasure through IBuilder and adds no members of its own.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.UnitsOfMeasure;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IUnitOfMeasureBuilder : IBuilder<UnitOfMeasureData, UnitOfMeasure>
    {
    }
}
