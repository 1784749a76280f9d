// Stands in for the core's phone, e-address and location type models (ZalsaRen.InterAction.API.Core.Models)
// and their search models built from the 008 criteria.
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public abstract class TypeModel
    {
        public DomainId Id { get; set; }
        public string Name { get; set; }
        public int WeightedOrder { get; set; }
        public bool IsActive { get; set; }
        public bool IsSystem { get; set; }

        internal virtual void ReadExtra(string[] values)
        {
        }
    }

    public class PhoneTypeModel : TypeModel
    {
    }

    public class ElectronicAddressTypeModel : TypeModel
    {
    }

    public class LocationTypeModel : TypeModel
    {
        public bool IsUnique { get; set; }

        /// <summary>Person, Company or Both.</summary>
        public string PersonCompanyAllowed { get; set; }

        internal override void ReadExtra(string[] values)
        {
            IsUnique = bool.Parse(values[0]);
            PersonCompanyAllowed = values[1];
        }
    }

    public abstract class TypeSearchCriteriaModel
    {
        protected TypeSearchCriteriaModel(string id, bool? includeInactive)
        {
            Id = string.IsNullOrEmpty(id) ? null : DomainId.Parse(id);
            IncludeInactive = includeInactive ?? false;
        }

        public DomainId Id { get; }
        public bool IncludeInactive { get; }
    }

    public class PhoneTypeSearchCriteriaModel : TypeSearchCriteriaModel
    {
        public PhoneTypeSearchCriteriaModel(PhoneTypeSearchCriteriaData data) : base(data?.Id, data?.IncludeInactive)
        {
        }
    }

    public class ElectronicAddressTypeSearchCriteriaModel : TypeSearchCriteriaModel
    {
        public ElectronicAddressTypeSearchCriteriaModel(ElectronicAddressTypeSearchCriteriaData data) : base(data?.Id, data?.IncludeInactive)
        {
        }
    }

    public class LocationTypeSearchCriteriaModel : TypeSearchCriteriaModel
    {
        public LocationTypeSearchCriteriaModel(LocationTypeSearchCriteriaData data) : base(data?.Id, data?.IncludeInactive)
        {
        }
    }
}
