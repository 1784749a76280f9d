/*
 * Caches project field definitions per process, with find-time updates handled by its base class,
 * and records the module the cache was built for.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal class ClientCacheProjectFieldDefinition<TProjectFieldDefinition, TProjectFieldDefinitionSearchCriteria> : ClientCachePerProcessUpdateOnFind<TProjectFieldDefinition, TProjectFieldDefinitionSearchCriteria>
        where TProjectFieldDefinition : ProjectFieldDefinition
        where TProjectFieldDefinitionSearchCriteria : ProjectFieldDefinitionSearchCriteria
    {
        /// <summary>
        /// The base constructor receives the connection, server method and criteria before the body
        /// runs; moduleId is then stored as given, null included.
        /// </summary>
        internal ClientCacheProjectFieldDefinition(Connection connection, ServerMethod<TProjectFieldDefinition, TProjectFieldDefinitionSearchCriteria> method, TProjectFieldDefinitionSearchCriteria criteria, DomainId moduleId)
            : base(connection, method, criteria) 
		{
            ModuleId = moduleId;
		}

		private void FindDefinitionByIdInList(List<TProjectFieldDefinition> matches, ProjectFieldDefinitionSearchCriteria pfdSearchCriteria, List<TProjectFieldDefinition> projectFieldDefinitionsList)
		{
			foreach (TProjectFieldDefinition projectFieldDefinition in matches)
			{
				if (projectFieldDefinition.Id.Equals(pfdSearchCriteria.Id))
				{
					projectFieldDefinitionsList.Add(projectFieldDefinition);
					break;
				}
			}
		}
        /// <summary>
        /// Set by the constructor and writable internally afterwards; no code in this class reads
        /// it back.
        /// </summary>
        internal DomainId ModuleId { get; set;}
    }
}
