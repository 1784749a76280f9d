// Stands in for the core's ApplicationDefaultDirector: application defaults by id and name, held in memory
// and filled from the [AppDefaults] section of InterActionCore.data; the application-server account values
// come from its [AppServer] section.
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
            return CoreDataStore.AppDefaults.TryGetValue(id, out value) ? new ApplicationDefaultModel { Id = id, Name = CoreDataStore.AppDefaultNames[id], Value = value } : null;
        }

        public ApplicationDefaultModel GetAppDefaultById(DomainId id)
        {
            return GetApplicationDefault(id);
        }

        public string GetHiddenAppDefaultValue(DomainId id)
        {
            return GetApplicationDefault(id)?.Value;
        }

        /// <summary>All defaults matching the criteria (id, name exactly or as a prefix); all of them without criteria.</summary>
        public List<ApplicationDefaultModel> FindApplicationDefaults(ApplicationDefaultSearchCriteriaModel criteria)
        {
            return CoreDataStore.AppDefaults.Keys.Select(GetApplicationDefault)
                .Where(model => criteria == null
                    || ((criteria.Id == null || model.Id == criteria.Id)
                        && (criteria.Name == null || (criteria.StartsWithSearch ? model.Name.StartsWith(criteria.Name, System.StringComparison.OrdinalIgnoreCase) : model.Name.Equals(criteria.Name, System.StringComparison.OrdinalIgnoreCase)))))
                .ToList();
        }

        public string GetClientAccountNumber()
        {
            return CoreDataStore.GetSetting("AppServer", "ClientAccountNumber");
        }

        public string GetDatabaseMode()
        {
            return CoreDataStore.GetSetting("AppServer", "DatabaseMode");
        }
    }
}
