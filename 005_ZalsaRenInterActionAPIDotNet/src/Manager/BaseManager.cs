using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
	/// <summary>
	/// API entity responsible for providing the implementation of all the functionality required for application.
	/// It acts as a gateway to contain the code every concrete manager need, code which would be duplicated otherwise in many managers.
	/// </summary>
	public abstract class BaseManager
	{
		/// <summary>
		/// A delegate for callback purposes that identifies the implied syntax of a generalized service call.
		/// </summary>
		/// <typeparam name="ResponseType">The return type of the operation</typeparam>
		/// <returns>The payload class of the ResponseType parameter</returns>
		protected delegate ResponseType ServiceCaller<ResponseType>() where ResponseType : BaseResponse;

		/// <summary>
		/// The current authenticated connection
		/// </summary>
		private Connection m_connection;

		/// <summary>
		/// Gets the current authenticated connection
		/// </summary>
		public Connection CurrentConnection
		{
			get { return m_connection; }
			set { m_connection = value; }
		}

		/// <summary>
		/// Created on first read of CacheFactory from whatever CurrentConnection holds at that
		/// moment; replacing the connection later does not rebuild it.
		/// </summary>
		internal Manager.Cache.CacheFactory m_cacheFactory;
		

		/// <summary>
		/// This gets the cachefactory object and if its null then it will build a cachefactory object.
		/// </summary>
		internal Manager.Cache.CacheFactory CacheFactory
		{
			get
			{
				if (m_cacheFactory == null)
				{
					m_cacheFactory = new Manager.Cache.CacheFactory(this.CurrentConnection);
				}
				return m_cacheFactory;
			}
		}

		/// <summary>
		/// Initializes a new instance of <see cref="BaseManager"/>.
		/// </summary>
		/// <param name="connection">The connection.</param>
		protected BaseManager(Connection connection)
		{
			// A null connection leaves m_connection unset, so CurrentConnection must be assigned
			// before any call that logs, raises warnings or builds the cache factory.
			if (connection != null)
				m_connection = connection;
		}

		/// <summary>
		/// Set's the current connection's userid & password to the DomainObject's connection
		/// </summary>
		/// <param name="domainObjects">Collection of DomainObject</param>
		/// <returns>Collection of DomainObject with Connection</returns>
		protected List<T> PrepareDomainObjects<T>(List<T> domainObjects) where T : DomainObject
		{
			foreach (T domainObject in domainObjects)
				PrepareDomainObject(domainObject);

			return domainObjects;
		}

		/// <summary>
		/// Set's the current connection's userid & password to the DomainObject's connection
		/// </summary>
		/// <param name="domainObject">Collection of DomainObject</param>
		/// <returns>Collection of DomainObject with Connection</returns>
		protected virtual T PrepareDomainObject<T>(T domainObject)
			where T : DomainObject
		{
			domainObject.Connection = CurrentConnection;
			return domainObject;
		}

		/// <summary>
		/// Set's the current connection's userid & password to the DomainObject's connection
		/// </summary>
		/// <param name="domainObjectList">Collection of DomainObject</param>
		/// <returns>Collection of DomainObject with Connection</returns>
		protected IList<T> PrepareDomainObjects<T>(IList<T> domainObjectList)
			where T : DomainObject
		{
			foreach (T domainObject in domainObjectList)
				PrepareDomainObject(domainObject);

			return domainObjectList;
		}

		/// <summary>
		/// This method is responsible for catching the exceptions, wrapping them in proper exceptions and throwing them in DotNET layer.
		/// </summary>
		/// <param name="exc"></param>
		protected void HandleException(Exception exc)
		{
			// The version check runs first so a fault whose message matches code 1002 becomes
			// VersionNotSupportedException rather than the generic CoreAPIException below.
			if ((exc is System.ServiceModel.FaultException) && exc.Message == ErrorCode.GetMeaning(1002))
			{
				throw new VersionNotSupportedException(exc.Message, exc);
			}
			if (exc is FaultException && ((FaultException)exc).Reason is REST.Proxy.IaFaultReason)
			{
				// The inner exception is the fault reason's ReasonException, not the fault itself,
				// so the original FaultException is not kept in the chain.
				CoreAPIException IasubException = new CoreAPIException(exc.Message, ((REST.Proxy.IaFaultReason)((FaultException)exc).Reason).ReasonException);
				throw IasubException;
			}
			// Every other path ends here, so HandleException always throws and never returns
			// normally.
			throw new CoreAPIException(exc.Message, exc);
		}

		/// <summary>
		/// This method is responsible for invoking service methods with try and catch.
		/// </summary>
		/// <param name="serviceCaller">callback method for invoking actual service method</param>
		/// <returns>The response returned by the service</returns>
		protected ResponseType ProtectedCall<ResponseType>(ServiceCaller<ResponseType> serviceCaller)
			where ResponseType : BaseResponse
		{
			try
			{
				ResponseType response = serviceCaller();

				// A non-success code is turned into DotNetAPIException after logging; that
				// exception is not caught by the handlers below, so it reaches the caller as is.
				if (response.ErrorCode != ErrorCode.Success)
				{
					//Log Exception
					LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);

					throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
				}

				// Warnings are reported only for successful responses, because failures have
				// already thrown.
				CheckForSystemWarnings(response);

				return response;
			}
			catch (FaultException ex)
			{
				HandleException(ex);
				// Never reached, since HandleException always throws; it only satisfies the
				// compiler that this path does not fall through without a return.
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
		/// Check to see if the provided response has any .NET API system warnings.
		/// If found, a notification is set in the associated .NET API connection.
		/// </summary>
		/// <param name="response">The response to check</param>
		protected void CheckForSystemWarnings(BaseResponse response)
		{
			if (response.InformationItems != null && response.InformationItems.Count > 0)
			{
				// Requires a connection; with a null m_connection and a response holding
				// information items this throws NullReferenceException.
				m_connection.OnSystemWarningReceived(response);
			}
		}


		/// <summary>
		/// Logs a Service Error informational event, if Logger implementation is provided.
		/// </summary>
		/// <param name="response">The base response within which the API Exception is stored.</param>
		internal void LogClientAPIException(string className, string methodName, BaseResponse response)
		{
			//Log the exception to the IntraLog if it exists (provided in application startup)
			CurrentConnection.Logger.Log(LogLevel.Error
				, LogAction.DotNetAPIError
				, InterActionConstants.ApplicationId.DotNetAPI
				, className
				, methodName
				, string.Format(@"Error performing .NET API Manager operation. Code: {0}. Cause: {1}", response.ErrorCode, response.ErrorText)
				, "");
		}
	}
}
