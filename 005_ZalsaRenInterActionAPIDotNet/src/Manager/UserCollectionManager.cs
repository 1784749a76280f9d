/*
 * Sends user-collection requests from the client to the REST service and turns the replies into
 * domain objects or exceptions. Every method creates a new CRMProxy on Connection.RESTAPIUrl and
 * makes one proxy call. Any reply whose ErrorCode is not Success is logged and raised as a
 * DotNetAPIException; otherwise warnings are checked next. GetMyUserCollection sends
 * CurrentConnection and builds a UserCollection through the connection's BuilderFactory. The three
 * update methods return nothing and run inside PerformanceMeasure.ExecuteAndAggregate. They
 * convert their criteria and settings with BuildTransportQueryFields and send the IConnection
 * argument rather than CurrentConnection.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Tasks;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Properties;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using Interface.Foundation.Common.PerformanceMeasure;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Exposes user collection operations.
    /// </summary>
    public class UserCollectionManager : BaseManager
    {
        /// <summary>
        /// Internal constructor for UserCollectionManager
        /// </summary>
        /// <param name="connection">the connection to use</param>
        internal UserCollectionManager(Connection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// This method retrieves the user collection associated with the user identified in the session.
        /// </summary>
        /// <returns>The user's ContactCollection object <see cref="UserCollection" /></returns>
        public UserCollection GetMyUserCollection()
        {
            // Only FaultException, SocketException and CommunicationException are caught here; any
            // other exception type leaves the method without passing through HandleException.
            try
            {
                // A new proxy is built on every call, so no proxy state is shared between calls or
                // managers.
                var proxy = new CRMProxy(Connection.RESTAPIUrl);

                // The current session is taken from the manager's CurrentConnection here, unlike
                // the update methods below, which send their connection parameter.
                FindContactCollectionsResponse response = proxy.GetMyContactCollection(CurrentConnection);

                // A failed reply is logged with this class name and the name of the running
                // method, then thrown as a DotNetAPIException that carries the server's code and
                // text.
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                // Warnings are checked only after the error check has passed, so a failed reply
                // never reaches this point.
                CheckForSystemWarnings(response);

                UserCollection contactListResult = null;
                // Only the first collection in the reply is used; any further entries are ignored.
                var contactCollectionData = response.ContactCollections.FirstOrDefault();

                if (contactCollectionData != null)
                {
                    // The data is built into a domain object first and then passed through
                    // PrepareDomainObject before it is returned.
                    contactListResult = PrepareDomainObject<UserCollection>(BuildDomainObject(contactCollectionData));
                }

                // Returns null when the reply holds no collection, so callers must check for null.
                return contactListResult;
            }
            catch (FaultException e)
            {
                // HandleException runs first, and then the bare throw rethrows the same exception
                // with its stack trace kept.
                HandleException(e);
                throw;
            }
            catch (SocketException es)
            {
                HandleException(es);
                throw;
            }
            catch (CommunicationException ce)
            {
                // FaultException derives from CommunicationException, so its catch must stay above
                // this one; C# will not compile a base-type catch placed before a derived one.
                HandleException(ce);
                throw;
            }
        }

        /// <summary>
        /// This method builds a domain ContactCollection from a data contract object
        /// </summary>
        /// <param name="transport">the data contact object</param>
        /// <returns> the domain contact object</returns>
        private UserCollection BuildDomainObject(ContactCollectionData transport)
        {
            // A builder is taken from the connection's BuilderFactory on every call rather than
            // being kept in a field.
            UserCollectionBuilder builder = CurrentConnection.BuilderFactory.GetUserCollectionBuilder();
            return builder.BuildDomainObject(transport);
        }

        /// <summary>
        /// This method allows user to update Contact List Synchronization Settings.
        /// </summary>
        /// <param name="connection">The connection</param>
        /// <param name="searchCriteria">The <see cref="UserContactCollectionSearchCriteria"/> object parameter of 
        /// type <see cref="UserContactCollectionSearchCriteria"/>.</param>
        /// <param name="syncSettings">The <see cref="SynchronizationSettings"/> object parameter of 
        /// type <see cref="SynchronizationSettings"/>.</param>
        public void UpdateUserContactListSynchronizationSettings(IConnection connection, UserContactCollectionSearchCriteria searchCriteria,
                                                    SynchronizationSettings syncSettings)
        {
            // The whole request runs inside this lambda, so its time is recorded under this label
            // string; the label must be edited by hand if the signature changes.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Component, "UserCollectionManager.UpdateUserContactListSynchronizationSettings(UserContactCollectionSearchCriteria, SynchronizationSettings)",
            () =>
            {
                try
            {

                var proxy = new CRMProxy(Connection.RESTAPIUrl);
                
                // The search criteria and the settings are each converted to their transport form
                // before the request is sent.
                UserContactCollectionSearchCriteriaData userContactCollectionSearchCriteriaData = searchCriteria.BuildTransportQueryFields();

                SynchronizationSettingsData synchronizationSettingsData = syncSettings.BuildTransportQueryFields();
                
                // The request is sent with the connection argument, while the proxy address still
                // comes from Connection.RESTAPIUrl.
                UpdateSynchronizationSettingsResponse updateSynchronizationSettingsResponse = proxy.UpdateUserContactListSynchronizationSettings(connection, userContactCollectionSearchCriteriaData, synchronizationSettingsData);
                
                // This uses the same error path as GetMyUserCollection: log the failure, then
                // throw a DotNetAPIException with the server's code and text.
                if (updateSynchronizationSettingsResponse.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(),
                                          updateSynchronizationSettingsResponse);
                    throw new DotNetAPIException(updateSynchronizationSettingsResponse.ErrorCode,
                                                 updateSynchronizationSettingsResponse.ErrorText);
                }

                // Nothing is returned, so a caller knows the update succeeded only because no
                // exception was thrown.
                CheckForSystemWarnings(updateSynchronizationSettingsResponse);
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException es)
            {
                HandleException(es);
                throw;
            }
            catch (CommunicationException ce)
            {
                HandleException(ce);
                throw;
            }
            });
        }

        /// <summary>
        /// This method allows user to update the Contact List Server Group Settings.
        /// </summary>
        /// <param name="connection">The connection</param>
        /// <param name="searchCriteria">The <see cref="UserContactCollectionSearchCriteria"/> object parameter of 
        /// type <see cref="UserContactCollectionSearchCriteria"/>
        /// </param>
        /// <param name="serverGroupSettings">The <see cref="ServerGroupSettings"/> to apply.</param>
        public void UpdateUserContactListServerGroupSettings(
            IConnection connection, UserContactCollectionSearchCriteria searchCriteria,
            ServerGroupSettings serverGroupSettings)
        {
            // This method follows the same measured pattern as the synchronization update, but
            // sends server group settings instead.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Component, "UserCollectionManager.UpdateUserContactListServerGroupSettings(UserContactCollectionSearchCriteria, ServerGroupSettings)",
            () =>
            {
                try
            {

                var proxy = new CRMProxy(Connection.RESTAPIUrl);
                
                UserContactCollectionSearchCriteriaData userContactCollectionSearchCriteriaData = searchCriteria.BuildTransportQueryFields();

                
                // The server group settings go through their own BuildTransportQueryFields, so the
                // reply depends on how that type fills its transport data.
                ServerGroupSettingsData serverGroupSettingsData = serverGroupSettings.BuildTransportQueryFields();

                
                // The connection argument, not CurrentConnection, is sent with this request.
                UpdateServerGroupSettingsResponse updateServerGroupSettingsResponse = proxy.UpdateUserContactListServerGroupSettings(connection, userContactCollectionSearchCriteriaData, serverGroupSettingsData);
                
                if (updateServerGroupSettingsResponse.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(),
                                          updateServerGroupSettingsResponse);
                    throw new DotNetAPIException(updateServerGroupSettingsResponse.ErrorCode,
                                                 updateServerGroupSettingsResponse.ErrorText);
                }

                // Warnings are checked only when the reply reports Success.
                CheckForSystemWarnings(updateServerGroupSettingsResponse);
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException es)
            {
                HandleException(es);
                throw;
            }
            catch (CommunicationException ce)
            {
                HandleException(ce);
                throw;
            }
            });
        }

        /// <summary>
        /// This method allows user to update Default Contact Availability Settings.
        /// </summary>
        /// <param name="connection">The connection</param>
        /// <param name="searchCriteria">The <see cref="UserContactCollectionSearchCriteria"/> object parameter of 
        /// type <see cref="UserContactCollectionSearchCriteria"/>.</param>
        /// <param name="contactAvailSettings">The <see cref="DefaultContactAvailabilitySettings"/> parameter of 
        /// type <see cref="DefaultContactAvailabilitySettings"/>.</param>
        public void UpdateDefaultContactAvailabilitySettings(IConnection connection, UserContactCollectionSearchCriteria searchCriteria,
                                                        DefaultContactAvailabilitySettings contactAvailSettings)
        {
            // This method follows the same measured pattern again, this time for default contact
            // availability settings.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Component, "UserCollectionManager.UpdateDefaultContactAvailabilitySettings(UserContactCollectionSearchCriteria, DefaultContactAvailabilitySettings)",
            () =>
            {
                try
            {

                    var proxy = new CRMProxy(Connection.RESTAPIUrl);

                    UserContactCollectionSearchCriteriaData userContactCollectionSearchCriteriaData = searchCriteria.BuildTransportQueryFields();
                    
                    // The availability settings are converted to transport data that is sent
                    // alongside the converted search criteria.
                    DefaultContactAvailabilitySettingsData defaultContactAvailSettings = contactAvailSettings.BuildTransportQueryFields();

                    // The connection argument is passed through to the proxy unchanged.
                    UpdateContactAvailabilitySettingsResponse contactAvailabilitySettingsResponse = proxy.UpdateDefaultContactAvailabilitySettings(connection, userContactCollectionSearchCriteriaData, defaultContactAvailSettings);
                    
                    if (contactAvailabilitySettingsResponse.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(),
                        contactAvailabilitySettingsResponse);
                    throw new DotNetAPIException(contactAvailabilitySettingsResponse.ErrorCode,
                        contactAvailabilitySettingsResponse.ErrorText);
                }
                
                // If this check returns normally, the method completes with no result.
                CheckForSystemWarnings(contactAvailabilitySettingsResponse);
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException es)
            {
                HandleException(es);
                throw;
            }
            catch (CommunicationException ce)
            {
                HandleException(ce);
                // Every handled exception type is rethrown after HandleException, so the failure
                // still reaches the caller through ExecuteAndAggregate's lambda.
                throw;
            }
            });
        }

    }


}
