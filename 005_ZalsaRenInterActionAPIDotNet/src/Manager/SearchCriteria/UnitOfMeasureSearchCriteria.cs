/*
 * Unit-of-measure criteria with cache support. Id and IncludeInactive are cache keys while ISOCode
 * and IsSearchable are not, yet all four are copied to the transport request.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class UnitOfMeasureSearchCriteria : CacheSearchCriteria<UnitOfMeasureSearchCriteriaData>, IBasicActiveCriteria
    {
        #region Query Properties

        [CacheCriteria]
        public DomainId Id { get; set; }

        public string ISOCode { get; set; }

        [CacheCriteria]
        public bool? IncludeInactive { get; set; }

        public bool? IsSearchable { get; set; }

        #endregion

        protected override void PopulateTransportQueryFields(UnitOfMeasureSearchCriteriaData transportQueryFields)
        {
            // Nullable values and a null ISOCode pass through as they are; Id goes through the
            // base GetValueAsString helper.
            transportQueryFields.Id = GetValueAsString(Id);
            transportQueryFields.IncludeInactive = IncludeInactive;
            transportQueryFields.IsSearchable = IsSearchable;
            transportQueryFields.ISOCode = ISOCode;
        }
    }
}
