/*
 * Fills an authentication response with locale and identity data for the session user, in two
 * variants. Both variants first take the locale from the user's own settings and fall back to the
 * site locale when the user has none. The lighter variant sets names from the user controller and
 * builds a contact id from the user's firm contact. The fuller variant looks up the user by the
 * response's UserId with the contact included, then copies the translated user, the names and the
 * contact id.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.Authentication.ConnectionService
{
    using Core;
    using Core.Controllers;
    using Core.Directors;
    using Core.Models;
    using Data.Enumeration;
    using Interface.Foundation.Common;
    using Transport.Responses;
    using Transport.Requests;
    using Data.DataSets;

	/// <summary>
	/// This code is shared between all Authentication Methods.
	/// </summary>
	public class SharedAuthenticationCode
	{
        public static void AddUserInformationToResponse(CoreRequest request, AuthenticateSessionResponse response)
        {
            UserController userController = request.Controllers.GetUserController();
            LocaleController localeController = request.Controllers.GetLocaleController();

            // A null result means the user has no locale of their own, and both codes are then
            // taken from the site locale unconditionally. With a result, each code is set only if
            // it is non-empty, so an empty code leaves the response's existing value in place.
            LocaleController.FindLocaleInformationByUserResult localeResult = localeController.FindCultureSpecificCodeByUser(request.Session.UserIDAsInt);
            if (localeResult != null)
            {
                if (!string.IsNullOrEmpty(localeResult.CultureSpecificCode))
                {
                    response.CultureSpecificLocaleCode = localeResult.CultureSpecificCode;
                }
                if (!string.IsNullOrEmpty(localeResult.LocaleCode))
                {
                    response.LocaleCode = localeResult.LocaleCode;
                }
            }
            else
            {
                IALocaleDataSet.IALocaleRow locale = localeController.GetSiteLocale();
                response.CultureSpecificLocaleCode = locale.CultureSpecificCode;
                response.LocaleCode = locale.Code;
            }

            DomainId firmContactId = request.User.FirmContactId;

			UserController.NameInfo name = userController.GetFirstAndLastNameForUser(request.Session.UserIDAsDomainId);
            response.FirstName = name.FirstName;
            response.LastName = name.LastName;

            // A missing firm contact, or one whose DualId has both Source and Aux at zero, yields
            // a null ContactId. For example, Source 0 and Aux 0 gives null, while Source 0 and Aux
            // 5 produces an id.
            if (firmContactId == null || ((firmContactId.DualId.Source == 0) && (firmContactId.DualId.Aux == 0)))
            {
                response.ContactId = null;
            }
            else
            {
                // The id is rebuilt with the FirmContact class type over the same DualId, so its
                // string form carries that type whatever type the stored id had.
                DomainId contactId = new DomainId(DomainId.DomainIdClassType.FirmContact, firmContactId.DualId);
                response.ContactId = contactId.ToString();
            }
        }

        public static void AddUserAndContactInformationToResponse(CoreRequest request, AuthenticateSessionResponse response)
        {
            UserController userController = request.Controllers.GetUserController();
            LocaleController localeController = request.Controllers.GetLocaleController();

            LocaleController.FindLocaleInformationByUserResult localeResult = localeController.FindCultureSpecificCodeByUser(request.Session.UserIDAsInt);
            if (localeResult != null)
            {
                if (!string.IsNullOrEmpty(localeResult.CultureSpecificCode))
                {
                    response.CultureSpecificLocaleCode = localeResult.CultureSpecificCode;
                }
                if (!string.IsNullOrEmpty(localeResult.LocaleCode))
                {
                    response.LocaleCode = localeResult.LocaleCode;
                }
            }
            else
            {
                IALocaleDataSet.IALocaleRow locale = localeController.GetSiteLocale();
                response.CultureSpecificLocaleCode = locale.CultureSpecificCode;
                response.LocaleCode = locale.Code;
            }

            UserDirector userDirector = new UserDirector(request);
            // The search id is parsed from response.UserId, so the caller must already have set
            // it. IncludeContact loads the firm contact that is read below.
            UserDirector.FindResult result = userDirector.FindUsers(
                    new UserSearchCriteriaModel
                    {
                        IncludeProcessSpecificUsers = true,
                        Id = DomainId.Parse(response.UserId)
                    },
                    new UserReturnOptionsModel
                    {
                        IncludeContact = true,
                    },
                    null, // default paging
                    null);// default sorting
            if (result.Users != null && result.Users.Count > 0)
            {
                // Only the first translated user is used. The names and contact id are overwritten
                // only when the search finds a user; otherwise the response keeps whatever the
                // caller or the locale step set.
                response.User = Core.Translators.ServerObjectTranslator.TranslateToTransportList(result.Users)[0];
                response.FirstName = response.User.FirstName;
                response.LastName = response.User.LastName;
                if (response.User != null && response.User.FirmContact != null)
                {
                    // Unlike the lighter variant, ContactId here is the translated contact's Id as
                    // given rather than rebuilt from a DualId. It is left untouched when the user
                    // has no firm contact.
                    response.ContactId = response.User.FirmContact.Id;
                }
            }
        }
    }
}
