namespace ZalsaRen.InterAction.API.WebServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using System.ServiceModel.Description;
    using System.Text;
    using System.Threading;

    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Common.ServiceModel;
    using ZalsaRen.InterAction.API.Core;
    using ZalsaRen.InterAction.API.Core.Logging;
    using ZalsaRen.InterAction.API.ServiceInfrastructure;

    using Logger = ZalsaRen.InterAction.API.Core.Logging.Logger;

    /// <summary>
    /// The Rest service factory.
    /// </summary>
    public class RestServiceFactory : WebServiceHostFactory
    {
        /// <summary>
        /// The msgto check 3.
        /// </summary>
        private const string ErrorMsgToCheck3 = "The ConnectionString property has not been initialized";

        /// <summary>
        /// The for lock.
        /// </summary>
        private static readonly object m_addEndPointsForLock = new object();


        #region WebServiceHostFactory members


        /// <summary>
        /// The create service host.
        /// </summary>
        /// <param name="serviceType">
        /// The service type.
        /// </param>
        /// <param name="baseAddresses">
        /// The base addresses.
        /// </param>
        /// <returns>
        /// The System.ServiceModel.ServiceHost.
        /// </returns>
        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            try
            {
                // 3.5 SP1 has this bug where when multiple base addresses of the service were specified,
                // it adds both the https and the http base addresses to the metadata. This is so incorrect
                // as we intend it only for HTTP. GetMetadata feature is no longer required by
                // any of our customers and is counter productive as it displays all the
                // available services when GetMetadata is called on the http WSDL path. Therefore, finding
                // and removing the additoinal (https) baseAdresses if any.
                // This fix is applied in 4.0.
                // See http://msdn.microsoft.com/en-us/library/bb412202.aspx for more details
                if (Environment.Version.Major < 4 && baseAddresses != null && baseAddresses.Length > 1)
                {
                    // A list copy is changed so the caller's array is left untouched.
                    var addresses = baseAddresses.ToList();

                    var httpAddresses = addresses.FindAll(
                        delegate(Uri uri)
                        {
                            return uri.Scheme == Uri.UriSchemeHttp;
                        });
                    // Only additional http addresses are dropped; every address with another
                    // scheme stays. For example, http A, http B and https C leave A and C.
                    if (httpAddresses.Count > 1)
                    {
                        // Starting at 1 keeps the first http address in its original order.
                        for (var i = 1; i < httpAddresses.Count; i++)
                        {
                            addresses.Remove(httpAddresses[i]);
                        }
                    }

                    baseAddresses = addresses.ToArray();
                }

                var host = new IaWebServiceHost(serviceType, baseAddresses);

                // Handle normal WCF services
                var contracts = FindServiceContracts(serviceType);
                // Exactly one contract is required. A type with no contract also takes the else
                // branch, so zero and several contracts both throw.
                if (contracts.Count == 1)
                {
                    AddEndPointsFor(host, contracts[0]);
                }
                else
                {
                    throw new MultipleServiceContractsFoundException(serviceType);
                }

                return host;
            }
            catch (Exception ex)
            {
                // The error is logged before any translation, so the original message and stack
                // are recorded even when a fault replaces it.
                var entry = new LogEntryModel
                                {
                                    ApplicationId = InterActionConstants.ApplicationId.RESTAPI,
                                    Level = LogLevel.Error,
                                    LogMessage = ex.Message,
                                    StackTrace = ex.StackTrace,
                                    GroupId = Guid.Empty.ToString(),
                                    MethodName = "CreateServiceHost",
                                    ClassName = GetType().Name,
                                    ThreadId = Thread.CurrentThread.ManagedThreadId
                                };
                Logger.LogMessage(entry);

                // Only the inner exception's message is matched, and by prefix. A
                // connection-string failure raised directly, or nested deeper, is rethrown
                // unchanged instead of becoming the database fault.
                if (ex.InnerException != null && ex.InnerException.Message.StartsWith(ErrorMsgToCheck3))
                {
                    // The client receives a typed fault carrying the database error code and its
                    // meaning in place of the original exception.
                    throw new FaultException<BaseService.ServerFault>(
                        new BaseService.ServerFault(ErrorCode.UnableToConnectToDb),
                        ErrorCode.GetMeaning(ErrorCode.UnableToConnectToDb));
                }

                // A bare rethrow keeps the original stack trace; every other failure, including
                // the multiple-contract case, reaches the hosting layer after being logged.
                throw;
            }
        }

        /// <summary>
        /// The add end points for.
        /// </summary>
        /// <param name="host">
        /// The host.
        /// </param>
        /// <param name="contractType">
        /// The contract type.
        /// </param>
        private void AddEndPointsFor(ServiceHost host, Type contractType)
        {
            // Hosts may be created concurrently. The lock serialises provider setup, metadata and
            // site configuration so these shared steps never run in parallel across services.
            lock (m_addEndPointsForLock)
            {
                ServiceHostUtil.InstantiateProviders();

                ServiceHostUtil.AddDebugBehavior(host);

                EndpointBindingMetadata.GetInstance();

                // Copy any Web.config settings from pre v6 versions over to new Config files
                WebServer.CoreAdapter.ServiceImpl.ConfigurationService.ConfigurationImpl.ApplySiteConfiguration();

                // add rest endpoint
                ServiceHostUtil.AddWebHttpEndpoint(host, contractType, string.Empty);

                // add service and error behaviors
                ServiceHostUtil.AddBehaviors(host);
                ServiceHostUtil.AddRestBehavior(host);
            }
        }

        /// <summary>
        /// The create service host.
        /// </summary>
        /// <param name="constructorString">
        /// The constructor string.
        /// </param>
        /// <param name="baseAddresses">
        /// The base addresses.
        /// </param>
        /// <returns>
        /// The System.ServiceModel.ServiceHostBase.
        /// </returns>
        public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
        {
            // Hosts built from a constructor string use the base factory unchanged, without the
            // endpoint and behaviour setup above.
            var host = base.CreateServiceHost(constructorString, baseAddresses);
            return host;
        }

        /// <summary>
        /// The find service contracts.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <returns>
        /// The System.Collections.Generic.IList`1[T -> System.Type].
        /// </returns>
        private static IList<Type> FindServiceContracts(Type type)
        {
            IList<Type> contracts = new List<Type>();

            // The walk starts with the service type itself, then climbs the base classes up to
            // Object, so an attributed class counts as a contract.
            for (var currentType = type; currentType != null; currentType = currentType.BaseType)
            {
                if (HasServiceContractAttribute(currentType))
                {
                    contracts.Add(currentType);
                }
            }

            // GetInterfaces returns every implemented interface, inherited ones included. One
            // attributed interface plus one attributed class yields two contracts.
            foreach (Type interfaceType in type.GetInterfaces())
            {
                if (HasServiceContractAttribute(interfaceType))
                {
                    contracts.Add(interfaceType);
                }
            }

            return contracts;
        }

        /// <summary>
        /// The has service contract attribute.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private static bool HasServiceContractAttribute(Type type)
        {
            var serviceContractType = typeof(ServiceContractAttribute);
            // Passing false looks only at attributes declared on this exact type, because the walk
            // above visits each base type separately.
            var attributes = type.GetCustomAttributes(serviceContractType, false);
            return attributes.Length > 0;
        }

        /// <summary>
        /// The create trace string.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <returns>
        /// The System.String.
        /// </returns>
        public static string CreateTraceString(object[] obj)
        {
            var strBuilder = new StringBuilder();

            var bFirstElement = true;
            // A null array throws here. An empty array returns an empty string.
            foreach (var tmp in obj)
            {
                // A separator goes before every element except the first. For example, {1, "a", 2}
                // gives "1, a, 2".
                if (!bFirstElement)
                {
                    strBuilder.Append(", ");
                }

                // A null element throws when ToString is called on it.
                strBuilder.Append(tmp.ToString());

                if (bFirstElement)
                {
                    bFirstElement = false;
                }
            }

            return strBuilder.ToString();
        }
        #endregion
    }
}
