// Stands in for the core's ProjectController (ZalsaRen.InterAction.API.Core.Controllers): whether a project
// exists at all, whatever the caller may see of it.
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Directors;

namespace ZalsaRen.InterAction.API.Core.Controllers
{
    public partial class CoreControllers
    {
        public ProjectController GetProjectController() => new ProjectController(m_Request);
    }

    public class ProjectController
    {
        public ProjectController(CoreRequest request)
        {
        }

        /// <summary>What a project summary search returns: the count, the projects, or both.</summary>
        public enum FindProjectSummaryOptions
        {
            IncludeCountOnly,
            IncludeListModels,
            IncludeCountListModels
        }

        public bool DoesProjectExist(DomainId projectId)
        {
            return ProjectDirector.Projects.Get(projectId) != null;
        }
    }
}
