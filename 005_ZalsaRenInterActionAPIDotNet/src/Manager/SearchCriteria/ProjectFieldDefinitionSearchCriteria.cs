/*
 * Project field-definition criteria with cache support. Only Id is a cache key, while TypeId and
 * IsDirectlyAppliedToType are still sent in every transport request.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class ProjectFieldDefinitionSearchCriteria : CacheSearchCriteria<ProjectFieldDefinitionSearchCriteriaData>, IBasicIdCriteria
    {
        #region Query Properties

        [CacheCriteria]
        public DomainId Id { get; set; }

        public DomainId TypeId { get; set; }

        public bool? IsDirectlyAppliedToType { get; set; }

        #endregion

        protected override void PopulateTransportQueryFields(ProjectFieldDefinitionSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = GetValueAsString(Id);
            transportQueryFields.TypeId = GetValueAsString(TypeId);
            transportQueryFields.IsDirectlyAppliedToType = IsDirectlyAppliedToType;
        }

        /// <summary>
        /// Reduces to Id set and IsDirectlyAppliedToType null, whatever TypeId holds. For example,
        /// Id=5 gives true whether TypeId is null or set, Id=5 with IsDirectlyAppliedToType=false
        /// gives false, and a null Id always gives false.
        /// </summary>
        internal override bool IsSimpleQuery()
        {
            if (Id != null && TypeId == null && IsDirectlyAppliedToType == null)
            {
                return true;
            }

            if (Id != null && TypeId != null)
            {
                if (IsDirectlyAppliedToType == null)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
