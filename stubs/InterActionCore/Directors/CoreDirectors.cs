// Stands in for the core's director set (CoreRequest.Directors): one property per director, each file
// of an area adds its own to this partial class.
namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        private readonly CoreRequest m_Request;

        public CoreDirectors(CoreRequest request)
        {
            m_Request = request;
        }

        public ApplicationDefaultDirector ApplicationDefaultDirector => new ApplicationDefaultDirector(m_Request);

        public VersionChecksDirector VersionCheckDirector => new VersionChecksDirector(m_Request);

        public ServerCacheDirector ServerCacheDirector => new ServerCacheDirector(m_Request);
    }
}
