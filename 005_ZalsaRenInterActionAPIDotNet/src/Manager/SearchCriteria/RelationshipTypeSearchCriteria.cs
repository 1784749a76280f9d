using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    /// <summary>
    /// Only Id and IncludeInactive carry CacheCriteria. The name, validity, category and
    /// starts-with filters are not marked for the cache.
    /// </summary>
    public class RelationshipTypeSearchCriteria : CacheSearchCriteria<RelationshipTypeSearchCriteriaData>, IBasicActiveCriteria, IBasicIdCriteria, IBasicCriteria
    {
        [CacheCriteria]
        public Interface.Foundation.Common.DomainId Id { get; set; }
        [CacheCriteria]
        public bool? IncludeInactive { get; set; }
        public string Name { get; set; }
        public bool? IsValidForPersonContact { get; set; }
        public bool? IsValidForCompanyContact { get; set; }
        public bool? IsValidForPersonRelatedContact { get; set; }
        public bool? IsValidForCompanyRelatedContact { get; set; }
        public bool? OnlyTypesCurrentUserCanCreate { get; set; }
        public string CategoryName { get; set; }
        public bool? OnlyKeyRelationshipTypes { get; set; }
        public bool? StartsWithSearch { get; set; }

        public static class EasyCriteria
        {
            // all RelationshipTypes that may be assigned to a Relationship by a user and are valid for display in contact summaries
            public static RelationshipTypeSearchCriteria Active
            {
                get { return new RelationshipTypeSearchCriteria(); } // IncludeInactive is null by default
            }

            // all RelationshipTypes that represent historical values. They are inactive (not usable by the system to create new Relationships) and possibly valid
            // if a Relationship record is currently assigned this value.
            public static RelationshipTypeSearchCriteria All
            {
                // Each read returns a new instance, so changes made by a caller never reach later
                // reads of All or Active.
                get { return new RelationshipTypeSearchCriteria { IncludeInactive = true }; }
            }
        }

        /// <summary>
        /// All eleven filters are sent. Nullable flags stay null when unset, and strings are copied
        /// as they are, null included.
        /// </summary>
        protected override void PopulateTransportQueryFields(RelationshipTypeSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = this.GetValueAsString(Id);
            transportQueryFields.IncludeInactive = this.IncludeInactive;
            transportQueryFields.Name = this.Name;
            transportQueryFields.IsValidForPersonContact = this.IsValidForPersonContact;
            transportQueryFields.IsValidForPersonRelatedContact = this.IsValidForPersonRelatedContact;
            transportQueryFields.IsValidForCompanyContact = this.IsValidForCompanyContact;
            transportQueryFields.IsValidForCompanyRelatedContact = this.IsValidForCompanyRelatedContact;
            transportQueryFields.OnlyKeyRelationshipTypes = this.OnlyKeyRelationshipTypes;
            transportQueryFields.OnlyTypesCurrentUserCanCreate = this.OnlyTypesCurrentUserCanCreate;
            transportQueryFields.StartsWithSearch = this.StartsWithSearch;
            transportQueryFields.CategoryName = this.CategoryName;
        }
    }
}
