using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    /// <summary>
    /// All three properties are cache criteria.
    /// </summary>
    public class FolderTypeSearchCriteria : CacheSearchCriteria<FolderTypeSearchCriteriaData>, IBasicActiveCriteria, IBasicIdCriteria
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
        /// Gets or sets a value indicating whether to include project folder types
        /// </summary>
        /// <value><c>true</c> if include project folder types; otherwise, <c>false</c>.</value>
        [CacheCriteria]
        public bool? IncludeProjectFolderTypes { get; set; }
        #endregion
        /// <summary>
        /// Populates the transport query fields.
        /// </summary>
        /// <param name="transportQueryFields">The fields.</param>
        protected override void PopulateTransportQueryFields(FolderTypeSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = GetValueAsString(this.Id);
            transportQueryFields.IncludeInactive = this.IncludeInactive;
            transportQueryFields.IncludeProjectFolderTypes = this.IncludeProjectFolderTypes;
        }

        /// <summary>
        /// Provides easy criteria creation for FolderTypeSearchCriteria.
        /// </summary>
        public static class EasyCriteria
        {
            /// <summary>
            /// Creates a criteria that will search active items only.
            /// </summary>
            public static FolderTypeSearchCriteria Active { get { return new FolderTypeSearchCriteria(); } }

            /// <summary>
            /// Creates a criteria that will search active and inactive items.
            /// </summary>
            public static FolderTypeSearchCriteria All 
            { 
                get 
                { 
                    // All turns on project folder types as well as inactive ones.
                    return new FolderTypeSearchCriteria { IncludeInactive = true, IncludeProjectFolderTypes =true }; 
                } 
            }
        }
    }
}
