using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Responses;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Interface.Foundation.Common.PerformanceMeasure;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    ///<summary>
    ///LocationTypeManager provides ability to retrieve LocationType objects from the InterActionDB.    
    ///
    ///<example> The code below shows a FindLocationTypes operation and gets a list of <see cref="LocationType"/> objects
    ///based on searchCriteria.
    ///<code>
    ///<![CDATA[
    ///const String domain = "InterActionDemo", userName = "<username>", authenticationToken = "<auth token>";
    ///
    /////Opens a connection to be used
    ///Connection con = new Connection();
    ///con.Open(domain, userName, authenticationToken);
    ///
    ///LocationTypeManager ltm = con.LocationTypeManager;
    ///
    /////Locate PostalAddress LocationTypes
    ///LocationTypeSearchCriteria ltSC = new LocationTypeSearchCriteria();
    ///ltSC.Role = LocationTypeRole.PostalAddress;
    ///ltSC.DisplayName = "*Registered*";
    ///
    ///IList<LocationType> locationTypes = ltm.FindLocationTypes(ltSC);
    ///foreach (LocationType lt in locationTypes)
    ///{
    ///    Console.WriteLine("Location Type Id = {0}, Location Type Display Name = {1}", lt.Id, lt.DisplayName);
    ///}
    ///]]>
    ///</code>
    ///</example>
    ///
    ///</summary>
    public class LocationTypeManager : BaseManager
    {
        #region Constructor
        /// <summary>
        /// The parameterless form chains to the connection constructor with null.
        /// </summary>
        internal LocationTypeManager() : this(null) { }

        internal LocationTypeManager(Connection conn) : base(conn) { }

        #endregion

        #region Public methods

        /// To search location types
        public IList<LocationType> FindLocationTypes(LocationTypeSearchCriteria criteria)
        {
            IList<LocationType> retLocationTypes = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Logic,
                "LocationTypeManager.FindLocationTypes(LocationTypeSearchCriteria)",
                () =>
                {
                    ManagerArgumentValidator.ValidateArguments(criteria);
                    // Every lookup goes through the location type cache. On a miss, the cache
                    // calls FindLocationTypesServer on the connection's LocationTypes manager.
                    IList<LocationType> locTypes = CacheFactory.GetLocationTypeCache().FindDomainObjects(criteria, CurrentConnection,
                        new ServerMethod<LocationType, LocationTypeSearchCriteria>(CurrentConnection.LocationTypes.FindLocationTypesServer));

                    // Objects are prepared here and also inside FindLocationTypesServer, so
                    // results fetched from the server pass through PrepareDomainObjects twice.
                    retLocationTypes = PrepareDomainObjects<LocationType>(locTypes);
                });
            return retLocationTypes;
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// This is the uncached server call that the cache uses. A non-success ErrorCode is logged
        /// and thrown before any data is read, and a null type list yields an empty list.
        /// </summary>
        internal IList<LocationType> FindLocationTypesServer(LocationTypeSearchCriteria criteria)
        {
            try
            {
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                FindLocationTypesResponse response = proxy.FindLocationTypes(CurrentConnection, criteria.BuildTransportQueryFields());

                if (response.ErrorCode != ErrorCode.Success)
                {
                    //Log response("text/xml") and throw exception
                    LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                //Check before returning, as system warnings are taken out later
                CheckForSystemWarnings(response);
                IList<LocationType> locationTypes = new List<LocationType>();
                if (response.LocationTypes != null)
                {
                    ILocationTypeBuilder eab = CreateLocationTypeBuilder();
                    foreach (LocationTypeData ltd in response.LocationTypes)
                    {
                        locationTypes.Add(eab.BuildDomainObject(ltd));
                    }
                }
                return PrepareDomainObjects<LocationType>(locationTypes);
            }
            catch (FaultException fe)
            {
                HandleException(fe);
                throw;
            }
            catch (System.Net.Sockets.SocketException se)
            {
                HandleException(se);
                throw;
            }
            catch (CommunicationException ce)
            {
                HandleException(ce);
                throw;
            }
        }

        #endregion

        #region Private methods

        private ILocationTypeBuilder CreateLocationTypeBuilder()
        {
            return CurrentConnection.BuilderFactory.GetLocationTypeBuilder();
        }

        #endregion

    }
}
