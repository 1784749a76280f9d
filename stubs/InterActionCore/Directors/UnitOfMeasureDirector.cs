// Stands in for the core's UnitOfMeasureDirector (ZalsaRen.InterAction.API.Core.Directors): units of
// measure read once from the [UnitsOfMeasure] section of InterActionCore.data (id = ISO code, name).
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public UnitOfMeasureDirector UnitOfMeasureDirector => new UnitOfMeasureDirector(m_Request);
    }

    public partial class UnitOfMeasureDirector
    {
        public UnitOfMeasureDirector(CoreRequest request)
        {
            CoreDataStore.Load();
        }

        /// <summary>Null when no unit has the code.</summary>
        public DomainId FindUnitOfMeasureIdByIsoCode(string isoCode)
        {
            var unit = CoreDataStore.GetSection("UnitsOfMeasure").FirstOrDefault(pair => pair.Value.Split(',')[0].Trim() == isoCode);
            return unit.Key == null ? null : DomainId.Parse(unit.Key);
        }
    }
}
