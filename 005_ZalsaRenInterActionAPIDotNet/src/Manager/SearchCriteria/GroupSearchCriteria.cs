using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    /// <summary>
    /// Only Id is marked as a cache criterion here. The name, user and search options are sent to
    /// the server but are not marked that way.
    /// </summary>
    public class GroupSearchCriteria : CacheSearchCriteria<GroupSearchCriteriaData>, IBasicActiveCriteria, IBasicIdCriteria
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
        public String GroupName { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        public DomainId UserId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether include inactive items.
        /// </summary>
        /// <value><c>true</c> if include inactive items; otherwise, <c>false</c>.</value>
        public Nullable<bool> IncludeInactive { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [starting with].
        /// </summary>
        /// <value><c>true</c> if [starting with]; otherwise, <c>false</c>.</value>
        public Nullable<bool> StartsWithSearch { get; set; }

        #endregion
        /// <summary>
        /// Populates the transport query fields.
        /// </summary>
        /// <param name="transportQueryFields">The fields.</param>
        protected override void PopulateTransportQueryFields(GroupSearchCriteriaData transportQueryFields)
        {
            // All five filters are copied every time, so any value left null reaches the request
            // as null.
            transportQueryFields.Id = this.GetValueAsString(this.Id);
            transportQueryFields.Name = GroupName;
            transportQueryFields.UserId = this.GetValueAsString(this.UserId);
            transportQueryFields.IncludeInactive = this.IncludeInactive;
            transportQueryFields.StartsWithSearch = StartsWithSearch;
        }
    }
}
