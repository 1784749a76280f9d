/*
 * Serves signing-line preview images as base64 strings from the offline-mode webservice cache, and
 * refreshes that cache when it is stale. GetImage reads the cached preview map. On a miss it calls
 * CheckAndDownloadImages once and looks again. CheckAndDownloadImages compares the live
 * signing-line hash from AdminPanelWebApi with the cached hash, and asks AdminPanelWebApi to fetch
 * previews when they differ. The shared fields useDefault and retry decide whether
 * language-specific or default previews are requested.
 */
using SoldeTo.Common.OfflineMode;
using Microsoft.Office.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.TaskPaneControls.SigningLines
{
    public class SigningLinesCacheManager
    {
        /// <summary>
        /// CheckAndDownloadImages sets this to true when the language has no hash of its own.
        /// Nothing here sets it back to false, so from then on GetImage leaves languageId out for
        /// this instance.
        /// </summary>
        bool useDefault = false;
        /// <summary>
        /// Tracks GetImage's single retry. Null means no retry yet, true means a retry is running
        /// and forces a download, and false means the retry missed, so later misses return null
        /// without downloading.
        /// </summary>
        bool? retry = null;

        public string GetImage(string name, MsoLanguageID languageId = MsoLanguageID.msoLanguageIDNone)
        {
            var authKey = AdminPanelWebApi.GetAuthKey();
            if (!String.IsNullOrWhiteSpace(authKey))
            {
                WebserviceResponse res = null;
                List<WSParameter> parameters = new List<WSParameter>() { new WSParameter("authKey", authKey.ToString()) };
                
                if (!useDefault)
                {
                    if (languageId != MsoLanguageID.msoLanguageIDNone)
                    {
                        parameters.Add(new WSParameter("languageId", ((int)languageId).ToString()));
                    }
                }
                
                res = OfflineModeManager.GetWebserviceResponse("GetSigningLinePreviews", parameters);
                Dictionary<string, string> signingLinesPreview = null;
                // The cached data may be a parsed JSON token or a raw JSON string, and both become
                // a map from name to base64 image. Any other shape leaves the map null.
                if (res?.ContentAsApiResponseDTO?.Data is JToken)
                {
                    signingLinesPreview = (res?.ContentAsApiResponseDTO?.Data as JToken)?.ToObject<Dictionary<string, string>>();
                }
                else if (res?.ContentAsApiResponseDTO?.Data is string)
                {
                    signingLinesPreview = JsonConvert.DeserializeObject<Dictionary<string, string>>(res?.ContentAsApiResponseDTO?.Data as string);
                }

                string base64String;
                if (signingLinesPreview != null && signingLinesPreview.TryGetValue(name, out base64String))
                {
                    return base64String;
                }

                // On the first miss, refresh the cache and look once more. For example, a name
                // missing both before and after the download moves retry from null to true to
                // false and yields null.
                if (retry == null)
                {
                    retry = true;
                    CheckAndDownloadImages(languageId);
                    return GetImage(name, languageId);
                }
                else if (retry == true)
                {
                    retry = false;
                }
            }

            return null;
        }

        public void CheckAndDownloadImages(MsoLanguageID languageId = MsoLanguageID.msoLanguageIDNone)
        {
            var authKey = AdminPanelWebApi.GetAuthKey();
            if (!String.IsNullOrWhiteSpace(authKey))
            {
                var parameters = new List<WSParameter>
                {
                    new WSParameter("authKey", authKey.ToString())
                };

                // ToList copies the list, so this cached lookup sends only authKey and gets the
                // default hash. The next lookup also sends languageId.
                var res = OfflineModeManager.GetWebserviceResponse("GetSigningLineHash", parameters.ToList());

                if (languageId != MsoLanguageID.msoLanguageIDNone)
                {
                    parameters.Add(new WSParameter("languageId", ((int)languageId).ToString()));
                }

                var localResponse = OfflineModeManager.GetWebserviceResponse("GetSigningLineHash", parameters);

                var webResponseHash = AdminPanelWebApi.GetSigningLineHash(MsoLanguageID.msoLanguageIDNone);
                var localHash = string.Empty;
                if (languageId != MsoLanguageID.msoLanguageIDNone)
                {
                    localHash = AdminPanelWebApi.GetSigningLineHash(languageId);
                    // A language whose hash is blank or equal to the default hash has no previews
                    // of its own, so the default set is used.
                    if (webResponseHash == localHash || string.IsNullOrWhiteSpace(localHash))
                    {
                        useDefault = true;
                    }
                }
                else
                {
                    useDefault = true;
                }

                bool shouldDownload = false;
                if (useDefault)
                {
                    shouldDownload = webResponseHash != res?.ContentAsApiResponseDTO?.Data?.ToString();
                }
                else
                {
                    shouldDownload = localHash != localResponse?.ContentAsApiResponseDTO?.Data?.ToString();
                }

                // A retry from GetImage downloads even when the hashes match.
                if (shouldDownload || retry == true)
                {
                    if (useDefault)
                    {
                        AdminPanelWebApi.GetSigningLinePreviews(MsoLanguageID.msoLanguageIDNone);
                    }
                    else
                    {
                        AdminPanelWebApi.GetSigningLinePreviews(languageId);
                    }
                }
            }
        }
    }
}
