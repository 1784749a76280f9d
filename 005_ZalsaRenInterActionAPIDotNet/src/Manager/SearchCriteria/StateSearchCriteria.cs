/*
 * Search criteria for states, filtered by id, country, name, abbreviation and active status, built
 * on CacheSearchCriteria. Only Id and IncludeInactive carry the CacheCriteria attribute.
 * EasyCriteria offers the common presets, and PopulateTransportQueryFields copies every filter
 * into StateSearchCriteriaData, ids as strings.
 */
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class StateSearchCriteria : CacheSearchCriteria<StateSearchCriteriaData>, IBasicActiveCriteria, IBasicIdCriteria, IBasicCriteria
    {
        /// <summary>
        /// Id and IncludeInactive are the only properties here marked CacheCriteria.
        /// </summary>
        [CacheCriteria]
        public Interface.Foundation.Common.DomainId Id { get; set; }
        public Interface.Foundation.Common.DomainId CountryId { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        [CacheCriteria]
        public bool? IncludeInactive { get; set; }
        public bool? StartsWithSearch { get; set; }

        public static class EasyCriteria
        {
            public static StateSearchCriteria Active
            {
                // Leaves every filter unset, IncludeInactive included.
                get { return new StateSearchCriteria(); } // IncludeInactive is null by default
            }

            public static StateSearchCriteria All
            {
                // Differs from Active only by setting IncludeInactive to true.
                get { return new StateSearchCriteria { IncludeInactive = true }; }
            }
        }

        protected override void PopulateTransportQueryFields(StateSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = this.GetValueAsString(Id);
            transportQueryFields.CountryId = this.GetValueAsString(CountryId);
            transportQueryFields.Name = this.Name;
            transportQueryFields.Abbreviation = this.Abbreviation;
            transportQueryFields.IncludeInactive = this.IncludeInactive;
            transportQueryFields.StartsWithSearch = this.StartsWithSearch;
        }
    }
}
