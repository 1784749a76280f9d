/*
 * Builds a status page for the API web server. Page_Load fills protected string fields from
 * several sources: an in-process health check, the current thread's culture and identities,
 * application defaults read through a data adapter, an HTTP GET to the HealthCheck endpoint on the
 * same host, the static application server status and the logging configuration. Most lookups
 * catch their own failures and put the error message where the value would go.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.Security.Principal;
using System.IdentityModel.Claims;
using System.Net;
using System.IO;

namespace ZalsaRen.InterAction.API.WebServer {
	public class SystemStatus : System.Web.UI.Page {
		/// <summary>
		/// The fields are protected so the page markup, which derives from this class, can read
		/// them. Most are set in Page_Load.
		/// </summary>
		protected string pageTitleText;

		protected string companyNameText;

		protected string databaseServerLabel;
		protected string databaseServerText;
		protected string databaseNameLabel;
		protected string databaseNameText;
		protected string databasePortLabel;
		protected string databasePortText;
		protected string coreAPIVersionLabel;
		protected string coreAPIVersionText;
		protected string runningAsLabel;
		protected string runningAsText;
		protected string targetPlatformAsLabel;
		protected string targetPlatformAsText;
		protected string monthDayPatternText;
		protected string shortDatePatternText;
		protected string shortTimePatternText;
		protected string timeSeparatorText;
		protected string currentDateTimeText;
		protected string serverUserText;
		protected string ietfLanguageText;
		protected string trustedDomains;
		protected string authenticationMethod;
		protected string hmacKeySet;
		protected string hmacPublicEncryptionKeySet;
		protected string hmacPrivateEncryptionKeySet;
		protected string wcfServiceStatus;
		protected string appServerStatus;
		protected string loggingIPAddress;

		protected string appServerDetails;

		/// <summary>
		/// Returns one HTML table row with a label cell and a value cell. BuildAppServerDetails
		/// passes an empty label, so only its value text shows.
		/// </summary>
		protected string Config(string configLabel, string configValue) {
			return string.Format("<tr><td class=\"configLabel\">{0}</td><td class=\"configValue\">{1}</td></tr>",
				configLabel, configValue);
		}

		protected void Page_Load(object sender, EventArgs e) {
            Title = WebServerResources.SystemStatusPageName;

			// The health check runs in-process, so these database and version values do not pass
			// through the web service.
			ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.UnauthenticatedService.HealthCheckImpl healthCheckImpl = new CoreAdapter.ServiceImpl.UnauthenticatedService.HealthCheckImpl();
			ZalsaRen.InterAction.API.Transport.Responses.HealthCheckResponse healthCheckResult = healthCheckImpl.Execute();

			pageTitleText = WebServerResources.SystemStatusPageName;
			companyNameText = WebServerResources.CompanyName;
			databaseServerLabel = WebServerResources.DatabaseServerNameLabel;
			databaseServerText = healthCheckResult.DatabaseServerName;
			databaseNameLabel = WebServerResources.DatabaseNameLabel;
			databaseNameText = healthCheckResult.DatabaseName;
			databasePortLabel = WebServerResources.DatabasePortLabel;
			databasePortText = healthCheckResult.DatabasePort.ToString();
			coreAPIVersionLabel = WebServerResources.CoreAPIVersionLabel;
			coreAPIVersionText = healthCheckResult.Version;
			runningAsLabel = WebServerResources.RunningAsLabel;
			targetPlatformAsLabel = WebServerResources.TargetPlatformAsLabel;
			targetPlatformAsText = GetTargetPlatform();

			// The patterns shown are those of the culture on the thread handling this request.
			CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;
			monthDayPatternText = cultureInfo.DateTimeFormat.MonthDayPattern;
			shortDatePatternText = cultureInfo.DateTimeFormat.ShortDatePattern;
			shortTimePatternText = cultureInfo.DateTimeFormat.ShortTimePattern;
			timeSeparatorText = cultureInfo.DateTimeFormat.TimeSeparator;
			currentDateTimeText = DateTime.Now.ToString();

			ietfLanguageText = cultureInfo.IetfLanguageTag;
			// This is the Windows account the code runs under, which can differ from the request
			// principal read below.
			WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();
			serverUserText = windowsIdentity != null ? windowsIdentity.Name : "Unknown";

			// runningAs becomes "Unknown" when there is no principal or when an authenticated
			// principal has an empty name. It becomes a fixed message when the principal is not
			// authenticated, and the identity name otherwise.
			IPrincipal principal = Thread.CurrentPrincipal;
			string runningAs = "Unknown";
			if (principal != null) {
				if (!principal.Identity.IsAuthenticated) {
					runningAs = "Identity of the current principal is not authenticated";
				}
				else {
					runningAs = principal.Identity.Name;
				}
			}
			if (runningAs == "") {
				runningAs = "Unknown";
			}
			runningAsText = runningAs;

			#region AppDefaults

			// These helpers do not throw. A failed lookup returns the base exception's message as
			// the value. The key entries show only whether a value exists.
			trustedDomains = GetAppDefaultValue(ZalsaRen.InterAction.API.Common.InterActionConstants.ApplicationDefaultId.AppServerSupportedDomainNames.SingleId);
			authenticationMethod = GetAppDefaultValue(ZalsaRen.InterAction.API.Common.InterActionConstants.ApplicationDefaultId.APIAuthMethod.SingleId);
			hmacKeySet = IsAppDefaultSet(ZalsaRen.InterAction.API.Common.InterActionConstants.ApplicationDefaultId.APIHMACKey.SingleId);
			hmacPrivateEncryptionKeySet = IsAppDefaultSet(ZalsaRen.InterAction.API.Common.InterActionConstants.ApplicationDefaultId.APIPrivateKeyForEncryption.SingleId);
			hmacPublicEncryptionKeySet = IsAppDefaultSet(ZalsaRen.InterAction.API.Common.InterActionConstants.ApplicationDefaultId.APIPublicKeyForEncryption.SingleId);
			#endregion

			string wcfServiceUrl = string.Format("{0}://{1}{2}{3}/UnauthenticatedService.svc/IAServer/Unauthenticated/HealthCheck",
				Request.Url.Scheme,
				Request.Url.Host,
				Request.Url.Port == 80 ? string.Empty : (":" + Request.Url.Port),
				Request.ApplicationPath);


			// The result is a status code name such as OK, or an error message, never the response
			// body.
			wcfServiceStatus = this.CallService("GET", wcfServiceUrl);
			BuildAppServerDetails();
			loggingIPAddress = ZalsaRen.InterAction.API.Core.Logging.LogConfigurationDirector.Instance.GetLoggingIPAddressForAPIServer();

		}

		private void BuildAppServerDetails() {
			appServerStatus = AppServerStatus.CheckAppServerStatus();
			appServerStatus += Config("", string.Format("Server: <a href=\"{0}\">{1}</a>", AppServerStatus.Url, AppServerStatus.Url));
			// The details are null while the application server cannot be read; the fields are then shown blank.
			var appServerDetails = AppServerStatus.AppServerDetails ?? new ZalsaRen.InterAction.API.Core.Directors.VersionChecksDirector.AppServerEvnAndDatabaseVersion();
			appServerStatus += Config("", string.Format("Version: {0}", appServerDetails.AppServerVersion));
			appServerStatus += Config("", string.Format("DB Host: {0}", appServerDetails.AppServerDbHostName));
			appServerStatus += Config("", string.Format("DB Version: {0}", appServerDetails.DatabaseVersion));
			appServerStatus += Config("", string.Format("DB Name: {0}", appServerDetails.AppServerDbInstance));
			// A PollingIncrement of 0 or below shows "OFF" with no unit, 1 shows "1 second", and
			// 30 shows "30 seconds".
			appServerStatus += Config("", string.Format("Polling Intervals: {0} {1}",
				AppServerStatus.PollingIncrement <= 0 ? "OFF" : AppServerStatus.PollingIncrement.ToString(),
				AppServerStatus.PollingIncrement > 1 ? "seconds" : AppServerStatus.PollingIncrement == 1 ? "second" : ""));
			// Year 1 is DateTime's default value, so an unset time shows blank.
			appServerStatus += Config("", string.Format("Last Successful Connection: {0}",
				AppServerStatus.LastSuccessfulConnection.Year == 1 ? "" : AppServerStatus.LastSuccessfulConnection.ToString()));
		}

		/// <summary>
		/// Reads the machine type and PE kind of the executing assembly. peKind is a flags value,
		/// so a combination such as ILOnly with Required32Bit matches no case and adds nothing; an
		/// unlisted machine also adds nothing. If GetPEKind throws, whatever was built so far is
		/// returned with " Unknown" appended.
		/// </summary>
		private string GetTargetPlatform() {
			StringBuilder sb = new StringBuilder();

			try {
				Assembly myAss = Assembly.GetExecutingAssembly();
				PortableExecutableKinds peKind;
				ImageFileMachine machine;
				myAss.ManifestModule.GetPEKind(out peKind, out machine);
				switch (machine) {
					case ImageFileMachine.IA64:
						sb.Append(" 64-bit (x64)");
						break;
					case ImageFileMachine.I386:
						sb.Append(" 32-bit (x86)");
						break;
					case ImageFileMachine.AMD64:
						sb.Append(" 64-bit (AMD64)");
						break;
				}
				switch (peKind) {
					case PortableExecutableKinds.ILOnly:
						sb.Append(" - ILOnly");
						break;
					case PortableExecutableKinds.NotAPortableExecutableImage:
						sb.Append(" - NotAPortableExecutableImage");
						break;
					case PortableExecutableKinds.PE32Plus:
						sb.Append(" - PE32Plus");
						break;
					case PortableExecutableKinds.Required32Bit:
						sb.Append(" - Required32Bit");
						break;
					case PortableExecutableKinds.Unmanaged32Bit:
						sb.Append(" - Unmanaged32Bit");
						break;
				}

				return sb.ToString();
			} catch (Exception) {
				return sb.ToString() + " Unknown";
			}
		}

		/// <summary>
		/// Returns "Set" for a non-empty value and "Not Set" otherwise, so the value itself never
		/// reaches the page.
		/// </summary>
		private string IsAppDefaultSet(int appDefaultId) {
			try {
				string appDefault = GetAppDefaultValueInternal(appDefaultId);
				return string.IsNullOrEmpty(appDefault) ? "Not Set" : "Set";
			} catch (Exception exception) {
				return exception.GetBaseException().Message;
			}
		}

		private string GetAppDefaultValue(int appDefaultId) {
			try {
				return GetAppDefaultValueInternal(appDefaultId);
			} catch (Exception exception) {
				return exception.GetBaseException().Message;
			}
		}

		/// <summary>
		/// Takes the value of the first row found for the id. If there is no row, indexing throws,
		/// and the callers show that exception's message.
		/// </summary>
		private string GetAppDefaultValueInternal(int appDefaultId) {
			string rtnValue;
			ZalsaRen.InterAction.API.Data.DataAdapterFactory dataAdapterFactory = new ZalsaRen.InterAction.API.Data.DataAdapterFactory();
			ZalsaRen.InterAction.API.Data.Adapters.IApplicationDefaultDataAdapter da = dataAdapterFactory.CreateApplicationDefaultAdapter();
			var typedResult = da.FindBySingleID(appDefaultId);
			rtnValue = typedResult[0].Value;
			return rtnValue;
		}

		/// <summary>
		/// An HTTP error status arrives as a WebException and is reported from its response. Any
		/// other failure, including a WebException with no response, ends in the outer catch and
		/// returns the base exception message.
		/// </summary>
		private string CallService(string method, string url) {
			string responseResult;
			try {
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Credentials = CredentialCache.DefaultCredentials;
				// Timeout is in milliseconds, so 1,000,000 allows about 16.7 minutes.
				request.Timeout = 1000000;
				request.Method = method;
				try {
					using (HttpWebResponse response = (HttpWebResponse)request.GetResponse()) {
						responseResult = GetResponseResult(response);
					}
				} catch (WebException webException) {
					responseResult = GetResponseResult((HttpWebResponse)webException.Response);
				}
			} catch (Exception exception) {
				responseResult = exception.GetBaseException().Message;
			}
			return responseResult;
		}

		/// <summary>
		/// Returns the status code name, for example OK or InternalServerError. The body is read to
		/// the end and discarded.
		/// </summary>
		private string GetResponseResult(HttpWebResponse response) {
			string responseResult;
			responseResult = response.StatusCode.ToString();
			using (StreamReader sr = new StreamReader(response.GetResponseStream())) {
				sr.ReadToEnd();
			}
			return responseResult;
		}

	}
}
