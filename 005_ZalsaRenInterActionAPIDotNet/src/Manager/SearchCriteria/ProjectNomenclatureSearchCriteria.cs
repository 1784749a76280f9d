/*
 * Project-nomenclature criteria with cache support. All three properties are cache keys, and each
 * is sent to the transport request as a string when set.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class ProjectNomenclatureSearchCriteria : CacheSearchCriteria<ProjectNomenclatureSearchCriteriaData>, IBasicCriteria
    {
        #region Query Properties

        [CacheCriteria]
        public DomainId Id { get; set; }

        [CacheCriteria]
        public DomainId ProjectTypeId { get; set; }

        [CacheCriteria]
        public NomenclatureType? NomenclatureType { get; set; }
        #endregion

        protected override void PopulateTransportQueryFields(ProjectNomenclatureSearchCriteriaData transportQueryFields)
        {
            // A null ProjectTypeId explicitly sets the transport field to null, while a null Id or
            // NomenclatureType leaves its field untouched.
            transportQueryFields.ProjectTypeId = ProjectTypeId == null ? null : ProjectTypeId.ToString();

            if (Id != null)
            {
                transportQueryFields.Id = Id.ToString();
            }
            if (ProjectTypeId != null)
            {
                transportQueryFields.ProjectTypeId = ProjectTypeId.ToString();
            }
            if (NomenclatureType != null)
            {
                // ToString on the nullable enum yields the member name of the held value.
                transportQueryFields.NomenclatureType = NomenclatureType.ToString();
            }
        }
    }
}
