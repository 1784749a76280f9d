using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    /// <summary>
    /// Id and IncludeInactive are marked as cache criteria. Name, ISOCode and StartsWithSearch are
    /// only sent in the request.
    /// </summary>
    public class CountrySearchCriteria : CacheSearchCriteria<CountrySearchCriteriaData>, IBasicActiveCriteria, IBasicIdCriteria
    {
        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [CacheCriteria]
        public DomainId Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the ISO code.
        /// </summary>
        /// <value>The ISO code.</value>
        public string ISOCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether include inactive items.
        /// </summary>
        /// <value><c>true</c> if include inactive items; otherwise, <c>false</c>.</value>
        [CacheCriteria]
        public bool? IncludeInactive { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [starting with].
        /// </summary>
        /// <value><c>true</c> if [starting with]; otherwise, <c>false</c>.</value>
        public bool? StartsWithSearch { get; set; }

        #endregion
        /// <summary>
        /// Populates the transport query fields.
        /// </summary>
        /// <param name="transportQueryFields">The fields.</param>
        protected override void PopulateTransportQueryFields(CountrySearchCriteriaData transportQueryFields)
        {
            // Every field is copied as it is, and a null means that filter is not set.
            transportQueryFields.Id = GetValueAsString(this.Id);
            transportQueryFields.Name = this.Name;
            transportQueryFields.ISOCode = this.ISOCode;
            transportQueryFields.IncludeInactive = this.IncludeInactive;
            transportQueryFields.StartsWithSearch = this.StartsWithSearch;
        }

        /// <summary>
        /// Provides easy criteria creation for CountrySearchCriteria.
        /// </summary>
        public static class EasyCriteria
        {
            /// <summary>
            /// Creates a criteria that will search active items only.
            /// </summary>
            public static CountrySearchCriteria Active { get { return new CountrySearchCriteria(); } }

            /// <summary>
            /// Creates a criteria that will search active and inactive items.
            /// </summary>
            public static CountrySearchCriteria All { get { return new CountrySearchCriteria { IncludeInactive = true }; } }
        }
    }
}
