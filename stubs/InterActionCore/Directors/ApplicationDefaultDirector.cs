// Stands in for the core's ApplicationDefaultDirector: application defaults by id, held in memory and
// filled from the [AppDefaults] section of InterActionCore.data.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public class ApplicationDefaultDirector
    {
        private readonly CoreRequest m_Request;

        public ApplicationDefaultDirector(CoreRequest request)
        {
            m_Request = request;
            CoreDataStore.Load();
        }

        /// <summary>Null when the default does not exist.</summary>
        public ApplicationDefaultModel GetApplicationDefault(DomainId id)
        {
            string value;
            return CoreDataStore.AppDefaults.TryGetValue(id, out value) ? new ApplicationDefaultModel { Id = id, Value = value } : null;
        }

        public string GetHiddenAppDefaultValue(DomainId id)
        {
            return GetApplicationDefault(id)?.Value;
        }

        public List<ApplicationDefaultModel> FindApplicationDefaults(IEnumerable<DomainId> ids)
        {
            return ids.Select(GetApplicationDefault).Where(model => model != null).ToList();
        }
    }
}
