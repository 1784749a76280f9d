using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Microsoft.Office.Core;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Models;
using SoldeTo.Common.MultiLanguage;
using SoldeTo.Common.OfflineMode;

namespace SoldeTo
{
    /// <summary>
    /// Client of the add-in's web API (api/WebApi/*) for authors, templates, settings, signing lines
    /// and help: each read is a GET of api/WebApi/{Method} through WebserviceCall, so its answer is
    /// cached for offline use; changes are sent online only. Calls for the user carry the auth key
    /// the sign-in stored.
    /// </summary>
    public static class AdminPanelWebApi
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

        private static List<WSParameter> WebApiParameters(string[] keyValues)
        {
            var parameters = new List<WSParameter> { new WSParameter("authKey", GetAuthKey() ?? string.Empty) };
            for (int i = 0; i + 1 < keyValues.Length; i += 2)
            {
                // A null value leaves the parameter out, as an unset filter.
                if (keyValues[i + 1] != null)
                {
                    parameters.Add(new WSParameter(keyValues[i], keyValues[i + 1]));
                }
            }
            return parameters;
        }

        private static string Language(MsoLanguageID language)
        {
            return language == MsoLanguageID.msoLanguageIDNone ? null : ((int)language).ToString();
        }

        private static ApiResponseDTO ReadWebApi(string methodName, bool useCaching, params string[] keyValues)
        {
            var call = new WebserviceCall(methodName, WebApiParameters(keyValues));
            call.Execute(useCaching: useCaching);
            return call.Response?.ContentAsApiResponseDTO;
        }

        private static ApiResponseDTO SendWebApi(string methodName, params string[] keyValues)
        {
            var call = new WebserviceCall(methodName, WebApiParameters(keyValues));
            call.ExecuteOnlineOnly();
            return call.Response?.ContentAsApiResponseDTO;
        }

        private static T DataAs<T>(ApiResponseDTO response)
        {
            return response != null && response.StatusCode == 200 && response.Data != null
                ? JToken.FromObject(response.Data).ToObject<T>()
                : default(T);
        }

        /// <summary>
        /// An answer's JSON read as T. The web API wraps its answers as {StatusCode, Message, Data}:
        /// then Data is read, and only with status 200; other JSON is read as it stands.
        /// </summary>
        private static T FromContent<T>(object content)
        {
            string text = content as string ?? (content == null ? null : JsonConvert.SerializeObject(content));
            if (string.IsNullOrWhiteSpace(text))
            {
                return default(T);
            }
            JToken token = JToken.Parse(text);
            if (token is JObject envelope && envelope["StatusCode"] != null && envelope.Property("Data") != null)
            {
                return DataAs<T>(envelope.ToObject<ApiResponseDTO>());
            }
            return token.ToObject<T>();
        }

        private static T ReadWebApi<T>(string methodName, params string[] keyValues)
        {
            return ReadCachedWebApi<T>("", methodName, keyValues);
        }

        /// <summary>
        /// The current author's and assistant's ids and the favourites are cached under this tag,
        /// the one the users window clears once it has saved them.
        /// </summary>
        private const string CURRENT_AUTHOR_CACHING_TAG = "CurrentAuthor";

        /// <summary>The answer read as T, cached under cachingTag (clearing the tag drops it).</summary>
        private static T ReadCachedWebApi<T>(string cachingTag, string methodName, params string[] keyValues)
        {
            var call = new WebserviceCall(methodName, WebApiParameters(keyValues));
            call.Execute(cachingTag: cachingTag);
            return FromContent<T>(call.Response?.Content);
        }

        private static byte[] DownloadWebApi(string methodName, params string[] keyValues)
        {
            var call = new WebserviceCall(methodName, WebApiParameters(keyValues));
            call.Execute(useByteArr: true);
            return call.Response?.RawBytes;
        }

        public static AuthorWithPathsDTO GetAuthor(int authorId, MsoLanguageID language = MsoLanguageID.msoLanguageIDNone)
        {
            return ReadWebApi<AuthorWithPathsDTO>("GetAuthor", "authorId", authorId.ToString(), "languageId", Language(language));
        }

        /// <summary>
        /// The user's favourite authors, with their names in the language (none: the default).
        /// </summary>
        public static List<FavouriteAuthorDTO> GetFavouriteAuthors(MsoLanguageID language)
        {
            return ReadCachedWebApi<List<FavouriteAuthorDTO>>(CURRENT_AUTHOR_CACHING_TAG, "GetFavouriteAuthors", "languageId", Language(language));
        }

        public static List<AuthorDTO> GetAuthors(int? languageId = null)
        {
            return ReadWebApi<List<AuthorDTO>>("GetAuthors", "type", "0", "languageId", languageId?.ToString()) ?? new List<AuthorDTO>();
        }

        public static int GetCurrentAuthorId()
        {
            return ReadCachedWebApi<int?>(CURRENT_AUTHOR_CACHING_TAG, "GetSetCurrentAuthorId") ?? 0;
        }

        public static int GetCurrentAsistantId()
        {
            return ReadCachedWebApi<int?>(CURRENT_AUTHOR_CACHING_TAG, "GetCurrentAssistantId") ?? 0;
        }

        public static int GetSetCurrentAuthorId(int authorId)
        {
            return DataAs<int?>(SendWebApi("GetSetCurrentAuthorId", "authorId", authorId.ToString())) ?? 0;
        }

        public static int GetSetCurrentAssistantId(int assistantId)
        {
            return DataAs<int?>(SendWebApi("GetSetCurrentAssistantId", "assistantId", assistantId.ToString())) ?? 0;
        }

        public static bool SetFavouriteAuthor(int authorId, bool isFavourite)
        {
            return SendWebApi("GetSetIsFavorite", "authorId", authorId.ToString(), "IsFav", isFavourite.ToString())?.StatusCode == 200;
        }

        public static bool SetFavouriteAuthorACompany(int authorId, int? aCompanyId)
        {
            return SendWebApi("SetFavouriteAuthorACompany", "authorId", authorId.ToString(), "aCompanyId", aCompanyId?.ToString())?.StatusCode == 200;
        }

        public static bool SetFavouriteAuthorOfficeLocation(int authorId, int? locationId)
        {
            return SendWebApi("SetFavouriteAuthorOfficeLocation", "authorId", authorId.ToString(), "locationId", locationId?.ToString())?.StatusCode == 200;
        }

        public static bool SetFavouriteAuthorLanguage(int authorId, int languageId)
        {
            return SendWebApi("SetFavouriteAuthorLanguage", "authorId", authorId.ToString(), "languageId", languageId.ToString())?.StatusCode == 200;
        }

        public static List<AuthorAddressDTO> GetAddresses(int type)
        {
            return ReadWebApi<List<AuthorAddressDTO>>("GetAddresses", "type", type.ToString()) ?? new List<AuthorAddressDTO>();
        }

        public static List<MLanguage> GetMLanguages()
        {
            return ReadWebApi<List<MLanguage>>("GetMLanguages") ?? new List<MLanguage>();
        }

        public static Dictionary<int, string> GetCompanyLanguages()
        {
            return ReadWebApi<Dictionary<int, string>>("GetCompanyLanguages");
        }

        /// <summary>
        /// The templates of a type for the company, language and office (null: any), without their
        /// content.
        /// </summary>
        public static List<TemplateListModel> GetTemplateList(TemplateType type, int? companyId, int? languageId, int? locationId = null, LetterheadType? letterheadType = null)
        {
            return ReadWebApi<List<TemplateListModel>>("GetTemplates", "type", ((int)type).ToString(), "aCompanyId", companyId?.ToString(),
                "languageId", languageId?.ToString(), "locationId", locationId?.ToString(), "letterheadType", letterheadType == null ? null : ((int)letterheadType).ToString())
                ?? new List<TemplateListModel>();
        }

        public static byte[] GetTemplate(int templateId)
        {
            return DownloadWebApi("DownloadTemplate", "templateId", templateId.ToString());
        }

        /// <summary>
        /// The template as flat Word XML, ready for Range.InsertXML.
        /// </summary>
        public static string GetTemplateAsXml(int templateId)
        {
            return ReadWebApi<string>("ConvertTOOOXMLAndDownloadTemplate", "templateId", templateId.ToString());
        }

        public static string GetCustomCoverPage(MsoLanguageID language)
        {
            return ReadWebApi<string>("DownloadCoverPageTemplateAsXml", "languageId", Language(language));
        }

        public static byte[] GetMultiPartyAgreementCoverPage(MsoLanguageID language)
        {
            var xml = ReadWebApi<string>("DownloadMultiPartyAgreementCoverPageAsXml", "languageId", Language(language));
            return xml == null ? null : System.Text.Encoding.UTF8.GetBytes(xml);
        }

        public static string GetCustomTopDraftDateStamp(MsoLanguageID language)
        {
            return ReadWebApi<string>("DownloadTopDraftDateStampAsXml", "languageId", Language(language));
        }

        public static string GetCustomLeftDraftDateStamp(MsoLanguageID language)
        {
            return ReadWebApi<string>("DownloadLeftDraftDateStampAsXml", "languageId", Language(language));
        }

        public static string GetCustomRightDraftDateStamp(MsoLanguageID language)
        {
            return ReadWebApi<string>("DownloadRightDraftDateStampAsXml", "languageId", Language(language));
        }

        public static ApiResponseDTO GetCustomSetting(string customerCode, string settingName)
        {
            return ReadWebApi("GetCustomSetting", false, "customerCode", customerCode, "settingName", settingName);
        }

        /// <summary>
        /// With doNotOverWrite, a value already stored stays.
        /// </summary>
        public static ApiResponseDTO UpdateCustomSetting(string customerCode, string settingName, string value, bool doNotOverWrite = false)
        {
            return SendWebApi("UpdateCustomSetting", "customerCode", customerCode, "settingName", settingName, "value", value, "doNotOverWrite", doNotOverWrite.ToString());
        }

        public static bool GetHasInform()
        {
            return ReadWebApi<bool?>("GetHasInform") ?? false;
        }

        public static bool IsCurrentUserAdmin()
        {
            return ReadWebApi<bool?>("IsCurrentUserAdmin") ?? false;
        }

        public static List<DropdownDTO> GetAllDropdowns()
        {
            return ReadWebApi<List<DropdownDTO>>("GetAllAvailableDropdowns") ?? new List<DropdownDTO>();
        }

        public static JToken GetFirmListStructure()
        {
            return ReadWebApi<JToken>("DownloadCompanyFirmListStructure");
        }

        public static bool DeleteParagraphNumberingScheme(string name)
        {
            return SendWebApi("DeleteParagraphNumberingScheme", "name", name)?.StatusCode == 200;
        }

        public static bool PushMultiPrintSettingsToCompany(string settings, int locationId, bool overwrite)
        {
            return SendWebApi("PushMultiPrintSettingsToCompany", "settings", settings, "locationId", locationId.ToString(), "overwrite", overwrite.ToString().ToLower())?.StatusCode == 200;
        }

        /// <summary>
        /// The multi-print settings (JSON) pushed to the company for the office; null when none were.
        /// </summary>
        public static string GetCompanyMultiPrintSettings(int locationId)
        {
            return ReadWebApi("GetCompanyMultiPrintSettings", false, "locationId", locationId.ToString())?.Data as string;
        }

        /// <summary>
        /// Asks the web API for the current hash of the signing line previews (never from the cache:
        /// it tells whether the cached previews are out of date). The answer is cached like any other.
        /// </summary>
        public static string GetSigningLineHash(MsoLanguageID language)
        {
            return DataAs<string>(ReadWebApi("GetSigningLineHash", false, "languageId", Language(language)));
        }

        /// <summary>
        /// Downloads the signing line previews into the offline cache, where they are read from.
        /// </summary>
        public static Dictionary<string, string> GetSigningLinePreviews(MsoLanguageID language)
        {
            return DataAs<Dictionary<string, string>>(ReadWebApi("GetSigningLinePreviews", false, "languageId", Language(language)));
        }

        public static HelpFileList GetHelpDownloadList()
        {
            return ReadWebApi<HelpFileList>("GetHelpDownloadList");
        }

        public static byte[] DownloadHelpFile(string fileName)
        {
            return DownloadWebApi("DownloadHelpFile", "fileName", fileName);
        }

        public static HelpVideoList GetHelpVideos()
        {
            return ReadWebApi<HelpVideoList>("GetHelpVideos");
        }
    }
}
