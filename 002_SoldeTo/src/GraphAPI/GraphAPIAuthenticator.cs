/*
 * Gets Microsoft Graph delegated access tokens for scopes derived from the add-in's settings,
 * keeps them encrypted in a per-user file, and sends authenticated Graph REST calls.
 * GetAccessToken() turns settings into a bitmask and then a scope list. The overload then reuses
 * the cached token, refreshes it, or falls back to interactive sign-in in a modal browser dialog.
 * Both the code exchange and the refresh post to the tenant's v2.0 token endpoint, and each
 * successful result is written back through StoreTokens for LoadTokens to read next time.
 * CallAPIMethod is static and independent: it only takes a token string.
 */
using System;
using System.IO;
using Microsoft.Win32;
using SoldeTo.Common;
using System.Windows.Threading;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SoldeTo.Util;
using RestSharp;
using System.Linq;
using SoldeTo.Common.General;

namespace SoldeTo.GraphAPI
{
    public class GraphAPIAuthenticator
    {
        public static bool GraphAPIEnabled => SettingsManager.GetGeneralSettingAsBool("ContactSearchUseMicrosoftGraph");

        private static bool? usesNewOutlook;
        public static bool UsesNewOutlook
        {
            get
            {
                // Read once per process and then reused. Only the first two parts of the Office
                // build form the key; for example, "16.0.1234.5678" gives "16.0". The value must
                // be a DWORD equal to 1; if it is missing or of another type, the `as int?` cast
                // yields null and the result is false.
                if (!usesNewOutlook.HasValue)
                {
                    var officeVersionMajor = string.Join(".", ThisAddIn.Instance.Build.Split('.').Take(2));
                    usesNewOutlook = Registry.GetValue($@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Office\{officeVersionMajor}\Outlook\Preferences", "UseNewOutlook", null) as int? == 1;
                }
                return usesNewOutlook.Value;
            }
        }

        private const string TOKEN_FILE_NAME = "573EE4FC-ECEA-4EE1-87FC-8D94A69376A7.dat";
        public static string VELVIREN_FOLDER = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Velviren\\";

        public const string GraphAPI_LOGIN_BASE_URL = "https://login.microsoftonline.com/";
        public static string GraphAPI_BASE_URL => ConfigSettings.GraphApiUrl;

        /// <summary>
        /// Set from outside; when it is null, Authorize shows its dialog on the calling thread's
        /// dispatcher.
        /// </summary>
        public static Dispatcher MainThreadDispatcher { get; set; }

        public string GetAccessToken()
        {
            // offline_access is always requested so the token response carries a refresh token for
            // the refresh path.
            var authPermissions = new List<string>()
            {
                "offline_access"
            };

            // Bit 1 is contact search, bit 2 is diary-date tasks and bit 4 is diary-date
            // appointments. For example, 5 adds the contact scopes and calendars.readwrite but no
            // task scope.
            var permissionSet = GetPermissionsSet();

            //Contacts
            if ((permissionSet & 1) > 0)
            {
                authPermissions.Add("contacts.read");
                authPermissions.Add("user.readbasic.all");
                authPermissions.Add("contacts.read.shared");
            }

            //Tasks
            if ((permissionSet & 2) > 0)
            {
                authPermissions.Add("tasks.readwrite");
            }

            //Calendars
            if ((permissionSet & 4) > 0)
            {
                authPermissions.Add("calendars.readwrite");
            }

            authPermissions = authPermissions.Distinct().ToList();

            return GetAccessToken(authPermissions);
        }

        /// <summary>
        /// Each flag is added at most once, so the result is 0 to 7. For example, Outlook contact
        /// search with diary dates and appointments enabled but tasks off gives 1 + 4 = 5.
        /// </summary>
        private int GetPermissionsSet()
        {
            var contactSearchSource = (ContactSearchSources)SettingsManager.GetGeneralSettingAsInt("ContactSearchSource");
            var contactSearchesEnabled = contactSearchSource == ContactSearchSources.Outlook || contactSearchSource == ContactSearchSources.OutlookAndInterAction;
            var diaryDateEnables = SettingsManager.GetSettingAsBool("DiaryDateEnabled", "Letters");
            var diaryDateTaskEnables = SettingsManager.GetSettingAsBool("DiaryDateOutlookTaskEnabled", "Letters");
            var diaryDateAppointmentEnables = SettingsManager.GetSettingAsBool("DiaryDateOutlookAppointmentEnabled", "Letters");
            
            var value = 0;

            if (contactSearchesEnabled)
                value++;

            if (diaryDateEnables && diaryDateTaskEnables)
                value += 2;

            if (diaryDateEnables && diaryDateAppointmentEnables)
                value += 4;

            return value;
        }

        public string GetAccessToken(List<string> permissions)
        {
            var existingTokens = LoadTokens();

            OAuthResponse response = null;
            bool previousTokenInvalid = false;
            // Interactive sign-in is required when there is no cached token, when the locally
            // assumed refresh-token lifetime ends within 5 minutes, or when any requested scope is
            // missing from the cached scope list.
            if (existingTokens?.OAuthResponse?.access_token == null ||
                existingTokens.RefreshTokenExpiration < DateTime.UtcNow.AddMinutes(5) ||
                permissions.Any(x => !existingTokens.Permissions.Contains(x)))
            {
                response = Authorize(permissions);

                previousTokenInvalid = true;
            }
            else if (existingTokens.AccessTokenExpiration < DateTime.UtcNow.AddMinutes(5))
            {
                response = RequestAccessTokenFromRefreshToken(existingTokens.OAuthResponse.refresh_token, permissions);
            }
            else
            {
                return existingTokens.OAuthResponse.access_token;
            }

            //Make sure response is available
            if (!previousTokenInvalid)
            {
                if (string.IsNullOrWhiteSpace(response?.access_token))
                {
                    response = Authorize(permissions);
                    previousTokenInvalid = true;
                }
            }

            // If sign-in was cancelled or every request failed, nothing is stored and null is
            // returned.
            if (!string.IsNullOrWhiteSpace(response?.access_token))
            {
                try
                {
                    // After a refresh, the cached scope list is kept because it can be a superset
                    // of the request; after sign-in, the requested list is stored. The refresh
                    // lifetime is reset to 14 days from now locally on each store. A non-numeric
                    // expires_in throws in Convert.ToInt32; that exception is logged and the token
                    // is still returned, just not saved.
                    Tokens tokens = new Tokens()
                    {
                        OAuthResponse = response,
                        AccessTokenExpiration = DateTime.UtcNow.AddSeconds(Convert.ToInt32(response.expires_in)),
                        Permissions = previousTokenInvalid ? permissions : existingTokens.Permissions,
                        RefreshTokenExpiration = DateTime.UtcNow.AddDays(14)
                    };

                    StoreTokens(tokens);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
                      
            return response?.access_token;
        }

        private OAuthResponse Authorize(List<string> permissions)
        {
            OAuthResponse response = null;

            // Scopes are joined with %20 because they go into a URL query; response_mode=query
            // asks for the code in the redirect's query string.
            string authorizationUrl = GraphAPI_LOGIN_BASE_URL + ConfigSettings.MicrosoftAuthTenant + "/oauth2/v2.0/authorize" +
                                      "?client_id=" + ConfigSettings.MicrosoftClientId +
                                      "&response_type=code" +
                                      "&response_mode=query" +
                                      $"&scope={string.Join("%20", permissions)}";

            string authCode = null;

            (MainThreadDispatcher ?? Dispatcher.CurrentDispatcher).Invoke(() =>
            {
                var authorizationBrowser = new AuthorizationBrowser();
                authorizationBrowser.GoToUrl(authorizationUrl);

                authorizationBrowser.ShowDialog();

                authCode = authorizationBrowser.Code;
            });          

            if (authCode != null)
            {
                response = RequestAccessToken(authCode, permissions);
            }

            return response;
        }

        /// <summary>
        /// The scope list is joined with plain spaces here because RestSharp form-encodes GetOrPost
        /// parameters.
        /// </summary>
        private OAuthResponse RequestAccessToken(string code, List<string> permissions)
        {
            var client = RestClientFactory.Create(GraphAPI_LOGIN_BASE_URL);

            var clientID = ConfigSettings.MicrosoftClientId;
            var authScope = string.Join(" ", permissions);

            var request = new RestRequest($"/{ConfigSettings.MicrosoftAuthTenant}/oauth2/v2.0/token", Method.Post);
            request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
            request.AddParameter("grant_type", "authorization_code", ParameterType.GetOrPost);
            request.AddParameter("client_id", clientID, ParameterType.GetOrPost);
            request.AddParameter("code", code, ParameterType.GetOrPost);
            request.AddParameter("scope", authScope, ParameterType.GetOrPost);

            OAuthResponse response = null;

            try
            {
                var restResponse = client.Execute(request);

                // An error JSON body still deserializes into an OAuthResponse with a null
                // access_token, which GetAccessToken treats as failure. Exceptions from execution
                // or parsing are logged and give null.
                if (restResponse?.Content != null)
                {
                    response = JsonConvert.DeserializeObject<OAuthResponse>(restResponse.Content);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            return response;
        }

        /// <summary>
        /// Mirrors RequestAccessToken except for the refresh_token grant, with the same null and
        /// error-body behaviour.
        /// </summary>
        private OAuthResponse RequestAccessTokenFromRefreshToken(string refreshToken, List<string> permissions)
        {
            var client = RestClientFactory.Create(GraphAPI_LOGIN_BASE_URL);

            var clientID = ConfigSettings.MicrosoftClientId;
            var authScope = string.Join(" ", permissions);

            var request = new RestRequest($"/{ConfigSettings.MicrosoftAuthTenant}/oauth2/v2.0/token", Method.Post);
            request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
            request.AddParameter("grant_type", "refresh_token", ParameterType.GetOrPost);
            request.AddParameter("client_id", clientID, ParameterType.GetOrPost);
            request.AddParameter("refresh_token", refreshToken, ParameterType.GetOrPost);
            request.AddParameter("scope", authScope, ParameterType.GetOrPost);

            OAuthResponse response = null;

            try
            {
                var restResponse = client.Execute(request);

                if (restResponse?.Content != null)
                {
                    response = JsonConvert.DeserializeObject<OAuthResponse>(restResponse.Content);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            return response;
        }

        /// <summary>
        /// A missing file, a failed decryption or unparsable JSON all return null, which makes
        /// GetAccessToken go to interactive sign-in.
        /// </summary>
        public Tokens LoadTokens()
        {
            try
            {
                var tokensFileContent = File.ReadAllText(VELVIREN_FOLDER + TOKEN_FILE_NAME);
                var decryptedContent = Encryptor.Decrypt(tokensFileContent);
                var tokens = JsonConvert.DeserializeObject<Tokens>(decryptedContent);
                return tokens;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Null is ignored. Otherwise the whole file is replaced with the encrypted JSON, which
        /// LoadTokens decrypts. File-system exceptions are not caught here; GetAccessToken catches
        /// and logs them.
        /// </summary>
        public void StoreTokens(Tokens tokens)
        {
            if (tokens != null)
            {
                var contentToHash = JsonConvert.SerializeObject(tokens);
                var hashedContent = Encryptor.Encrypt(contentToHash);

                if (!Directory.Exists(VELVIREN_FOLDER))
                {
                    Directory.CreateDirectory(VELVIREN_FOLDER);
                }

                File.WriteAllText(VELVIREN_FOLDER + TOKEN_FILE_NAME, hashedContent);
            }
        }

        public static T CallAPIMethod<T>(string requestMethod, string accessToken, Method method = Method.Get, string inputJSON = null)
        {
            var client = RestClientFactory.Create(GraphAPI_BASE_URL);
            var request = new RestRequest(requestMethod, method);
            // The token string is sent as is after "Bearer"; a null or expired token simply
            // produces a non-success status and so the default result.
            request.AddHeader("Authorization", string.Format("{0} {1}", "Bearer", accessToken));
            if (method == Method.Post)
            {
                request.AddHeader("Content-Type", "application/json");
            }

            if (inputJSON != null)
            {
                request.AddJsonBody(inputJSON);
            }

            var response = client.Execute(request);

            // Range(200, 30) covers statuses 200 through 229. Any other status returns default(T),
            // which is null for reference types, and the body is ignored.
            if (response != null && Enumerable.Range(200, 30).Contains((int)response.StatusCode))
            {
                // JObject is parsed directly instead of going through generic deserialization;
                // ChangeType only satisfies the generic return type.
                if (typeof(T) == typeof(JObject))
                    return (T)Convert.ChangeType(JObject.Parse(response.Content), typeof(T));

                return JsonConvert.DeserializeObject<T>(response.Content);
            }

            return default(T);
        }
    }

    /// <summary>
    /// The shape serialized to the token file; both expiry times are UTC.
    /// </summary>
    public class Tokens
    {
        public OAuthResponse OAuthResponse { get; set; }
        public List<string> Permissions { get; set; }
        public DateTime AccessTokenExpiration { get; set; }
        public DateTime RefreshTokenExpiration { get; set; }
    }

    public class OAuthResponse
    {
        public string token_type { get; set; }
        /// <summary>
        /// A count of seconds, kept as a string and converted with Convert.ToInt32 when tokens are
        /// stored.
        /// </summary>
        public string expires_in { get; set; }
        public string access_token { get; set; }
        public string refresh_token { get; set; }
    }
}
