using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    /// <summary>
    /// Only the id and the inactive flag are available, and both are cache criteria.
    /// </summary>
    public class ElectronicAddressTypeSearchCriteria : CacheSearchCriteria<ElectronicAddressTypeSearchCriteriaData>, IBasicActiveCriteria, IBasicIdCriteria
    {
        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [CacheCriteria]
        public DomainId Id { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include inactive items.
        /// </summary>
        /// <value><c>true</c> if include inactive items; otherwise, <c>false</c>.</value>
        [CacheCriteria]
        public bool? IncludeInactive { get; set; }

        #endregion
        /// <summary>
        /// Populates the transport query fields.
        /// </summary>
        /// <param name="transportQueryFields">The fields.</param>
        protected override void PopulateTransportQueryFields(ElectronicAddressTypeSearchCriteriaData transportQueryFields)
        {
            // A null IncludeInactive is sent as null, not as false.
            transportQueryFields.Id = GetValueAsString(this.Id);
            transportQueryFields.IncludeInactive = this.IncludeInactive;
        }

        /// <summary>
        /// Provides easy criteria creation for ElectronicAddressTypeSearchCriteria.
        /// </summary>
        public static class EasyCriteria
        {
            /// <summary>
            /// Creates a criteria that will search active items only.
            /// </summary>
            public static ElectronicAddressTypeSearchCriteria Active { get { return new ElectronicAddressTypeSearchCriteria(); } }

            /// <summary>
            /// Creates a criteria that will search active and inactive items.
            /// </summary>
            public static ElectronicAddressTypeSearchCriteria All 
            { 
                // A new object is returned on each read, so a caller can change it without
                // affecting later callers.
                get 
                { 
                    return new ElectronicAddressTypeSearchCriteria { IncludeInactive = true}; 
                } 
            }
        }
    }
}
