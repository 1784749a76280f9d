/*
 * Per-user cache of the project types returned by the licensed-modules server call; it takes no
 * search criteria, and every lookup returns all cached entries.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using System.Collections.Generic;
namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
	using static ZalsaRen.InterAction.API.DotNet.Manager.Cache.ParameterlessPerUserCache<ProjectType>;

	internal class ClientCacheLicensedModules : ParameterlessPerUserCache<ProjectType>
    {
        internal ClientCacheLicensedModules(Connection connection)
            : base(connection)
        {

        }

		internal override IList<ProjectType> PerformServerCall(Connection connectionObject)
		{
			return connectionObject.Projects.GetLicensedModulesServer();
		}
	}
}
