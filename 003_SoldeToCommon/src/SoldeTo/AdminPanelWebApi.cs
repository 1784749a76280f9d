using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Microsoft.Office.Core;
using Microsoft.Win32;
using Newtonsoft.Json;
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.OfflineMode;

namespace SoldeTo
{
    /// <summary>
    /// Client of the add-in's web API: each method is a GET of api/WebApi/{Method} through
    /// WebserviceCall, so its answer is cached for offline use. Calls for the user carry the auth
    /// key the sign-in stored.
    /// </summary>
    public static partial class AdminPanelWebApi
    {
        private const string AUTH_KEY_REG_VALUE = "AuthKey";

        public static string GetAuthKey()
        {
            return Registry.GetValue(ConfigSettings.VelvirenKeyFolder, AUTH_KEY_REG_VALUE, null) as string ?? "";
        }

        private static List<WSParameter> WithAuthKey(params WSParameter[] parameters)
        {
            return new[] { new WSParameter("authKey", GetAuthKey()) }.Concat(parameters).ToList();
        }

        /// <summary>
        /// The answer read as T, online or from the cache; default when neither has one.
        /// </summary>
        private static T Get<T>(string methodName, List<WSParameter> parameters)
        {
            var call = new WebserviceCall(methodName, parameters);
            call.Execute();
            return FromContent<T>(call.Response?.Content);
        }

        public static Dictionary<int, Dictionary<int, string>> DownLoadTranslations()
        {
            return Get<Dictionary<int, Dictionary<int, string>>>("DownloadTranslations", new List<WSParameter>());
        }

        /// <summary>
        /// True when the web API answers at all.
        /// </summary>
        public static bool TestConnection()
        {
            var response = new WebserviceCall("TestConnection", new List<WSParameter>()).ExecuteOnlineOnly();
            return response != null && response.StatusCode == HttpStatusCode.OK;
        }

        /// <summary>
        /// The user id when the web API lets the signed-in user run the operation; null otherwise,
        /// also without an auth key or offline.
        /// </summary>
        public static int? AssureLogin(OperationType operation)
        {
            if (string.IsNullOrWhiteSpace(GetAuthKey()))
            {
                return null;
            }
            var call = new WebserviceCall("AssureLogin", WithAuthKey(new WSParameter("operationType", ((int)operation).ToString())));
            call.ExecuteOnlineOnly();
            return FromContent<int?>(call.Response?.Content);
        }

        public static void PreCacheSimpleWebMethod(string methodName, bool useByteArr = false, bool useApiResponse = false, bool withoutParameters = false)
        {
            var call = new WebserviceCall(methodName, withoutParameters ? new List<WSParameter>() : WithAuthKey());
            call.Execute(useByteArr, useApiResponse, false);
        }

        /// <summary>
        /// The cached answers of a method changed since lastUpdate (all when null), as the JSON of
        /// a MethodWebserviceResponses; null when the call fails.
        /// </summary>
        public static string PreCacheWebMethod(string methodName, DateTime? lastUpdate)
        {
            var call = new WebserviceCall("PreCache", WithAuthKey(new WSParameter("method", methodName), new WSParameter("lastUpdate", lastUpdate?.ToString("o") ?? "")));
            call.ExecuteOnlineOnly();
            return FromContent<Newtonsoft.Json.Linq.JToken>(call.Response?.Content)?.ToString();
        }

        public static AuthorWithPathsDTO GetCurrentAuthor()
        {
            return Get<AuthorWithPathsDTO>("GetCurrentAuthor", WithAuthKey());
        }

        public static List<FavouriteAuthorDTO> GetFavouriteAuthors()
        {
            return Get<List<FavouriteAuthorDTO>>("GetFavouriteAuthors", WithAuthKey());
        }

        public static List<ACompanyDTO> GetCompanies()
        {
            return Get<List<ACompanyDTO>>("GetACompanies", WithAuthKey()) ?? new List<ACompanyDTO>();
        }

        public static Dictionary<int, int?> GetUserLicenseCompaniesFromAuthorIds(List<int> authorIds)
        {
            return Get<Dictionary<int, int?>>("GetUserLicenseCompaniesFromAuthorIds", WithAuthKey(new WSParameter("authorIds", string.Join(",", authorIds))));
        }

        public static ACompanyWithPathsDTO GetCompanyDetails(int companyId, MsoLanguageID languageId = MsoLanguageID.msoLanguageIDNone)
        {
            return Get<ACompanyWithPathsDTO>("GetACompany", WithAuthKey(new WSParameter("id", companyId.ToString()), new WSParameter("languageId", ((int)languageId).ToString())));
        }

        public static List<AuthorAddressDTO> GetAuthorLocations(int authorId)
        {
            return Get<List<AuthorAddressDTO>>("GetAuthorLocations", WithAuthKey(new WSParameter("authorId", authorId.ToString())));
        }

        public static AuthorAddressDTO GetAddress(int? locationId, MsoLanguageID languageId)
        {
            return Get<AuthorAddressDTO>("GetAddress", WithAuthKey(new WSParameter("id", locationId.ToString()), new WSParameter("languageId", ((int)languageId).ToString())));
        }

        public static List<AContactInformationDTO> GetAuthorOfficeSpecificContactInformation(int authorId, int locationId)
        {
            return Get<List<AContactInformationDTO>>("GetAuthorOfficeSpecificContactInformation", WithAuthKey(new WSParameter("authorId", authorId.ToString()), new WSParameter("locationId", locationId.ToString())));
        }

        /// <summary>
        /// Saves the address graphic of a company location to a temporary file and returns its
        /// path; null when there is none.
        /// </summary>
        public static string GetCompanyLocationAddressGraphicUrl(int locationId, int companyId, MsoLanguageID languageId)
        {
            var call = new WebserviceCall("GetCompanyLocationAddressGraphic", WithAuthKey(new WSParameter("locationId", locationId.ToString()), new WSParameter("companyId", companyId.ToString()), new WSParameter("languageId", ((int)languageId).ToString())));
            call.Execute(true);
            var bytes = call.Response?.RawBytes;
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }
            var path = System.IO.Path.GetTempFileName() + ".png";
            System.IO.File.WriteAllBytes(path, bytes);
            return path;
        }
    }
}
