/*
 * Calls a web API method over REST and falls back to a local response cache when the request fails
 * or offline items are in force. Execute first asks OfflineModeManager whether an answer is
 * already cached. Otherwise it tries up to three times with growing timeouts, saves a successful
 * response to the cache, and updates the shared IsOffline and ForcedOfflineDate state. Only a
 * status code of 0 leads to a retry; other failures go straight to the cache. Parameters build the
 * query string, while CacheParameters (Parameters minus those marked OptionalIfOffline) key the
 * cached entries.
 */
using RestSharp;

namespace SoldeTo.Common.OfflineMode
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Web;
	using SoldeTo.Common.General;

	using Newtonsoft.Json;

	public class WebserviceCall
	{
		/// <summary>
		/// Static, so it applies to every call: when set, a 403 raises UnauthorizedAccessException
		/// instead of being treated as an ordinary failure.
		/// </summary>
		public static bool ThrowWhenForbidden { get; set; }

		public string MethodName { get; set; }
		public List<WSParameter> Parameters { get; set; }
		List<WSParameter> cacheParameters;
		/// <summary>
		/// Falls back to Parameters when no reduced list was set, so by default the cache key is
		/// the full parameter list.
		/// </summary>
		public List<WSParameter> CacheParameters { get { return cacheParameters ?? Parameters; } set { cacheParameters = value; } }

		public WebserviceResponse Response { get; set; }
		public List<WsHeader> Headers { get; set; } = new List<WsHeader>();

		public WebserviceCall(string methodName, List<WSParameter> parameters)
		{
			this.MethodName = methodName;
			this.Parameters = parameters;
			// Parameters must not be null here. Optional-offline entries are dropped from the
			// cache key so that a cached response still matches when only those values differ.
			if (Parameters.Any(x => x.OptionalIfOffline))
			{
				CacheParameters = Parameters.Where(x => !x.OptionalIfOffline).ToList();
			}
		}

		private const int RETRY_ONLINE_AFTER_MINUTES = 1;

		public RestSharp.RestResponse Execute(bool useByteArr = false, bool useApiResponse = false, bool useCaching = true, string cachingTag = "", bool useLongTimeout = false)
		{
			bool useOfflineItems = OfflineModeManager.IsForcedOffline;
			bool readOnlyFromCache = false;

			RestSharp.RestResponse restResponse = null;

			// A cache hit with caching on skips the network. readOnlyFromCache stops such a hit
			// from marking the app offline further down.
			if (!useOfflineItems && useCaching && OfflineModeManager.IsAlreadyCached(this, cachingTag))
			{
				useOfflineItems = true;
				readOnlyFromCache = true;
			}

			if (!useOfflineItems)
			{
				// Byte downloads and long calls allow 30 s per attempt. Other calls allow 2, 3 and
				// then 5 s, so a silent server costs about 10 s plus two short sleeps.
				int[] timeouts = useByteArr || useLongTimeout ? new int[] { 30, 30, 30 } : new int[] { 2, 3, 5 };
				Random random = new Random();
				for (int i = 0; i < timeouts.Length; i++)
				{
					var client = RestClientFactory.Create(ConfigSettings.WebApiUrl);
					var request = new RestRequest("api/WebApi/" + MethodName + GetParameterString());
					request.Timeout = TimeSpan.FromSeconds(timeouts[i]);
					AddHeaders(request);

					restResponse = client.Execute(request);

					// Any real status code, even an error, shows the server is reachable, so the
					// forced-offline timestamp is cleared.
					if ((int)restResponse.StatusCode > 0)
					{
						OfflineModeManager.ForcedOfflineDate = null;
					}

					if (restResponse.StatusCode == HttpStatusCode.OK || restResponse.StatusCode == HttpStatusCode.Accepted || restResponse.StatusCode == HttpStatusCode.NoContent)
					{
						if (useApiResponse)
						{
							try
							{
								// If the content is not valid ApiResponseDTO JSON, the exception
								// is swallowed and Response keeps its previous value.
								Response = new WebserviceResponse(MethodName, CacheParameters, JsonConvert.DeserializeObject<ApiResponseDTO>(restResponse.Content), restResponse.StatusCode);
							}
							catch { }
						}
						else
						{
							Response = new WebserviceResponse(MethodName, CacheParameters, useByteArr ? Convert.ToBase64String(restResponse.RawBytes) : restResponse.Content, restResponse.StatusCode);
						}

						// Stores the fresh response under cachingTag for later cached or offline
						// reads.
						OfflineModeManager.SaveWebserviceResponse(Response, cachingTag);

						OfflineModeManager.IsOffline = false;

						break;
					}
					else if (ThrowWhenForbidden && restResponse.StatusCode == HttpStatusCode.Forbidden)
					{
						throw new UnauthorizedAccessException();
					}
					else
					{
						// Status 0 means no HTTP reply arrived, from a timeout or a connection
						// failure. This is the only case that retries, after a random 200–500 ms
						// pause. On the third miss, ForcedOfflineDate records when the server went
						// silent.
						if ((int)restResponse.StatusCode == 0 && !OfflineModeManager.IsForcedOffline)
						{
							if (i < timeouts.Length - 1)
							{
								Thread.Sleep(random.Next(200, 501));
								continue;
							}
							else
							{
								OfflineModeManager.ForcedOfflineDate = DateTime.Now;
							}
						}
						// Non-success codes other than 0, and a 0 on the last attempt, fall back
						// to the cache without further attempts.
						useOfflineItems = true;
						break;
					}
				}
			}
			else
			{
				// Example: with ForcedOfflineDate at 10:00, a call at 10:01:30 resets the stamp
				// and starts a background probe. Calls made before 10:01 only read the cache.
				if (OfflineModeManager.ForcedOfflineDate.HasValue && OfflineModeManager.ForcedOfflineDate.Value.AddMinutes(RETRY_ONLINE_AFTER_MINUTES) < DateTime.Now)
				{
					OfflineModeManager.ForcedOfflineDate = DateTime.Now;
					RetryOnline();
				}
			}

			if (useOfflineItems)
			{
				// Looks up by the full Parameters first, then by the shorter CacheParameters,
				// because successful calls are saved under CacheParameters.
				Response = OfflineModeManager.GetWebserviceResponse(MethodName, Parameters);
				if (Response == null && CacheParameters != null && Parameters.Count > CacheParameters.Count)
				{ // let's try with the cache parameters
					Response = OfflineModeManager.GetWebserviceResponse(MethodName, CacheParameters);
				}

				// When nothing was cached, Response is null; the try block also absorbs the
				// failure of dereferencing it.
				if (useApiResponse)
				{
					try
					{
						Response.Content = JsonConvert.DeserializeObject<ApiResponseDTO>(Response.Content.ToString());
					}
					catch { }
				}

				if (!readOnlyFromCache)
				{
					OfflineModeManager.IsOffline = true;
				}
			}

			// Returns null when no request was made. After a failed request it returns that
			// response, while Response holds whatever the cache supplied.
			return restResponse;
		}

		/// <summary>
		/// Makes a single attempt with the client's default timeout and never reads or writes the
		/// cache. It returns null when forced offline and leaves Response unchanged when the
		/// request fails.
		/// </summary>
		public RestSharp.RestResponse ExecuteOnlineOnly(bool useByteArr = false, bool useApiResponse = false)
		{
			RestSharp.RestResponse restResponse = null;

			if (!OfflineModeManager.IsForcedOffline)
			{
				var client = RestClientFactory.Create(ConfigSettings.WebApiUrl);
				var request = new RestRequest("api/WebApi/" + MethodName + GetParameterString());
				AddHeaders(request);

				restResponse = client.Execute(request);

				if (restResponse.StatusCode == HttpStatusCode.OK || restResponse.StatusCode == HttpStatusCode.Accepted || restResponse.StatusCode == HttpStatusCode.NoContent)
				{
					if (useApiResponse)
					{
						try
						{
							Response = new WebserviceResponse(MethodName, CacheParameters, JsonConvert.DeserializeObject<ApiResponseDTO>(restResponse.Content), restResponse.StatusCode);
						}
						catch { }
					}
					else
					{
						Response = new WebserviceResponse(MethodName, CacheParameters, useByteArr ? Convert.ToBase64String(restResponse.RawBytes) : restResponse.Content, restResponse.StatusCode);
					}
				}
				else if (ThrowWhenForbidden && restResponse.StatusCode == HttpStatusCode.Forbidden)
				{
					throw new UnauthorizedAccessException();
				}
			}

			return restResponse;
		}

		/// <summary>
		/// Reads only by CacheParameters, the key under which Execute saves responses.
		/// </summary>
		public void ExecuteFromCache(bool useApiResponse = false)
		{
			Response = OfflineModeManager.GetWebserviceResponse(MethodName, CacheParameters);
			if (useApiResponse)
			{
				try
				{
					Response.Content = JsonConvert.DeserializeObject<ApiResponseDTO>(Response.Content.ToString());
				}
				catch { }
			}
		}

		/// <summary>
		/// Fire-and-forget probe that Execute does not wait for. It clears ForcedOfflineDate on any
		/// HTTP reply and discards the content.
		/// </summary>
		private async void RetryOnline()
		{
			await Task.Run(() =>
			{
				var client = RestClientFactory.Create(ConfigSettings.WebApiUrl);
				var request = new RestRequest("api/WebApi/" + MethodName + GetParameterString());
				AddHeaders(request);

				var restResponse = client.Execute(request);

				if ((int)restResponse.StatusCode > 0)
				{
					OfflineModeManager.ForcedOfflineDate = null;
				}
			});
		}

		/// <summary>
		/// URL-encodes values but not keys. For example, id=5 and name "a b" give
		/// ?id=5&amp;name=a+b. A null or empty list gives an empty string.
		/// </summary>
		private string GetParameterString()
		{
			if (Parameters != null)
			{
				List<string> queryParts = new List<string>();

				foreach (WSParameter param in Parameters)
				{
					queryParts.Add(param.Key + "=" + HttpUtility.UrlEncode(param.Value));
				}

				if (queryParts.Count > 0)
				{
					return "?" + string.Join("&", queryParts);
				}
			}

			return string.Empty;
		}

		private void AddHeaders(RestRequest request)
		{
			if (Headers != null && Headers.Count > 0)
			{
				foreach (WsHeader header in Headers)
				{
					request.AddHeader(header.Key, header.Value);
				}
			}
		}
	}
}
