// Stands in for the core's controllers (CoreRequest.Controllers and ZalsaRen.InterAction.API.Core.Controllers):
// one getter per controller, each area adds its own to the partial class; users and locales here.
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.Data.DataSets;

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

    public class UserController
    {
        private readonly CoreRequest m_Request;

        public UserController(CoreRequest request)
        {
            m_Request = request;
        }

        public class NameInfo
        {
            public string FirstName { get; set; }
            public string LastName { get; set; }
        }

        public NameInfo GetFirstAndLastNameForUser(DomainId userId)
        {
            UserAccount user = CoreDataStore.FindUser(userId);
            return user == null ? null : new NameInfo { FirstName = user.FirstName, LastName = user.LastName };
        }
    }

    /// <summary>Locales are culture names (en-US); the locale code is the language part.</summary>
    public class LocaleController
    {
        private readonly CoreRequest m_Request;

        public LocaleController(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindLocaleInformationByUserResult
        {
            public string CultureSpecificCode { get; set; }
            public string LocaleCode { get; set; }
        }

        /// <summary>Null when the user has no locale of its own.</summary>
        public FindLocaleInformationByUserResult FindCultureSpecificCodeByUser(int userId)
        {
            UserAccount user = CoreDataStore.FindUser(userId);
            return user == null || string.IsNullOrEmpty(user.Locale) ? null
                : new FindLocaleInformationByUserResult { CultureSpecificCode = user.Locale, LocaleCode = user.Locale.Split('-')[0] };
        }

        public IALocaleDataSet.IALocaleRow GetSiteLocale()
        {
            string locale = m_Request.Directors.ApplicationDefaultDirector.GetHiddenAppDefaultValue(InterActionConstants.ApplicationDefaultId.DefaultSiteLocale);
            return new IALocaleDataSet.IALocaleRow { CultureSpecificCode = locale, Code = locale.Split('-')[0] };
        }
    }
}

namespace ZalsaRen.InterAction.API.Data.DataSets
{
    public class IALocaleDataSet
    {
        public class IALocaleRow
        {
            public string Code { get; set; }
            public string CultureSpecificCode { get; set; }
        }
    }
}
