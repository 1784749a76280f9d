// Stands in for the core's phone, e-address and location type directors: the types of the [PhoneTypes],
// [ElectronicAddressTypes] and [LocationTypes] sections of InterActionCore.data, in weighted order.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public PhoneTypeDirector PhoneTypeDirector => new PhoneTypeDirector(m_Request);

        public ElectronicAddressTypeDirector ElectronicAddressTypeDirector => new ElectronicAddressTypeDirector(m_Request);

        public LocationTypeDirector LocationTypeDirector => new LocationTypeDirector(m_Request);
    }

    /// <summary>Rows "id = name, weighted order, active, system[, unique, person/company allowed]".</summary>
    internal static class TypeTable
    {
        public static List<T> Find<T>(string section, TypeSearchCriteriaModel criteria) where T : TypeModel, new()
        {
            return CoreDataStore.GetSection(section).Select(pair =>
            {
                string[] values = pair.Value.Split(',').Select(v => v.Trim()).ToArray();
                var type = new T { Id = DomainId.Parse(pair.Key), Name = values[0], WeightedOrder = int.Parse(values[1]), IsActive = bool.Parse(values[2]), IsSystem = bool.Parse(values[3]) };
                type.ReadExtra(values.Skip(4).ToArray());
                return type;
            })
            .Where(t => criteria == null || ((criteria.Id == null || t.Id == criteria.Id) && (criteria.IncludeInactive || t.IsActive)))
            .OrderBy(t => t.WeightedOrder).ToList();
        }
    }

    public class PhoneTypeDirector
    {
        private readonly CoreRequest m_Request;

        public PhoneTypeDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public IList<PhoneTypeModel> FindPhoneTypes(PhoneTypeSearchCriteriaModel criteria) => TypeTable.Find<PhoneTypeModel>("PhoneTypes", criteria);
    }

    public class ElectronicAddressTypeDirector
    {
        private readonly CoreRequest m_Request;

        public ElectronicAddressTypeDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public List<ElectronicAddressTypeModel> FindElectronicAddressTypes(ElectronicAddressTypeSearchCriteriaModel criteria) => TypeTable.Find<ElectronicAddressTypeModel>("ElectronicAddressTypes", criteria);
    }

    public class LocationTypeDirector
    {
        private readonly CoreRequest m_Request;

        public LocationTypeDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public IList<LocationTypeModel> FindLocationTypes(LocationTypeSearchCriteriaModel criteria) => TypeTable.Find<LocationTypeModel>("LocationTypes", criteria);
    }
}
