using System;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IdentityModel.Policy;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.ServiceModel;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Provider;
using ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit;
using ZalsaRen.InterAction.API.WebServer.Providers;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Provider.Interfaces;

namespace ZalsaRen.InterAction.API.WebServer {
	/// <summary>
	/// Static helpers that build a WCF service host's endpoints and behaviors and read application
	/// defaults at startup, before any request has arrived.
	/// </summary>
	public static class ServiceHostUtil {
		/// <summary>
		/// Cached only when no CoreRequest was current at first use; after that every caller shares
		/// this one director.
		/// </summary>
		private static ApplicationDefaultDirector m_AppDefaultDirector = null;

		/// <summary>
		/// Every endpoint this class adds gets this binding namespace, so endpoint metadata and the
		/// mex workaround stay in step.
		/// </summary>
		public static string BindingNamespace {
			get {
				return "http://www.crm-vendor.example/v1.0/API/WebServer";
			}
		}

		#region Add Service Behaviors

		public static void AddMexEndpoint(ServiceHost host, string address) {
			Binding mexBinding = CreateMexBinding();
			Uri absoluteAddress;
			bool useHttps = Uri.TryCreate(address, UriKind.Absolute, out absoluteAddress)
				? absoluteAddress.Scheme == Uri.UriSchemeHttps
				: (!host.BaseAddresses.Any(url => url.Scheme == Uri.UriSchemeHttp) && host.BaseAddresses.Any(url => url.Scheme == Uri.UriSchemeHttps));
			if (useHttps) {
				var httpsMexBinding = new CustomBinding(new HttpsTransportBindingElement());
				httpsMexBinding.Name = "CustomMexBinding";
				mexBinding = httpsMexBinding;
			}
			try {
				ServiceEndpoint mexEndpoint = host.AddServiceEndpoint("IMetadataExchange", mexBinding, address);

				// The following is a work-around that prevents the ws18000 service from stopping on start up.
				// Without this work-around the issue results in a InvalidOperationException often with the following message:
				// 'The ServiceMetadataBehavior with Name 'HttpBindingGetMetadataEndpoint' and type 
				// 'System.ServiceModel.Configuration.OverridableServiceMetadataPropertiesElement' was not found 
				// in an extension collection.'
				mexEndpoint.Binding.Namespace = BindingNamespace;
			}
			catch (Exception err) {
				throw err;
			}
		}

		/// <summary>
		/// The SSO case reads two app settings, compared case-sensitively: "true" and "Transport"
		/// count, "True" and "transport" do not. Other endpoint types follow the default binding
		/// from EndpointBindingMetadata.
		/// </summary>
		private static bool BindingMetadataConfiguredForTransportSecurity(EndpointUtilities.TargetEndpointTypeValue targetEndpointType) {
			if (targetEndpointType == EndpointUtilities.TargetEndpointTypeValue.SSO) {
				// If this is associated with the SSO (or StandardSso) virtual directory then the BasicHttpBinding for meta data exchange 
				// applies BasicHttpSecurityMode.Transport if the SiteRequiresSSL or the ConfigurationSecurityMode AppSetting 
				// values are set appropriately.
				string siteRequiresSSLString = ConfigurationManager.AppSettings["SiteRequiresSSL"];
				if (((siteRequiresSSLString != null) && (siteRequiresSSLString.Length > 0)) && (siteRequiresSSLString == "true")) {
					return true;
				}
				string configurationSecurityMode = ConfigurationManager.AppSettings["ConfigurationSecurityMode"];
				if (((configurationSecurityMode != null) && (configurationSecurityMode.Length > 0)) && (configurationSecurityMode == "Transport")) {
					return true;
				}
				return false;  // If it is not configured, return false.
			}

			// The remaining logic performs the means by which non-SSO based endpoints (and their metadata) are configured.
			EndpointBindingMetadata ebm = EndpointBindingMetadata.GetInstance();
			// This ebm.DefaultBinding value is derived from the EndpointBindingMetaData section in the web.config file.
			EndpointBindingMetadata.BindingType bindingType = ebm.DefaultBinding;

			// Only a BasicHttpBinding default is read from the BasicHttp settings; every other
			// binding type falls through to the WsHttp settings.
			if (bindingType == EndpointBindingMetadata.BindingType.BasicHttpBinding) {
				return (
				  (
					(ebm.BasicHttpBindingDefaults.Security.Mode == BasicHttpSecurityMode.Transport) ||
					(ebm.BasicHttpBindingDefaults.Security.Mode == BasicHttpSecurityMode.TransportWithMessageCredential)
				  )
				);
			}

			return (
			  (ebm.WsHttpBindingDefaults.Security.Mode == SecurityMode.Transport) ||
			  (ebm.WsHttpBindingDefaults.Security.Mode == SecurityMode.TransportWithMessageCredential)
			);
		}

		/// <summary>
		/// Reuses a ServiceDebugBehavior that already exists so the description never holds two,
		/// because WCF rejects duplicate behavior types. Fault details are on only for the exact
		/// lowercase value "true".
		/// </summary>
		public static void AddDebugBehavior(ServiceHost host) {
			// Add the IncludeExceptionDetailInFaults if it doesn't already exist
			ServiceDebugBehavior sdb = host.Description.Behaviors.Find<ServiceDebugBehavior>();
			if (sdb == null) {
				sdb = new ServiceDebugBehavior();
				host.Description.Behaviors.Add(sdb);
			}

			string includeExceptions = ConfigurationManager.AppSettings["IncludeExceptionDetailInFaults"];
			if ((!string.IsNullOrEmpty(includeExceptions)) && (includeExceptions == "true")) {
				sdb.IncludeExceptionDetailInFaults = true;
			} else {
				sdb.IncludeExceptionDetailInFaults = false;
			}
		}

		#endregion

		/// <summary>
		/// Plain HTTP transport with no security element, so the metadata endpoint always answers
		/// over unsecured HTTP.
		/// </summary>
		private static Binding CreateMexBinding() {
			BindingElement bindingElement = new HttpTransportBindingElement();
			var mexBinding = new CustomBinding(bindingElement);
			mexBinding.Name = "CustomMexBinding";
			return mexBinding;
		}

		/// <summary>
		/// Order counts: lockout is added before logging so it runs first. The authorization
		/// behavior is replaced last, after every other behavior is in place.
		/// </summary>
		public static void AddBehaviors(ServiceHost host) {
			// Add custom lockout, log, and authentication behaviors
			// Lockout Behavior runs before logging behavior
			bool lockout = false;
			// Passing true makes startup throw if the lockout default is missing or empty. The
			// value is compared to "True" ignoring case.
			lockout = (string.Equals(ServiceHostUtil.RetrieveAppDefault(InterActionConstants.ApplicationDefaultId.APIMethodsLockout, true), bool.TrueString, StringComparison.InvariantCultureIgnoreCase));

			if (lockout) {
				host.Description.Behaviors.Add(new ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.LockoutServiceBehavior());
			}

			bool LogTheMessage = false;
			// Message logging is added only when a Performance or Trace log configuration exists
			// for this server's primary IP. Performance logging is always added.
			LogTheMessage = Logger.IsLogConfigExists(InterActionConstants.ApplicationId.RESTAPI, new NonLoopbackIPAddress().PrimaryIPAddress, LogLevel.Performance) ||
				 Logger.IsLogConfigExists(InterActionConstants.ApplicationId.RESTAPI, new NonLoopbackIPAddress().PrimaryIPAddress, LogLevel.Trace);

			if (LogTheMessage) {
				host.Description.Behaviors.Add(new ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.CustomLogServiceBehavior());
			}
			host.Description.Behaviors.Add(new ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.PerformanceLogServiceBehavior());
			AddAuthBehavior(host);
		}

		#region Retrieve AppDefaults
		internal static string RetrieveAppDefault(DomainId appDefaultId, bool throwExceptionOnError = true) {
			return RetrieveAppDefault(appDefaultId.SingleId, throwExceptionOnError);
		}

		/// <summary>
		/// With throwExceptionOnError true, a missing record and an empty value both throw. With
		/// false, a missing record gives null and an empty value comes back as it is.
		/// </summary>
		internal static string RetrieveAppDefault(int appDefaultId, bool throwExceptionOnError) {
			ApplicationDefaultModel appDefaultModel = GetAppDefaultDirector().GetApplicationDefault((DomainId)appDefaultId);
			if (appDefaultModel == null) {
				if (throwExceptionOnError) { throw new Core.Exceptions.AppDefaultValueNotSetException(appDefaultId); }
				return null;
			}
			if (throwExceptionOnError && (string.IsNullOrEmpty(appDefaultModel.Value)))
				throw new Core.Exceptions.AppDefaultValueNotSetException(appDefaultId);
			return appDefaultModel.Value;
		}

		#endregion

		/// <summary>
		/// Each provider adds one policy in the order the providers are returned. If the host has
		/// no ServiceAuthorizationBehavior, nothing is replaced and these policies are never
		/// applied.
		/// </summary>
		public static void AddAuthBehavior(ServiceHost host) {
			IList<IAuthenticationProvider> provider = ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.AuthenticationProvider.AuthenticationProvider.CreateAuthenticationProviders(host);
			IList<IAuthorizationPolicy> policyList = new List<IAuthorizationPolicy>();

			foreach (IAuthenticationProvider service in provider) {
				IAuthorizationPolicy authenticationPolicy = service.GetAuthenticationPolicy();
				policyList.Add(authenticationPolicy);
			}

			//The following code changes the collection behavior to ensure that the custom policies are last
			//so that if our custom behavior throws an exception so that a redirect occurs
			//it will be called last ensuring that the other authentication steps
			//(Such as Windows or Token) were performed first.  Otherwise the client is prompted
			//with a credentials dialog as that is triggered by the Windows authentication process.

			ServiceAuthorizationBehavior serviceAuthorizationBehaviour = new ServiceAuthorizationBehavior();
			//adding custom policies
			serviceAuthorizationBehaviour.PrincipalPermissionMode = PrincipalPermissionMode.Custom;
			serviceAuthorizationBehaviour.ExternalAuthorizationPolicies = new ReadOnlyCollection<IAuthorizationPolicy>(policyList);
			IServiceBehavior existingAuthBehavior = null;
			int existingBehaviorIndex = -1;

			// Only the first ServiceAuthorizationBehavior is found and replaced.
			foreach (IServiceBehavior host_behavior in host.Description.Behaviors) {
				if (host_behavior is ServiceAuthorizationBehavior) {
					existingAuthBehavior = host_behavior;
					existingBehaviorIndex = host.Description.Behaviors.IndexOf(host_behavior);
					break;
				}
			}

			if (existingAuthBehavior != null) {
				host.Description.Behaviors.Remove(existingAuthBehavior);
				// The new behavior goes back at the old index so the order of the other behaviors
				// does not change.
				host.Description.Behaviors.Insert(existingBehaviorIndex, serviceAuthorizationBehaviour);
			}
		}

		/// <summary>
		/// Run this after all endpoints are added; endpoints added later get no IaWebHttpBehavior
		/// and keep the default graph limit.
		/// </summary>
		public static void AddRestBehavior(ServiceHost host) {
			if (host.Description.Endpoints != null) {


				foreach (ServiceEndpoint endpoint in host.Description.Endpoints) {
					endpoint.Behaviors.Add(new IaWebHttpBehavior());

					SetMaxObjectsInGraph(endpoint.Contract);
				}
			}
		}

		/// <summary>
		/// This method removes the 65536 items limit on the object that could be sent in request or response.
		/// </summary>
		/// <param name="contract"></param>
		private static void SetMaxObjectsInGraph(ContractDescription contract) {
			// Mono's contract description has no DataContractSerializerOperationBehavior, and there
			// is nothing to lift.
			foreach (OperationDescription op in contract.Operations) {
				DataContractSerializerOperationBehavior datacontractBehavior = op.Behaviors.Find<DataContractSerializerOperationBehavior>();
				if (datacontractBehavior != null) {
					datacontractBehavior.MaxItemsInObjectGraph = int.MaxValue;
				}
			}
		}

		/// <summary>
		/// Contracts for unauthenticated and configuration services always skip authentication.
		/// Otherwise it is skipped when the first HTTP(S) base address contains the anonymous
		/// directory setting as a case-sensitive substring.
		/// </summary>
		private static bool ShouldDisableAuthentication(ServiceHost host, Type contract) {
			// Determine if authentication should be disabled.
			// Authentication is disabled for methods on the unauthenticated service or for 
			// items hosted under the anonymous virtual directory
			bool disableAuthentication = false;
			if (typeof(IUnauthenticatedService).IsAssignableFrom(contract) ||
					typeof(IConfigurationService).IsAssignableFrom(contract)) {
				disableAuthentication = true;
			} else {
				Uri httpBaseAddress = host.BaseAddresses.FirstOrDefault(url => url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps);
				string anonymousAppDirectory = ConfigurationManager.AppSettings["AnonymousVirtualDirectory"];
				if (httpBaseAddress != null && !string.IsNullOrEmpty(anonymousAppDirectory) && httpBaseAddress.ToString().Contains(anonymousAppDirectory)) {
					// If we are hosted on the IAServerAnonymous virtual directory, don't use authentication
					disableAuthentication = true;
				}
			}

			return disableAuthentication;
		}

		#region Rest Endpoint

		/// <summary>
		/// Adds the REST endpoint.
		/// </summary>
		/// <param name="host"></param>
		/// <param name="contract"></param>
		/// <param name="address"></param>
		public static void AddWebHttpEndpoint(ServiceHost host, Type contract, string address) {
			// The scheme flags decide which endpoint sets get added. A host with both HTTP and
			// HTTPS base addresses gets both sets, and one with neither gets none.
			bool http = false;
			bool https = false;

			// Check if HTTP or HTTPS URL is configured
			foreach (Uri baseAddress in host.BaseAddresses) {
				if (baseAddress.Scheme == Uri.UriSchemeHttps) {
					https = true;
				} else if (baseAddress.Scheme == Uri.UriSchemeHttp) {
					http = true;
				}
			}

			//HTTP Endpoint
			WebHttpBinding webHttpBinding = EndpointUtilities.CreateWebHttpServerBinding();
			if (http) {
				ServiceEndpoint httpWebHttpEndpoint;

				// Authentication is switched off only by clearing the mode; otherwise the binding
				// keeps its default security.
				if (ShouldDisableAuthentication(host, contract)) {
					webHttpBinding.Security.Mode = WebHttpSecurityMode.None;
				}

				httpWebHttpEndpoint = host.AddServiceEndpoint(contract, webHttpBinding, string.Empty);
				httpWebHttpEndpoint.Binding.Namespace = BindingNamespace;
				AddTrustEndpoint(host, contract, false);
			}
			//HTTPS Endpoint
			if (https) {
				WebHttpBinding httpsWebHttpBinding = EndpointUtilities.CreateWebHttpServerBinding();
				// Windows credentials are kept over HTTPS only when the default binding used
				// credential-only transport; every other default ends up with no client
				// credential.
				bool currentSecurityTransportCredentialOnly = httpsWebHttpBinding.Security.Mode == WebHttpSecurityMode.TransportCredentialOnly;

				httpsWebHttpBinding.Security.Mode = WebHttpSecurityMode.Transport;
				if (currentSecurityTransportCredentialOnly && !ShouldDisableAuthentication(host, contract)) {
					httpsWebHttpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
				} else {
					httpsWebHttpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
				}

				ServiceEndpoint httpsWebHttpEndpoint = host.AddServiceEndpoint(contract, httpsWebHttpBinding, string.Empty);
				httpsWebHttpEndpoint.Binding.Namespace = BindingNamespace;
				AddTrustEndpoint(host, contract, true);
			}
		}
		#endregion

		/// <summary>
		/// Adds a "/trust" endpoint with no client credentials: no security over HTTP and
		/// transport-only over HTTPS. One is added per scheme.
		/// </summary>
		private static void AddTrustEndpoint(ServiceHost host, Type contract, bool isHttps) {
			WebHttpBinding trustWebHttpBinding = EndpointUtilities.CreateWebHttpServerBinding();
			{
				trustWebHttpBinding.Security.Mode = WebHttpSecurityMode.None;

				if (isHttps) {
					trustWebHttpBinding.Security.Mode = WebHttpSecurityMode.Transport;
					trustWebHttpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
				}

				ServiceEndpoint httpsTrustWebHttpEndpoint = host.AddServiceEndpoint(contract, trustWebHttpBinding, "/trust");
				httpsTrustWebHttpEndpoint.Binding.Namespace = BindingNamespace;
			}
		}

		/// <summary>
		/// Run at startup. Registers the app-default lookup and director for the infrastructure,
		/// then builds the SMTP error notifier only when notifications are enabled.
		/// </summary>
		internal static void InstantiateProviders() {
			InfrastructureProviders.GetAppDefault = new InfrastructureProviders.GetAppDefaultValue(RetrieveAppDefault);

			InfrastructureProviders.AppDefaultDirector = GetAppDefaultDirector();
			// A missing or empty notification default throws here instead of quietly turning
			// notifications off.
			if (!(true).ToString().Equals(RetrieveAppDefault(InterActionConstants.ApplicationDefaultId.APINotificationEnabled, true),
				StringComparison.InvariantCultureIgnoreCase)) {
				return;
			}


			string appServerSmtpName = InfrastructureProviders.GetAppDefault.Invoke(InterActionConstants.ApplicationDefaultId.AppServerSMTPName, true);
			// Convert.ToInt32 throws a FormatException on a value that is not a number, which
			// stops startup.
			int appServerSmtpPortNumber = Convert.ToInt32(InfrastructureProviders.GetAppDefault.Invoke(InterActionConstants.ApplicationDefaultId.AppServerSMTPPortNumber, true));

			string emailFromFieldValue = string.Empty;
			string emailToFieldValue = string.Empty;
			string[] emailCcFieldValue = new string[] { };
			bool authenticationIsRequired = false;

			string displayNameFieldValue = string.Empty;
			string smtpAccountName = string.Empty;
			string smtpAccountPassword = string.Empty;
			char[] separator = new char[] { ';', ',' };

			if ((true).ToString().Equals(InfrastructureProviders.GetAppDefault.Invoke(InterActionConstants.ApplicationDefaultId.APIUseDefaultEmail, true),
				StringComparison.InvariantCultureIgnoreCase)) {
				emailFromFieldValue = InfrastructureProviders.GetAppDefault.Invoke(InterActionConstants.ApplicationDefaultId.AppServerFromSysAdminEmail, true);
				emailToFieldValue = InfrastructureProviders.GetAppDefault.Invoke(InterActionConstants.ApplicationDefaultId.AppServerToSysAdminEmail, true);
			}
			else {
				emailFromFieldValue = InfrastructureProviders.GetAppDefault.Invoke(InterActionConstants.ApplicationDefaultId.APIFromEmailAddress, true);
				emailToFieldValue = InfrastructureProviders.GetAppDefault.Invoke(InterActionConstants.ApplicationDefaultId.APIToEmailAddress, true);
			}

			emailCcFieldValue = new string[] { };

			if (!string.IsNullOrEmpty(emailToFieldValue)) {
				// The To setting is split on ';' or ',' with empty entries dropped. For example
				// "a@x;;b@x, " gives "a@x" and " b@x" and " "; blank pieces are not trimmed away.
				emailCcFieldValue = emailToFieldValue.Split(separator, StringSplitOptions.RemoveEmptyEntries);
			}

			displayNameFieldValue = InfrastructureProviders.GetAppDefault.Invoke(InterActionConstants.ApplicationDefaultId.APIFromDisplayName, false);
			if (string.IsNullOrEmpty(displayNameFieldValue)) {
				displayNameFieldValue = string.Empty;
			}

			authenticationIsRequired = (true).ToString().Equals(InfrastructureProviders.GetAppDefault.Invoke(InterActionConstants.ApplicationDefaultId.SMTPAuthentication, true), StringComparison.InvariantCultureIgnoreCase);

			// The account name and password are always passed as empty strings here.
			InfrastructureProviders.SmtpCapabilitiesProvider = new SmtpErrorNotification(displayNameFieldValue,
																						 emailFromFieldValue,
																						 emailCcFieldValue,
																						 authenticationIsRequired,
																						 appServerSmtpName,
																						 appServerSmtpPortNumber,
																						 smtpAccountName,
																						 smtpAccountPassword);
		}

		/// <summary>
		/// Gets the or create app default director.
		/// To be used in circumstances where no CoreRequest exists yet.
		/// For example, at service startup.
		/// </summary>
		/// <returns></returns>
		private static ApplicationDefaultDirector GetAppDefaultDirector() {
			// A director from the current request is returned but never cached, so only the
			// startup path fills the static field.
			if (m_AppDefaultDirector != null)
				return m_AppDefaultDirector;
			CoreRequest cr = CoreRequest.CurrentInstance;
			if (cr != null) {
				return cr.Directors.ApplicationDefaultDirector;
			}
			return m_AppDefaultDirector = new ApplicationDefaultDirector(new CoreRequest(new CoreSession()));
		}
	}
}
