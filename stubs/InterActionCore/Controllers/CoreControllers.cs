// Stands in for the core's controller set (CoreRequest.Controllers, ZalsaRen.InterAction.API.Core.Controllers):
// one getter per controller; each area file adds its own to this partial class.
namespace ZalsaRen.InterAction.API.Core.Controllers
{
    public partial class CoreControllers
    {
        private readonly CoreRequest m_Request;

        public CoreControllers(CoreRequest request)
        {
            m_Request = request;
        }

        public UserController GetUserController() => new UserController(m_Request);

        public LocaleController GetLocaleController() => new LocaleController(m_Request);
    }
}
