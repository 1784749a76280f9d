using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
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
    ///ElectronicAddressManager provides ability to find ElectronicAddressTypes and 
    ///ElectronicAddress for a given Contact or ElectronicAddressId.
    ///
    ///<example> The code below shows a FindElectronicAddresses operation and gets a list of <see cref="ElectronicAddress"/> objects
    ///based on searchCriteria.
    ///<code>
    ///<![CDATA[
    ///const String domain = "InterActionDemo", userName = "<username>", authenticationToken = "<auth token>";
    ///
    /////Opens a connection to be used
    ///Connection con = new Connection();
    ///con.Open(domain, userName, authenticationToken);
    ///
    ///ElectronicAddressManager eam = con.ElectronicAddressManager;
    ///ElectronicAddressReturnOptions returnOptions = new ElectronicAddressReturnOptions();
    ///PageContext pageContext = new PageContext();
    ///
    ///// It is also possible to find all ElectronicAddress of a certain ElectronicAddressType for a given Contact
    ///ElectronicAddressSearchCriteria eaSC = new ElectronicAddressSearchCriteria();
    ///eaSC.ElectronicAddressFlags = ElectronicAddressFlags.Undeliverable;
    ///eaSC.ContactId = con.User.Id;
    ///eaSC.ElectronicAddress = "*@example.com*";
    ///
    ///IList<ElectronicAddress> list = eam.FindElectronicAddresses(eaSC,returnOptions,pageContext);
    ///
    ///foreach (ElectronicAddress ea in list)
    ///{
    ///    Console.WriteLine("ElectronicAddress Id = {0}; ElectronicAddress = {1}; ElectronicAddressFlags = {2}",
    ///                    ea.Id, ea.ElectronicAddress, (int)ea.ElectronicAddressFlags);
    ///}
    ///]]>
    ///</code>
    ///</example>
    ///
    ///</summary>
    public class ElectronicAddressManager : BaseManager
    {
        #region Constructors

        /// <summary>
        /// The parameterless form chains to the connection constructor with null, so this instance
        /// has no connection of its own.
        /// </summary>
        internal ElectronicAddressManager() : this(null) { }

        /// <summary> This constructor is matched with the BaseManager constructor of the same
        /// signature and simply passes the connection argument up to the parent class.
        /// Instantiate the manager from the Connection object if you are getting to a manager
        /// via the Connection object.
        /// It is marked internal so there is no risk of accidentally using it to create a manager.
        /// 
        /// </summary>
        internal ElectronicAddressManager(Connection connection)
            : base(connection)
        {
        }
        #endregion

        #region Public methods

        ///<summary>
        /// Returns all ElectronicAddressTypes. Builds <see cref="ElectronicAddressType"/> object from result.
        ///</summary>
        ///<returns>IList of <see cref="ElectronicAddressType"/></returns>
        public IList<ElectronicAddressType> FindElectronicAddressTypes( ElectronicAddressTypeSearchCriteria criteria)
        {
            IList<ElectronicAddressType> returnVal = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Logic,
                "ElectronicAddressManager.FindElectronicAddressTypes(ElectronicAddressTypeSearchCriteria)",
                () =>
                {
                    // All criteria, simple or not, go through the electronic address type cache.
                    // Unlike the other Find methods, a null criteria is not rejected here and
                    // reaches the cache unchanged.
                    IList<ElectronicAddressType> eleAddressType = CacheFactory.GetElectronicAddressTypeCache().FindDomainObjects(criteria, CurrentConnection,
                        new ServerMethod<ElectronicAddressType, ElectronicAddressTypeSearchCriteria>(CurrentConnection.ElectronicAddresses.FindElectronicAddressTypesServer));

                    returnVal = PrepareDomainObjects<ElectronicAddressType>(eleAddressType);
                });

            return returnVal;
        }

        ///<summary>
        /// Returns all ElectronicAddresses for a given ElectronicAddressType. Builds <see cref="ElectronicAddress"/> objects from result.
        /// Populates object and page context based on searchCriteria, options, and pageContext parameters.
        ///</summary>
        ///<returns>IList of <see cref="ElectronicAddress"/></returns>
        public IList<ElectronicAddress> FindElectronicAddresses(
            ElectronicAddressSearchCriteria criteria,
            ElectronicAddressReturnOptions options,
            PageContext pageContext)
        {
            IList<ElectronicAddress> electronicAddresses = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Logic,
                "ElectronicAddressManager.FindElectronicAddresses(ElectronicAddressSearchCriteria, ElectronicAddressReturnOptions, PageContext)",
                () =>
                {
                    // Validation runs first, so a null criteria throws the null-parameter error
                    // before the ContactId check below can dereference it.
                    ManagerArgumentValidator.ValidateArguments(criteria);
                    //Check criteria before server call, else get UnknownException message

                    if (criteria.ContactId == null)
                        throw new DotNetAPIException(ErrorCode.ApesContactIdRequiredWhenFindingApes, ErrorCode.GetMeaning(ErrorCode.ApesContactIdRequiredWhenFindingApes));

                    // The three-argument overload writes page counts back into the caller's
                    // pageContext, so that object changes as a side effect of this call.
                    FindElectronicAddressesResponse response = FindElectronicAddressesResponseData(criteria, options, pageContext);

                    // The response is not prepared with PrepareDomainObjects here, unlike the
                    // other public Find methods.
                    electronicAddresses = BuildElectronicAddressList(response);
                });

            return electronicAddresses;
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// This overload always requests without paging. The PageContext it fills is local, so the
        /// counts it records never reach any caller.
        /// </summary>
        internal FindElectronicAddressesResponse FindElectronicAddressesResponseData(ElectronicAddressSearchCriteria criteria, ElectronicAddressReturnOptions options)
        {
            // This changes the caller's criteria object, so its ElectronicAddressFlags stays null
            // after the call returns.
            if (criteria.Id != null)
            {
                //Clear the flags field, so it is not included in the wcf request
                //This is necessary.  If the flags are included and are inconsistent with the
                //Id field, API will throw an error.  We don't want to throw an error if the application
                //passes in a search criteria that contains an  Id and flags that were taken from an existing
                //ElectronicAddress.
                criteria.ElectronicAddressFlags = null;
            }

            try
            {
                IList<ElectronicAddress> electronicAddresses = new List<ElectronicAddress>();

                //Create a default PageContext
                PageContext defaultPageContext = new PageContext(PagingMode.NoPaging);

                //Call FindElectronicAddresses on server
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                FindElectronicAddressesResponse response = proxy.FindElectronicAddresses(CurrentConnection, criteria.BuildTransportQueryFields(), options.BuildTransportReturnFields(), defaultPageContext.BuildTransportPageContext());

                if (response.ErrorCode != ErrorCode.Success)
                {
                    //Log response("text/xml") and throw exception
                    LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                //System warnings don't result in a on-success ErrorCode being returned.
                //Therefore, we check them and throw the exception accordingly.
                CheckForSystemWarnings(response);

                // A response whose ElectronicAddresses list is null throws NullReferenceException
                // here, after the warning check has already run.
                defaultPageContext.ApparentPageSize = response.ElectronicAddresses.Count;
                // A missing TotalCount is recorded as 0, so "no total reported" cannot be told
                // apart from "no results".
                defaultPageContext.TotalResultCount = response.TotalCount ?? 0;
                defaultPageContext.HasNextPage = response.HasNextPage;

                return response;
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

        /// <summary>
        /// The caller's pageContext both shapes the request and receives the results. For example,
        /// 25 returned addresses out of 140 with more to come set ApparentPageSize 25,
        /// TotalResultCount 140 and HasNextPage true. A null pageContext throws
        /// NullReferenceException here.
        /// </summary>
        internal FindElectronicAddressesResponse FindElectronicAddressesResponseData(ElectronicAddressSearchCriteria criteria, ElectronicAddressReturnOptions options, PageContext pageContext)
        {
            //Clear the flags field, so it is not included in the wcf request
            //This is necessary.  If the flags are included and are inconsistent with the
            //Id field, API will throw an error.  We don't want to throw an error if the application
            //passes in a search criteria that contains an  Id and flags that were taken from an existing
            //ElectronicAddress.
            if (criteria.Id != null)
            {
                criteria.ElectronicAddressFlags = null;
            }

            try
            {
                IList<ElectronicAddress> electronicAddresses = new List<ElectronicAddress>();

                //Call FindElectronicAddresses on server
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                FindElectronicAddressesResponse response = proxy.FindElectronicAddresses(CurrentConnection, criteria.BuildTransportQueryFields(), options.BuildTransportReturnFields(), pageContext.BuildTransportPageContext());

                if (response.ErrorCode != ErrorCode.Success)
                {
                    //Log response("text/xml") and throw exception
                    LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                //System warnings don't result in a on-success ErrorCode being returned.
                //Therefore, we check them and throw the exception accordingly.
                CheckForSystemWarnings(response);

                // ApparentPageSize is the number of items actually returned, which can be smaller
                // than the page size that was requested.
                pageContext.ApparentPageSize = response.ElectronicAddresses.Count;
                pageContext.TotalResultCount = response.TotalCount ?? 0;
                pageContext.HasNextPage = response.HasNextPage;

                return response;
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

        /// <summary>
        /// Every response entry becomes one domain object, and a new builder is fetched from the
        /// factory for each item. A null ElectronicAddresses list throws.
        /// </summary>
        internal IList<ElectronicAddress> BuildElectronicAddressList(FindElectronicAddressesResponse response)
        {
            IList<ElectronicAddress> electronicAddresses = new List<ElectronicAddress>();

            foreach (ElectronicAddressData transportAddress in response.ElectronicAddresses)
            {
                // Order is kept from the response, and nothing is deduplicated.
                electronicAddresses.Add(CreateElectronicAddressBuilder().BuildDomainObject(transportAddress));
            }

            return electronicAddresses;
        }

        //This is for the cache
        //This version of find() does not perform cacheing.
        internal IList<ElectronicAddressType> FindElectronicAddressTypesServer(ElectronicAddressTypeSearchCriteria criteria)
        {
            // Like the other server methods, a non-success response.ErrorCode is logged and
            // thrown before any types are built.
            try
            {
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                FindElectronicAddressTypesResponse response = proxy.FindElectronicAddressTypes(CurrentConnection, criteria.BuildTransportQueryFields());
                if (response.ErrorCode != ErrorCode.Success)
                {
                    //Log response("text/xml") and throw exception
                    LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }
                IList<ElectronicAddressType> electronicAddressTypes = new List<ElectronicAddressType>();
                // A null type list gives an empty result instead of an exception.
                if (response.ElectronicAddressTypes != null)
                {
                    IElectronicAddressTypeBuilder eab = CreateElectronicAddressTypeBuilder();
                    foreach (ElectronicAddressTypeData eatd in response.ElectronicAddressTypes)
                    {
                        electronicAddressTypes.Add(eab.BuildDomainObject(eatd));
                    }
                }
                //Check before returning, as system warnings are taken out later
                //System warnings don't result in a on-success ErrorCode being returned.
                //Therefore, we check them and throw the exception accordingly.
                CheckForSystemWarnings(response);
                return PrepareDomainObjects<ElectronicAddressType>(electronicAddressTypes);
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

        private IElectronicAddressTypeBuilder CreateElectronicAddressTypeBuilder()
        {
            return CurrentConnection.BuilderFactory.GetElectronicAddressTypeBuilder();
        }

        private IElectronicAddressBuilder CreateElectronicAddressBuilder()
        {
            return CurrentConnection.BuilderFactory.GetElectronicAddressBuilder();

        }

        #endregion

    }
}
