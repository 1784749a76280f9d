using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;

using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.Appointments;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
	/// <summary>
	/// ApplicationDefaultManager encapsulates all of the system level functionality available for Applications Configuration module(Activities,Appointments and
	/// Client Analysis etc). It offers operations for retrieving the application defaults.
	/// </summary>
	public class ApplicationDefaultManager : BaseManager
	{

		#region Member data.

		private ActivityApplicationDefaults m_activityDefaults;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructs an ApplicationDefaultManager instance without a connection.
		/// This should only be used internally.
		/// </summary>
		internal ApplicationDefaultManager() : this(null)
		{ }

		/// <summary>
		/// Constructs an ApplicationDefaultManager instance with the passed connection.
		/// </summary>
		/// <param name="connection">The authenticated connection instance.</param>
		internal ApplicationDefaultManager(Connection connection)
			: base(connection)
		{
			m_activityDefaults = new ActivityApplicationDefaults(this);
		}

		#endregion Constructors

		/// <summary>
		/// Get the application defaults related to Activity
		/// </summary>
		internal ActivityApplicationDefaults ActivityDefaults
		{
			get { return m_activityDefaults; }
		}

		/// <summary>
		/// Returns true if this is the default test database
		/// </summary>
		public bool IsTestDatabase
		{
			// Case-insensitive, so "test" or "TEST" also count; any other value, including an
			// empty string, gives false.
			get { return string.Compare(GetApplicationDefault(InterActionConstants.ApplicationDefaultId.DatabaseRole).Value, "Test", true) == 0; }
		}

		/// <summary>
		/// The server name on which the application is hosted.
		/// </summary>
		public string AppServerName
		{
			get { return GetApplicationDefault(InterActionConstants.ApplicationDefaultId.ExternalAppServerName).Value; }
		}

		/// <summary>
		/// The port of the server on which the application is hosted.
		/// </summary>
		public int AppServerPort
		{
			// int.Parse throws FormatException when the stored value is empty or not a whole
			// number; there is no fallback port.
			get { return int.Parse(GetApplicationDefault(InterActionConstants.ApplicationDefaultId.ExternalAppServerPort).Value); }
		}

		/// <summary>
		/// The path of the application on the app server.
		/// </summary>
		public string AppServerPath
		{
			get { return GetApplicationDefault(InterActionConstants.ApplicationDefaultId.ExternalAppServerPath).Value; }
		}

		/// <summary>
		/// The firm contact id of our organization
		/// </summary>
		public DomainId OurOrganizationId
		{
			get
			{
				var applicationDefaultValueStr = GetApplicationDefault(InterActionConstants.ApplicationDefaultId.OrgFirmContactId).ValueAsDomainId;
				// Only the Aux and Source parts are kept and the class type is forced to
				// FirmContact, so the stored contact id is reinterpreted as a firm-contact id.
				return ConvertToFirmId(applicationDefaultValueStr);
			}
		}

		/// <summary>
		/// Gets whether https url must be used for App Server component of hyper links.
		/// </summary>
		public bool UseHttpsForAppServerLinks
		{
			get
			{
				// Unlike the bool.Parse properties below, a missing or unparsable value quietly
				// becomes false instead of throwing.
				Boolean result = false;
				string strValue = GetApplicationDefault(InterActionConstants.ApplicationDefaultId.UseHttpsForAppServerLinks).Value;
				if (!Boolean.TryParse(strValue, out result))
				{
					result = false;
				}
				return result;
			}
		}

		/// <summary>
		/// A flag indicating if phone numbers are formatted automatically
		/// </summary>
		public bool AutoFormatPhoneNumbers
		{
			// bool.Parse accepts only "True"/"False" in any case; anything else throws
			// FormatException.
			get { return bool.Parse(GetApplicationDefault(InterActionConstants.ApplicationDefaultId.AutoFormatPhoneNumbers).Value); }
		}

		/// <summary>
		/// The default site locale
		/// </summary>
		public string DefaultLocaleCode
		{
			get { return GetApplicationDefault(InterActionConstants.ApplicationDefaultId.DefaultSiteLocale).Value; }
		}

		/// <summary>
		/// The default site country
		/// </summary>
		public string DefaultCountryCode
		{
			get { return GetApplicationDefault(InterActionConstants.ApplicationDefaultId.DefaultSiteCountry).Value; }
		}

		/// <summary>
		/// The InterAction server URL required for the launching applications.
		/// </summary>
		public string InterActionReportingServerUrl
		{
			get { return GetApplicationDefault(InterActionConstants.ApplicationDefaultId.InteractionReportingServerUrl).Value; }
		}
		/// <summary>
		/// The local user's maximum result count setting
		/// </summary>
		public int MaximumResultCount
		{
			// Parsed on every read with no caching of the int, so each access goes through
			// GetApplicationDefault.
			get { return int.Parse(GetApplicationDefault(InterActionConstants.ApplicationDefaultId.MaximumResultCount).Value); }
		}

		/// <summary>
		/// The default number of contacts or relationships to retrieve when paging
		/// </summary>
		public int DefaultPageSize
		{
			get { return int.Parse(GetApplicationDefault(InterActionConstants.ApplicationDefaultId.DefaultPageSize).Value); }
		}

		/// <summary>
		/// A flag indicating if Caching is Enabled
		/// </summary>
		public bool IsCachingEnabled
		{
			get { return bool.Parse(GetApplicationDefault(InterActionConstants.ApplicationDefaultId.IsAPICachingOn).Value); }
		}


		/// <summary>
		/// Returns if the MLV contacts feature should be enabled or not 
		/// </summary>
		/// <returns>Returns true if MLV is enabled else false</returns>
		public bool IsEnableMLVContactsFeature()
		{
			Boolean result = false;
			string strValue = GetApplicationDefault(InterActionConstants.ApplicationDefaultId.EnableMLVContactsFeature).Value;
			// A missing or malformed value counts as disabled instead of throwing.
			if (!Boolean.TryParse(strValue, out result))
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// This method is used to get the ApplicationDefault corresponding to the defaultId
		/// This handles cache call and server call both
		/// </summary>
		/// <param name="appDefaultId">DomainId</param>
		/// <returns>ApplicationDefault</returns>
		public ApplicationDefault GetApplicationDefault(DomainId appDefaultId)
		{
			ApplicationDefault result = null;
			// The lambda assigns result; if it throws, the exception leaves this method and result
			// is never returned.
			PerformanceMeasure.ExecuteAndAggregate(Layer.Business, @"ApplicationDefaultManager.GetApplicationDefault(DomainId)", () =>
			{
				try
				{
					IList<ApplicationDefault> applicationDefaults;
					var searchCriteria = new ApplicationDefaultSearchCriteria();
					searchCriteria.Id = appDefaultId;
					// The cache is given the server lookup as its fallback, so an empty list here
					// means neither cache nor server search found the id.
					applicationDefaults = this.CacheFactory.GetApplicationDefaultsCache().FindDomainObjects(searchCriteria, this.CurrentConnection, CurrentConnection.ApplicationDefaults.FindApplicationDefaultsServer);
					if (applicationDefaults.Count == 0)
					{
						// Second attempt by direct id lookup on the REST service; its result is
						// not put back into the cache here.
						REST.Proxy.SystemProxy systemProxy = new REST.Proxy.SystemProxy(Connection.RESTAPIUrl);
						FindApplicationDefaultsResponse response = systemProxy.GetApplicationDefault(CurrentConnection, appDefaultId.ToString());
						if (response.ErrorCode != ErrorCode.Success)
						{
							//Log Exception
							LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
							throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
						}
						CheckForSystemWarnings(response);
						applicationDefaults = PopulateApplicationDefaultsFromTranportList(response.ApplicationDefaults);
					}
					IList<ApplicationDefault> applicationDefaultsInternal = PrepareDomainObjects(applicationDefaults);
					// Assumes at least one entry; if the direct lookup also returns nothing this
					// throws ArgumentOutOfRangeException, which the handlers below do not catch.
					result = applicationDefaultsInternal[0];
				}
				catch (FaultException ex)
				{
					HandleException(ex);
					throw;
				}
				catch (System.Net.Sockets.SocketException ex)
				{
					HandleException(ex);
					throw;
				}
				catch (CommunicationException ex)
				{
					HandleException(ex);
					throw;
				}
			});

			return result;
		}

		/// <summary>
		/// This method is used to get the list of application default objects from the Cache
		/// if not available then manager gets it from server and handles the caching of appdefaults.
		/// </summary>
		/// <param name="searchCriteria">ApplicationDefaultSearchCriteria</param>
		/// <returns>IList<ApplicationDefault></returns>
		public IList<ApplicationDefault> FindApplicationDefaults(ApplicationDefaultSearchCriteria searchCriteria)
		{
			IList<ApplicationDefault> applicationDefaults = null;
			PerformanceMeasure.ExecuteAndAggregate(Layer.Business, @"ApplicationDefaultManager.FindApplicationDefaults(ApplicationDefaultSearchCriteria)", () =>
			{
				ManagerArgumentValidator.ValidateArguments(searchCriteria);
				// Only simple queries go through the cache; others always hit the server.
				if (searchCriteria.IsSimpleQuery())
				{
					applicationDefaults = this.CacheFactory.GetApplicationDefaultsCache().FindDomainObjects(searchCriteria, this.CurrentConnection, CurrentConnection.ApplicationDefaults.FindApplicationDefaultsServer);
				}
				else
				{
					applicationDefaults = FindApplicationDefaultsServer(searchCriteria);
				}
				// Results are prepared again even though the server path already prepared them;
				// setting the connection twice has no further effect.
				applicationDefaults = PrepareDomainObjects(applicationDefaults);
			});
			return applicationDefaults;
		}

		/// <summary>
		/// This method is used to get the list of application default objects from the server.
		/// </summary>
		/// <param name="searchCriteria">ApplicationDefaultSearchCriteria</param>
		/// <returns>IList<ApplicationDefault></returns>
		internal IList<ApplicationDefault> FindApplicationDefaultsServer(ApplicationDefaultSearchCriteria searchCriteria)
		{
			try
			{

				REST.Proxy.SystemProxy systemProxy = new REST.Proxy.SystemProxy(Connection.RESTAPIUrl);
				ApplicationDefaultSearchCriteriaData queryFieldsValue = searchCriteria.BuildTransportQueryFields();
				FindApplicationDefaultsResponse searchApplicationDefaultsResponse = systemProxy.FindApplicationDefaults(CurrentConnection, queryFieldsValue);
				if (searchApplicationDefaultsResponse.ErrorCode != ErrorCode.Success)
				{
					//Log Exception
					LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), searchApplicationDefaultsResponse);
					throw new DotNetAPIException(searchApplicationDefaultsResponse.ErrorCode, searchApplicationDefaultsResponse.ErrorText);
				}

				CheckForSystemWarnings(searchApplicationDefaultsResponse);

				// Convert to domain objects
				IList<ApplicationDefault> applicationDefaults = PopulateApplicationDefaultsFromTranportList(searchApplicationDefaultsResponse.ApplicationDefaults);

				return PrepareDomainObjects(applicationDefaults);
			}
			catch (FaultException ex)
			{
				HandleException(ex);
				throw;
			}
			catch (System.Net.Sockets.SocketException ex)
			{
				HandleException(ex);
				throw;
			}
			catch (CommunicationException ex)
			{
				HandleException(ex);
				throw;
			}
		}

		/// <summary>
		/// This method is used to get the list of application default domain objects out of the Transport Objects given.
		/// </summary>
		/// <param name="transportApplicationDefaultList">List<ApplicationDefaultData></param>
		/// <returns>IList<ApplicationDefault></returns>
		protected IList<ApplicationDefault> PopulateApplicationDefaultsFromTranportList(List<ApplicationDefaultData> transportApplicationDefaultList)
		{
			IList<ApplicationDefault> applicationDefaults = new List<ApplicationDefault>();
			Builders.ApplicationDefaultBuilder builder = CreateApplicationDefaultBuilder();
			// A null list from the response throws NullReferenceException here; an empty list
			// gives an empty result.
			foreach (ApplicationDefaultData transportApplicationDefault in transportApplicationDefaultList)
			{
				ApplicationDefault applicationDefault = builder.BuildDomainObject(transportApplicationDefault);
				applicationDefaults.Add(applicationDefault);
			}
			return PrepareDomainObjects(applicationDefaults);
		}

		/// <summary>
		/// This method is used to create the ApplicationDefaultBuilder using the Factory method
		/// </summary>
		/// <returns>ApplicationDefaultBuilder</returns>
		private Builders.ApplicationDefaultBuilder CreateApplicationDefaultBuilder()
		{
			return CurrentConnection.BuilderFactory.GetApplicationDefaultBuilder();
		}

		/// <summary>
		/// Oddball logic required to dynamically mold contact DomainId into firm-contact DomainId
		/// </summary>
		/// <param name="id">DomainId</param>
		/// <returns>FirmContact DomainId</returns>
		private DomainId ConvertToFirmId(DomainId id)
		{
			// Example of the mapping: an id whose DualId has Aux a and Source s becomes
			// FirmContact(a, s), whatever its original class type.
			return new DomainId(DomainId.DomainIdClassType.FirmContact, id.DualId.Aux, id.DualId.Source);
		}
	}
}
