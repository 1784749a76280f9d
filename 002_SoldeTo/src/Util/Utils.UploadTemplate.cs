/*
 * Uploads a saved template file to the web API as a multipart POST and reports whether the API
 * accepted it. The query carries the auth key and template type, plus an overwrite flag and a
 * language id when given. The local file and its folder are deleted once the request is made, or
 * straight away when there is no auth key or type, or when forced offline. True needs both a
 * successful HTTP response and a JSON body whose StatusCode is 200.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using SoldeTo.Common;
using SoldeTo.Common.General;
using System.IO;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        /// <summary>
        /// Form-data field name the file is posted under.
        /// </summary>
        private const string TEMPLATE_FILE_FORM_DATA_NAME = "myFile";

        /// <summary>
        /// Posts the saved copy of a template design to the firm's templates (UploadTemplate) as
        /// the type, in the language selected in the designer; true when the web API took it.
        /// </summary>
        public static bool UploadTemplate(string fullDocumentPath, TemplateType? templateType, bool overwriteTemplate, object selectedLanguage)
        {
            var authKey = AdminPanelWebApi.GetAuthKey();
            if (authKey != null && !string.IsNullOrWhiteSpace(authKey.ToString())
                && templateType != null
                && !Common.OfflineMode.OfflineModeManager.IsForcedOffline)
            {
                var client = RestClientFactory.Create(ConfigSettings.WebApiUrl);

                string resourceUrl = $"api/WebApi/UploadTemplate?authKey={authKey}&type={(int)templateType.Value}";
                if (overwriteTemplate)
                {
                    resourceUrl += "&overwrite=true";
                }

                // Only a boxed int above zero is sent: 3 gives "&languageId=3", while 0 or a
                // non-int value leaves it out.
                if (selectedLanguage is int && (int)selectedLanguage > 0)
                {
                    resourceUrl = $"{resourceUrl}&languageId={(int)selectedLanguage}";
                }

                var request = new RestRequest(resourceUrl, Method.Post);
                request.AddFile(TEMPLATE_FILE_FORM_DATA_NAME, fullDocumentPath);

                var response = client.Execute(request);

                // Cleanup runs before the response is checked, so the file goes either way. The
                // non-recursive Directory.Delete only succeeds when the file was alone in its
                // folder.
                File.Delete(fullDocumentPath);
                Directory.Delete(Path.GetDirectoryName(fullDocumentPath));

                if (!response.IsSuccessful)
                {
                    return false;
                }

                JObject rss;

                try
                {
                    rss = JsonConvert.DeserializeObject<JObject>(response.Content);
                }
                catch (JsonReaderException)
                {
                    return false;
                }

                // A successful HTTP response alone is not enough; the body's own StatusCode must
                // be 200.
                if (rss["StatusCode"].ToObject<int>() == 200)
                {
                    return true;
                }

                return false;
            }

            File.Delete(fullDocumentPath);
            Directory.Delete(Path.GetDirectoryName(fullDocumentPath));
            return false;
        }
    }
}
