/*
 * Caches webservice responses per method name, both in memory and as one JSON file per method in a
 * local folder, so results can be served again later. OfflineModeManager loads a method's list
 * lazily (memory first, then file, else empty), replaces any entry with equal parameters and
 * writes the whole list back. It also keeps an in-memory index of parameter sets per caching tag
 * and method; IsAlreadyCached reads it and ClearCache drops one tag. PreCacheManager uses registry
 * timestamps, the auth key and DeleteCacheIfNeeded to decide when to refill the cache from the web
 * API for fixed lists of methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using System.IO;
using System.Web;

namespace SoldeTo.Common.OfflineMode
{
    public class OfflineModeManager
    {
        /// <summary>
        /// One entry per method name, filled by LoadMethodWebserviceResponses. Once a method is
        /// here, its file is not read again, so later reads and writes work on this in-memory list.
        /// </summary>
        public static List<MethodWebserviceResponses> Responses { get; set; } = new List<MethodWebserviceResponses>();

        //Set to true if offline mode is already active
        public static bool? IsOffline { get; set; }

        public static DateTime? ForcedOfflineDate { get; set; } = null;
        /// <summary>
        /// Offline counts as forced exactly while a date is set; setting ForcedOfflineDate back to
        /// null ends it.
        /// </summary>
        public static bool IsForcedOffline { get { return ForcedOfflineDate.HasValue; } }

        /// <summary>
        /// Keyed first by caching tag, then by method name, holding each distinct parameter list
        /// saved. It lives only in memory and stays null until the first save.
        /// </summary>
        public static Dictionary<string, Dictionary<string, List<List<WSParameter>>>> CachedResponseSignatures { get; set; } = null;

        /// <summary>
        /// A null response is ignored. Example: the list for a method holds a response with
        /// parameters id=5, and a new id=5 response arrives; the old one is removed and the new one
        /// appended, so the count stays the same and the file is rewritten.
        /// </summary>
        public static void SaveWebserviceResponse(WebserviceResponse response, string cachingTag = "")
        {
            if (response != null)
            {
                SaveToCachedResponseSignatures(response, cachingTag);
                MethodWebserviceResponses methodWebserviceResponses = LoadMethodWebserviceResponses(response.MethodName);
                WebserviceResponse alreadyCachedResponse = methodWebserviceResponses.Responses.FirstOrDefault(x => x.HasSameParameters(response.Parameters));
                if (alreadyCachedResponse != null)
                {
                    methodWebserviceResponses.Responses.Remove(alreadyCachedResponse);
                }
                methodWebserviceResponses.Responses.Add(response);
                SaveMethodWebserviceResponses(methodWebserviceResponses);
            }
        }

        /// <summary>
        /// Creates the outer and inner dictionaries on demand. A parameter list is added only if no
        /// stored list matches it by WebserviceResponse.SameParameters, so repeated saves of one
        /// call leave a single entry. The default empty tag is an ordinary key.
        /// </summary>
        private static void SaveToCachedResponseSignatures(WebserviceResponse response, string cachingTag)
        {
            if (CachedResponseSignatures == null)
            {
                CachedResponseSignatures = new Dictionary<string, Dictionary<string, List<List<WSParameter>>>>();
            }
            Dictionary<string, List<List<WSParameter>>> innerDic;
            if (!CachedResponseSignatures.TryGetValue(cachingTag, out innerDic))
            {
                innerDic = new Dictionary<string, List<List<WSParameter>>>();
                CachedResponseSignatures[cachingTag] = innerDic;
            }
            List<List<WSParameter>> parametersOfResponses;
            if (!innerDic.TryGetValue(response.MethodName, out parametersOfResponses))
            {
                parametersOfResponses = new List<List<WSParameter>>();
                innerDic[response.MethodName] = parametersOfResponses;
            }
            if (!parametersOfResponses.Any(x => WebserviceResponse.SameParameters(x, response.Parameters)))
            {
                parametersOfResponses.Add(response.Parameters);
            }
        }

        /// <summary>
        /// Only the index for this tag goes; the files and the Responses lists remain.
        /// GetWebserviceResponse can still return those responses while IsAlreadyCached reports
        /// false for the tag.
        /// </summary>
        public static void ClearCache(string cachingTag)
        {
            if (CachedResponseSignatures != null && CachedResponseSignatures.ContainsKey(cachingTag))
            {
                CachedResponseSignatures.Remove(cachingTag);
            }
        }

        /// <summary>
        /// True only if a response with this tag, method name and matching parameters was saved
        /// since the tag was last cleared; a missing level at any depth gives false.
        /// </summary>
        public static bool IsAlreadyCached(WebserviceCall wsCall, string cachingTag)
        {
            if (CachedResponseSignatures == null)
            {
                return false;
            }
            Dictionary<string, List<List<WSParameter>>> innerDic;
            if (!CachedResponseSignatures.TryGetValue(cachingTag, out innerDic))
            {
                return false;
            }
            List<List<WSParameter>> parametersOfResponses;
            if (!innerDic.TryGetValue(wsCall.MethodName, out parametersOfResponses))
            {
                return false;
            }
            return parametersOfResponses.Any(x => WebserviceResponse.SameParameters(x, wsCall.Parameters));
        }

        /// <summary>
        /// Returns null when nothing matches. A method not yet known still gets an empty list added
        /// to Responses by the load.
        /// </summary>
        public static WebserviceResponse GetWebserviceResponse(string methodName, List<WSParameter> parameters)
        {
            return LoadMethodWebserviceResponses(methodName).Responses.FirstOrDefault(x => x.HasSameParameters(parameters));
        }

        /// <summary>
        /// Unlike SaveWebserviceResponse, this merge does not touch CachedResponseSignatures. If
        /// the batch has two responses with equal parameters, the later one wins. The file is
        /// written once, after the loop.
        /// </summary>
        public static void AddAndOverWriteResponses(MethodWebserviceResponses preCachedResponsedList)
        {
            if (preCachedResponsedList != null)
            {
                MethodWebserviceResponses methodWebserviceResponses = LoadMethodWebserviceResponses(preCachedResponsedList.MethodName);
                foreach (WebserviceResponse response in preCachedResponsedList.Responses)
                {
                    WebserviceResponse alreadyCachedResponse = methodWebserviceResponses.Responses.Where(x => x.HasSameParameters(response.Parameters)).FirstOrDefault();
                    if (alreadyCachedResponse != null)
                    {
                        methodWebserviceResponses.Responses.Remove(alreadyCachedResponse);
                    }
                    methodWebserviceResponses.Responses.Add(response);
                }
                SaveMethodWebserviceResponses(methodWebserviceResponses);
            }
        }

        /// <summary>
        /// Ends with a backslash because file names are appended directly to it.
        /// </summary>
        public static string OFFLINE_MODE_FOLDER = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Velviren\\OfflineMode\\";

        private const string CACHE_DELETEDATE_REG_KEY = "LastCacheDeleteDate";
        /// <summary>
        /// Days between full cache deletions, measured from the time stored under
        /// CACHE_DELETEDATE_REG_KEY.
        /// </summary>
        private const int DELETE_INTERVAL_DAYS = 47;

        //Deletes the whole cache if the time is up for the next cache delete
        public static bool DeleteCacheIfNeeded()
        {
            if (AdminPanelWebApi.TestConnection()) // do not do the deletion if offline-- so a user can still work
            {
                var lastDeleteTimestampString = Microsoft.Win32.Registry.GetValue(ConfigSettings.VelvirenKeyFolder, CACHE_DELETEDATE_REG_KEY, null) as string;
                DateTime lastDeleteTimestamp;
                // A missing or unparsable value stores the current time without deleting, so the
                // first deletion comes a full interval later. Example: a stored time 50 days old
                // gives 50 > 47, so the cache is deleted, the time reset and true returned.
                if (lastDeleteTimestampString != null && DateTime.TryParse(lastDeleteTimestampString, out lastDeleteTimestamp))
                {
                    if (lastDeleteTimestamp.AddDays(DELETE_INTERVAL_DAYS) < DateTime.Now)
                    {
                        DeleteAllCache();
                        Microsoft.Win32.Registry.SetValue(ConfigSettings.VelvirenKeyFolder, CACHE_DELETEDATE_REG_KEY, DateTime.Now.ToString());
                        return true;
                    }
                }
                else
                {
                    //update registry if no value set so far (Migration)
                    Microsoft.Win32.Registry.SetValue(ConfigSettings.VelvirenKeyFolder, CACHE_DELETEDATE_REG_KEY, DateTime.Now.ToString());
                }

                try
                {
                    // The marker lives in the cache folder, so DeleteAllCache removes it too and a
                    // later call creates it again and returns true. If the folder does not exist,
                    // File.Create throws, the catch swallows it and the method returns false.
                    if (!File.Exists(OFFLINE_MODE_FOLDER + "GetAuthor2.json"))
                    {
                        //Detection of first time cache usage and start up.
                        File.Create(OFFLINE_MODE_FOLDER + "GetAuthor2.json").Close();
                        return true;
                    }
                }
                catch { }
            }
            return false;
        }


        /// <summary>
        /// Deletes only top-level files. The first failure ends the loop silently, leaving the
        /// rest. Lists already in Responses are not cleared, so a later save writes them back to
        /// disk.
        /// </summary>
        private static void DeleteAllCache()
        {
            try
            {
                string[] files = Directory.GetFiles(OFFLINE_MODE_FOLDER);
                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }
            catch { }
        }

        /// <summary>
        /// The lookup order is memory, then file, then a new empty list. The result is added to
        /// Responses, so each method's file is read at most once per process. An unreadable file or
        /// invalid JSON counts as no file. A null name returns null.
        /// </summary>
        private static MethodWebserviceResponses LoadMethodWebserviceResponses(string methodName)
        {
            if (methodName != null)
            {
                MethodWebserviceResponses cachedResponse = Responses.FirstOrDefault(x => x.MethodName == methodName);
                if (cachedResponse == null)
                {
                    try
                    {
                        string cachedFile = OFFLINE_MODE_FOLDER + methodName + ".json";
                        if (File.Exists(cachedFile))
                        {
                            string cachedText = File.ReadAllText(cachedFile);
                            if (!string.IsNullOrWhiteSpace(cachedText))
                            {
                                cachedResponse = JsonConvert.DeserializeObject<MethodWebserviceResponses>(cachedText);
                            }
                        }
                    }
                    catch { }
                    if (cachedResponse == null)
                    {
                        cachedResponse = new MethodWebserviceResponses(methodName);
                    }
                    Responses.Add(cachedResponse);
                }
                return cachedResponse;
            }
            return null;
        }



        /// <summary>
        /// Serializes the whole method list and overwrites its file, creating the folder first if
        /// needed. Exceptions here are not caught, unlike when loading.
        /// </summary>
        private static void SaveMethodWebserviceResponses(MethodWebserviceResponses responses)
        {
            if (responses != null)
            {
                string json = JsonConvert.SerializeObject(responses);
                if (!Directory.Exists(OFFLINE_MODE_FOLDER))
                {
                    Directory.CreateDirectory(OFFLINE_MODE_FOLDER);
                }
                File.WriteAllText(OFFLINE_MODE_FOLDER + responses.MethodName + ".json", json);
            }
        }
    }


    public class PreCacheManager
    {
        private const string PRE_CACHE_REG_KEY = "LastPreCache";
        private const string PRE_CACHE_AUTHKEY_REG_KEY = "LastPreCacheAuthKey";
        private const int INTERVAL_DAYS = 7;

        /// <summary>
        /// Created on the first access of Instance.
        /// </summary>
        private static PreCacheManager instance;
        public static PreCacheManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PreCacheManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// The timestamp is read before DeleteCacheIfNeeded, and a deletion clears it. Nothing runs
        /// without an auth key. Otherwise a run needs no timestamp or one older than seven days. A
        /// changed key forces a full pre-cache by passing null. If login fails, the method returns
        /// before storing a timestamp, so the next call tries again. Example: same key, last run 8
        /// days ago, gives PreCacheAll with that date.
        /// </summary>
        public void UpdateIfNeeded()
        {
            DateTime? lastUpdate = GetUpdateTimeStamp();
            if (OfflineModeManager.DeleteCacheIfNeeded())
            {
                lastUpdate = null;
            }
            LastPreCacheAuthKey isSameAsLastAuthKey = GetLastPreCacheAuthKey();
            if (isSameAsLastAuthKey != LastPreCacheAuthKey.NoAuthKey)
            {
                if (!lastUpdate.HasValue || lastUpdate.Value.AddDays(INTERVAL_DAYS) < DateTime.Now)
                {
                    if (isSameAsLastAuthKey == LastPreCacheAuthKey.DifferentAuthKey)
                    {
                        lastUpdate = null;
                    }
                    if (AdminPanelWebApi.AssureLogin(OperationType.Precache) == null)
                    {
                        return;
                    }
                    PreCacheAll(lastUpdate);
                    SetUpdateTimeStamp(DateTime.Now);
                }
            }
        }

        /// <summary>
        /// Only these methods get lastUpdate, and their results are merged into the cache as
        /// MethodWebserviceResponses JSON. The other lists differ only in the flags passed to
        /// PreCacheSimpleWebMethod.
        /// </summary>
        private List<string> PreCacheWebMethods { get; set; } = new List<string>() { "DownloadTemplate", "GetTemplates", "DownloadCompanyNameTemplateAsXml", "GetACompany", "ConvertTOOOXMLAndDownloadTemplate", "GetCompanyLogo", "GetAuthor", "GetAuthors", "GetAddress", "GetAddresses", "GetAuthorLocations", "GetTemplateACompany" };
        private List<string> SimplePreCacheWebMethods { get; set; } = new List<string>() { "GetCompanySettings", "DownloadCompanyAddendaExhibitTemplateAsXml", "DownloadCoverPageTemplateAsXml", "GetCurrentACompany", "DownloadCompanyFirmListStructure", "GetIsValidAuthKeyWithTest", "DownloadSigningLineTemplateAsXml", "GetACompanies", "GetCurrentACompany", "GetCurrentLocation", "GetCurrentACompany", "GetCurrentAuthor", "GetCurrentAssistantId", "GetFavouriteAuthors", "GetAllTemplates", "GetFavoriteTemplates", "DownloadTopDraftDateStampAsXml", "DownloadLeftDraftDateStampAsXml", "DownloadRightDraftDateStampAsXml", "GetCompanyMultiPrintSettings", "GetAllAvailableDropdowns" };
        private List<string> SimplePreCacheWebMethodsByteArr { get; set; } = new List<string>() { "DownloadCompanyFirmListDocument" };
        private List<string> SimplePreCacheWebMethodsApiResponse { get; set; } = new List<string>() { "GetParagraphNumberingSchemes", "GetFirmParagraphNumberingSchemes" };
        private List<string> NoParamterPreCacheWebMethods { get; set; } = new List<string>() { "DownloadTranslations" };

        public PreCacheManager() { }

        /// <summary>
        /// A null result or unparsable JSON for one method skips only that method; the loops
        /// continue.
        /// </summary>
        private void PreCacheAll(DateTime? lastUpdate = null)
        {
            foreach (string methodName in SimplePreCacheWebMethods)
            {
                AdminPanelWebApi.PreCacheSimpleWebMethod(methodName);
            }

            foreach (string webMethod in PreCacheWebMethods)
            {
                string precacheResult = AdminPanelWebApi.PreCacheWebMethod(webMethod, lastUpdate);
                if (precacheResult != null)
                {
                    try
                    {
                        OfflineModeManager.AddAndOverWriteResponses(JsonConvert.DeserializeObject<MethodWebserviceResponses>(precacheResult));
                    }
                    catch { }
                }
            }

            foreach (string methodName in SimplePreCacheWebMethodsByteArr)
            {
                AdminPanelWebApi.PreCacheSimpleWebMethod(methodName, true);
            }

            foreach (string methodName in SimplePreCacheWebMethodsApiResponse)
            {
                AdminPanelWebApi.PreCacheSimpleWebMethod(methodName, false, true);
            }

            foreach (string methodName in NoParamterPreCacheWebMethods)
            {
                AdminPanelWebApi.PreCacheSimpleWebMethod(methodName, false, false, true);
            }
        }

        /// <summary>
        /// Compares the current key with the one stored by the last successful pre-cache. A blank
        /// key gives NoAuthKey. When no key was stored yet, the result is DifferentAuthKey.
        /// </summary>
        private LastPreCacheAuthKey GetLastPreCacheAuthKey()
        {
            var authKey = AdminPanelWebApi.GetAuthKey();
            if (!string.IsNullOrWhiteSpace(authKey.ToString()))
            {
                var lastAuthKey = Microsoft.Win32.Registry.GetValue(ConfigSettings.VelvirenKeyFolder, PRE_CACHE_AUTHKEY_REG_KEY, null) as string;
                if (lastAuthKey != null && authKey == lastAuthKey)
                {
                    return LastPreCacheAuthKey.SameAuthKey;
                }
                return LastPreCacheAuthKey.DifferentAuthKey;
            }
            return LastPreCacheAuthKey.NoAuthKey;
        }

        /// <summary>
        /// A blank key is not written, so the previously stored key remains for the next
        /// comparison.
        /// </summary>
        private void SetUpdateTimeStamp(DateTime timeStamp)
        {
            Microsoft.Win32.Registry.SetValue(ConfigSettings.VelvirenKeyFolder, PRE_CACHE_REG_KEY, timeStamp.ToString());
            var authKey = AdminPanelWebApi.GetAuthKey();
            if (!string.IsNullOrWhiteSpace(authKey.ToString()))
            {
                Microsoft.Win32.Registry.SetValue(ConfigSettings.VelvirenKeyFolder, PRE_CACHE_AUTHKEY_REG_KEY, authKey);
            }
        }

        /// <summary>
        /// Returns null when the value is missing, not a string or unparsable. It is parsed with
        /// DateTime.TryParse, the counterpart of the ToString used by SetUpdateTimeStamp.
        /// </summary>
        private DateTime? GetUpdateTimeStamp()
        {
            var timeStamp = Microsoft.Win32.Registry.GetValue(ConfigSettings.VelvirenKeyFolder, PRE_CACHE_REG_KEY, null);
            if (timeStamp is string)
            {
                DateTime parsedTimestamp = DateTime.Now;
                if (DateTime.TryParse(timeStamp as string, out parsedTimestamp))
                {
                    return parsedTimestamp;
                }
            }
            return null;
        }
    }
}
