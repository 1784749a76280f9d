using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class MilestoneSearchCriteria : SearchCriteria<MilestoneSearchCriteriaData>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public DomainId Id { get; set; }

        /// <summary>
        /// Gets or sets the ids.
        /// </summary>
        /// <value>The ids.</value>
        public List<DomainId> ProjectIds { get; set; }

        /// <summary>
        /// Gets or sets the type id.
        /// </summary>
        /// <value>The type id.</value>
        public DomainId TypeId { get; set; }

        /// <summary>
        /// Gets or sets the sub type id.
        /// </summary>
        /// <value>The sub type id.</value>
        public DomainId SubTypeId { get; set; }

        #endregion
        /// <summary>
        /// Populates the transport query fields.
        /// </summary>
        /// <param name="transportQueryFields">The fields.</param>
        protected override void PopulateTransportQueryFields(MilestoneSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = GetValueAsString(this.Id);
            // A null list is sent as null, and an empty list is sent as an empty list. Every
            // element is converted with ToString, so a null element is not allowed.
            if(this.ProjectIds == null)
            {
                transportQueryFields.ProjectIds = null;
            }
            else
            {
                transportQueryFields.ProjectIds = this.ProjectIds.ConvertAll(domId => domId.ToString());
            }
            // Type and subtype ids are sent independently; neither requires the other.
            transportQueryFields.TypeId = GetValueAsString(this.TypeId);
            transportQueryFields.SubTypeId = GetValueAsString(this.SubTypeId);
        }
    }
}
