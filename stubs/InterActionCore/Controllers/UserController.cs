// Stands in for the core's UserController and LocaleController (ZalsaRen.InterAction.API.Core.Controllers):
// names of users and locales of users and of the site, from the user store and the user defaults.
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.Data.DataSets;

namespace ZalsaRen.InterAction.API.Core.Controllers
{
    public class UserController
    {
        public UserController(CoreRequest request)
        {
            UserDirector.Load();
        }

        public class NameInfo
        {
            public string FirstName { get; set; }
            public string LastName { get; set; }
        }

        public NameInfo GetFirstAndLastNameForUser(DomainId userId)
        {
            var user = UserDirector.Users.Get(userId);
            return new NameInfo { FirstName = user?.FirstName, LastName = user?.LastName };
        }
    }

    public class LocaleController
    {
        public LocaleController(CoreRequest request)
        {
        }

        /// <summary>The site locale: [Locale] SiteLocale of the data file (a culture name), else en-US.</summary>
        public static IALocaleDataSet.IALocaleRow SiteLocale
        {
            get
            {
                string culture = CoreDataStore.GetSetting("Locale", "SiteLocale") ?? "en-US";
                return new IALocaleDataSet.IALocaleRow { Code = culture.Split('-')[0], CultureSpecificCode = culture };
            }
        }

        public class FindLocaleInformationByUserResult
        {
            public string CultureSpecificCode { get; set; }
            public string LocaleCode { get; set; }
        }

        /// <summary>Null when the user has no locale of their own.</summary>
        public FindLocaleInformationByUserResult FindCultureSpecificCodeByUser(int userId)
        {
            var own = UserDefaultDirector.Defaults.ToList().FirstOrDefault(d => d.UserId == (DomainId)userId && d.Name == UserDefaultDirector.LocaleDefaultName);
            return own == null ? null : new FindLocaleInformationByUserResult { CultureSpecificCode = own.Value, LocaleCode = own.Value.Split('-')[0] };
        }

        public IALocaleDataSet.IALocaleRow GetSiteLocale()
        {
            return SiteLocale;
        }
    }
}
