using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    /// <summary>
    /// Only Id and IncludeInactive carry CacheCriteria, so only those two filters are marked for
    /// the cache.
    /// </summary>
    public class RelationshipStrengthRangeSetSearchCriteria : CacheSearchCriteria<RelationshipStrengthRangeSetSearchCriteriaData>, IBasicActiveCriteria, IBasicIdCriteria, IBasicCriteria
    {
        [CacheCriteria]
        public Interface.Foundation.Common.DomainId Id { get; set; }
        [CacheCriteria]
        public bool? IncludeInactive { get; set; }

        public static class EasyCriteria
        {
            // all Relationship Strength Range Sets that may be assigned to a Relationship by a user and are valid for display in contact summaries
            public static RelationshipStrengthRangeSetSearchCriteria Active
            {
                get { return new RelationshipStrengthRangeSetSearchCriteria(); } // IncludeInactive is null by default
            }

            // all Relationship Strength Range Sets that represent historical values. They are inactive (not usable by the system to create new Relationships)
            // and possibly valid if a Relationship record is currently assigned this value.
            public static RelationshipStrengthRangeSetSearchCriteria All
            {
                // Setting IncludeInactive to true is the only thing that separates All from
                // Active.
                get { return new RelationshipStrengthRangeSetSearchCriteria { IncludeInactive = true }; }
            }
        }

        /// <summary>
        /// Both values are sent. A null IncludeInactive is left null, not turned into false.
        /// </summary>
        protected override void PopulateTransportQueryFields(RelationshipStrengthRangeSetSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = this.GetValueAsString(Id);
            transportQueryFields.IncludeInactive = this.IncludeInactive;
        }
    }
}
