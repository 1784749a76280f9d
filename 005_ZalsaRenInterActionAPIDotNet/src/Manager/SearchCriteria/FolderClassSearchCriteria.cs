using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    /// <summary>
    /// All three properties are cache criteria, so each one helps tell cached results apart.
    /// </summary>
    public class FolderClassSearchCriteria : CacheSearchCriteria<FolderClassSearchCriteriaData>, IBasicActiveCriteria, IBasicIdCriteria
    {
        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [CacheCriteria]
        public DomainId Id { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether include inactive items.
        /// </summary>
        /// <value><c>true</c> if include inactive items; otherwise, <c>false</c>.</value>
        [CacheCriteria]
        public bool? IncludeInactive { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include project folder classes
        /// </summary>
        /// <value><c>true</c> if include project folder classes; otherwise, <c>false</c>.</value>
        [CacheCriteria]
        public bool? IncludeProjectFolderClasses { get; set; }
        #endregion
        /// <summary>
        /// Populates the transport query fields.
        /// </summary>
        /// <param name="transportQueryFields">The fields.</param>
        protected override void PopulateTransportQueryFields(FolderClassSearchCriteriaData transportQueryFields)
        {
            // Nulls are sent as they are, and each unset flag reaches the request as null.
            transportQueryFields.Id = GetValueAsString(this.Id);
            transportQueryFields.IncludeInactive = this.IncludeInactive;
            transportQueryFields.IncludeProjectFolderClasses = this.IncludeProjectFolderClasses;
        }

        /// <summary>
        /// Provides easy criteria creation for FolderClassSearchCriteria.
        /// </summary>
        public static class EasyCriteria
        {
            /// <summary>
            /// Creates a criteria that will search active items only.
            /// </summary>
            public static FolderClassSearchCriteria Active { get { return new FolderClassSearchCriteria(); } }

            /// <summary>
            /// Creates a criteria that will search active and inactive items.
            /// </summary>
            public static FolderClassSearchCriteria All 
            { 
                get 
                { 
                    // All turns on project folder classes as well as inactive ones, so it returns
                    // more than Active plus the inactive items.
                    return new FolderClassSearchCriteria { IncludeInactive = true, IncludeProjectFolderClasses =true }; 
                } 
            }
        }
    }
}
