using System;
using System.Collections.Generic;
using System.ServiceModel;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using PerformanceMeasure = Interface.Foundation.Common.PerformanceMeasure.PerformanceMeasure;
using Layer = Interface.Foundation.Common.PerformanceMeasure.Layer;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// An API component for retrieving, creating, updating and deleting phones types.
    /// </summary>
    [CLSCompliant(false)]
    public class PhoneManager : BaseManager
    {
        #region constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="PhoneManager"/> class.
		/// </summary>
        internal PhoneManager() : this(null)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="PhoneManager"/> class.
		/// </summary>
		/// <param name="connection">The API connection to use.</param>
        internal PhoneManager(Connection connection) : base(connection)
        {
        }

        #endregion constructor

        #region public method(s)

        /// <summary>
        /// Retrieves the phone numbers that are associated with a contact that match the specified criteria and options.
        /// </summary>
        /// <param name="criteria">PhoneSearchCriteria. This can be used to specify your filtering parameters</param>
        /// <param name="options">PhoneReturnOptions. This can be used to specify the depth and breadth of the resulting data</param>
        /// <param name="pageContext">PageContext. Determines which page of results will be returned</param>
        /// <returns>A list of <see cref="Domain.PhonesAndAddresses.Phone"/> objects</returns>
        /// <exception cref="ZalsaRen.InterAction.API.DotNet.Exceptions.DotNetAPIException">
		/// <para>Thrown when a ContactId is not supplied.</para>
		/// <para>Thrown when there is a communication error.</para>
		/// </exception>
        public IList<Phone> FindPhones(PhoneSearchCriteria criteria, PhoneReturnOptions options, PageContext pageContext)
        {
            // Stays null if the measured delegate does not finish.
            IList<Phone> foundPhones = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "PhoneManager.FindPhones(PhoneSearchCriteria, PhoneReturnOptions, PageContext)",
                                                   (Action)delegate
                                                               {

                                                                   // Runs inside the measured delegate, so validation
                                                                   // failures also fall within the timed call.
                                                                   ManagerArgumentValidator.ValidateArguments(criteria);

                                                                   // The server search is scoped to one contact, so a
                                                                   // missing contact id is refused before any request
                                                                   // is made.
                                                                   if (criteria.ContactId == null)
                                                                   {
                                                                       throw new DotNetAPIException(ErrorCode.ApesContactIdRequiredWhenFindingApes,
                                                                                                    ErrorCode.GetMeaning(ErrorCode.ApesContactIdRequiredWhenFindingApes));
                                                                   }

                                                                   // Call the server and retrieve a response zeus object.
                                                                   FindPhonesResponse response = FindPhonesResponseData(criteria, options, pageContext);

                                                                   // The page context has already been updated from the
                                                                   // response here, so the caller can read the totals
                                                                   // and the next-page flag after this returns.
                                                                   foundPhones = BuildPhoneList(response);

                                                               }, null);

            return foundPhones;
        }

        /// <summary>
        /// Retrieve the phone numbers that are associated with a contact that match the specified criteria and options.
        /// </summary>
        /// <param name="criteria">PhoneSearchCriteria. This can be used to specify your filtering parameters</param>
        /// <param name="options">PhoneReturnOptions. This can be used to specify the depth and breadth of the resulting data</param>
        /// <param name="pageContext">PageContext. Determines which page of results will be returned</param>
        /// <returns>The search response.</returns>
        /// <exception cref="ZalsaRen.InterAction.API.DotNet.Exceptions.DotNetAPIException">
		/// <para>Thrown when there is a communication error.</para>
		/// </exception>
        internal FindPhonesResponse FindPhonesResponseData(PhoneSearchCriteria criteria, PhoneReturnOptions options, PageContext pageContext)
        {
            // When an id is given, the phone flags are cleared because they cannot be serialized
            // along with it. This changes the caller's criteria object.
            if (criteria.Id != null)
            {
                //	temporary fix for dmt-1182. we did not move to the zeus "searchspecs" pattern in this queryfields object
                //	so we have to treat this a special case and blank-out the enums that cannot be serialized to jaxb.  
                //	we doubt that mixing phoneflags with an id in a query like this would ever make sense anyways.
                criteria.PhoneFlags = null;
            }

            try
            {
                // A new proxy is made for each call, using the REST address of the connection.
                CRMProxy serviceClient = new CRMProxy(Connection.RESTAPIUrl);


                FindPhonesResponse response = serviceClient.FindPhones(CurrentConnection, criteria.BuildTransportQueryFields(),
                                                                          options.BuildTransportReturnFields(),
                                                                          pageContext.BuildTransportPageContext());

                // Check for error and throw exception
                if (response.ErrorCode != ErrorCode.Success)
                {
                    // The failure is logged before the throw, so server errors show up in the
                    // client log even if the caller swallows the exception.
                    this.LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response); // dmt-1151
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }
                // Warnings are checked only after a successful error code.
                CheckForSystemWarnings(response);

                // paging set in order to get the HasNextPage flag working.
                pageContext.ApparentPageSize = response.Phones.Count;
                // A missing total counts as zero, which PageCount still reports as one page.
                pageContext.TotalResultCount = response.TotalCount ?? 0;
                // Must run after the page size is set, because the setter throws when a NoPaging
                // maximum page still reports a next page.
                pageContext.HasNextPage = response.HasNextPage;

                return response;
            }
            catch (FaultException fex)
            {
                // Each transport failure is passed to HandleException and then thrown again with
                // its stack trace kept.
                HandleException(fex);
                throw;
            }
            catch (System.Net.Sockets.SocketException sex)
            {
                HandleException(sex);
                throw;
            }
            catch (CommunicationException ce)
            {
                #region Bug Fix : DMT-428
                HandleException(ce);
                throw;
                #endregion
            }
        }


        /// <summary>
        /// Retrieves the phone numbers that are associated with a contact that match the specified criteria and options.
        /// </summary>
        /// <param name="criteria">The phone search criteria.</param>
        /// <param name="options">The phone return options.</param>
        /// <returns>The search response.</returns>
        /// <exception cref="ZalsaRen.InterAction.API.DotNet.Exceptions.DotNetAPIException">
        /// <para>Thrown when there is a communication error.</para>
        /// </exception>
        internal FindPhonesResponse FindPhonesResponseData(PhoneSearchCriteria criteria, PhoneReturnOptions options)
        {
            // Same as the paged overload: when an id is given the flags are cleared, changing the
            // caller's criteria.
            if (criteria.Id != null)
            {
                //	temporary fix for dmt-1182. we did not move to the zeus "searchspecs" pattern in this queryfields object
                //	so we have to treat this a special case and blank-out the enums that cannot be serialized to jaxb.  
                //	we doubt that mixing phoneflags with an id in a query like this would ever make sense anyways.
                criteria.PhoneFlags = null;
            }

            try
            {
                // Builds its own NoPaging context, so this asks for a single page of the maximum
                // size; the caller gets no paging data back.
                PageContext pageContext = new PageContext(PagingMode.NoPaging);
                CRMProxy serviceClient = new CRMProxy(Connection.RESTAPIUrl);


                FindPhonesResponse response = serviceClient.FindPhones(CurrentConnection, criteria.BuildTransportQueryFields(),
                                                                          options.BuildTransportReturnFields(),
                                                                          pageContext.BuildTransportPageContext());

                // Check for error and throw exception
                if (response.ErrorCode != ErrorCode.Success)
                {
                    this.LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response); // dmt-1151
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }
                CheckForSystemWarnings(response);

                // paging set in order to get the HasNextPage flag working.
                pageContext.ApparentPageSize = response.Phones.Count;
                pageContext.TotalResultCount = response.TotalCount ?? 0;
                // Can throw when a full maximum page still reports a next page, because the mode
                // is NoPaging.
                pageContext.HasNextPage = response.HasNextPage;

                return response;
            }
            catch (FaultException fex)
            {
                HandleException(fex);
                throw;
            }
            catch (System.Net.Sockets.SocketException sex)
            {
                HandleException(sex);
                throw;
            }
            catch (CommunicationException ce)
            {
                #region Bug Fix : DMT-428
                HandleException(ce);
                throw;
                #endregion
            }
        }

        /// <summary>
        /// Builds the phone list.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns>The phone list.</returns>
        /// <remarks>Temporarily internal until the FindPhones API call can be decommissioned.</remarks>
        internal IList<Phone> BuildPhoneList(FindPhonesResponse response)
        {
            // An empty response gives an empty list, never null.
            IList<Phone> foundPhones = new List<Phone>();

            foreach (var phoneData in response.Phones)
            {
                // A builder is fetched from the factory for every phone.
                foundPhones.Add(CreatePhoneBuilder().BuildDomainObject(phoneData));
            }

            return foundPhones;
        }

        /// <summary>
        /// Finds a list of PhoneType objects matching the query parameters specified
        /// in the criteria struct.
        /// </summary>
        /// <param name="criteria">
        /// The PhoneTypeSearchCriteria specifying detailed criteria for the query.
        /// Null is not permitted.  To search with default parameters, use
        /// an empty PhoneTypeSearchCriteria object.
        /// </param>
        /// <returns>A list of PhoneType domain objects.</returns>
        public IList<PhoneType> FindPhoneTypes(PhoneTypeSearchCriteria criteria)
        {
            IList<PhoneType> retPhoneTypes = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Business, "PhoneManager.FindPhoneTypes(PhoneTypeSearchCriteria)",
                                       (Action)delegate
                                                   {

                                                       //validate arguments to make sure none of them are null
                                                       ManagerArgumentValidator.ValidateArguments(criteria);

                                                       #region DMT-284: made changes to integrate with caching
                                                       // Phone types are served through a cache; the server
                                                       // method below is handed over so the cache can fetch
                                                       // on a miss.
                                                       var cache = CacheFactory.GetPhoneTypeCache();

                                                       IList<PhoneType> foundPhoneTypesFromCache = cache.FindDomainObjects(criteria, CurrentConnection,
                                                                                              new ServerMethod<PhoneType, PhoneTypeSearchCriteria>(CurrentConnection.Phones.FindPhoneTypesServer));

                                                       // Prepared again after the cache lookup, so the
                                                       // results are prepared even when they come from the
                                                       // cache.
                                                       retPhoneTypes = PrepareDomainObjects(foundPhoneTypesFromCache);
                                                       #endregion DMT-284: made changes to integrate with caching

                                                   }, null);

            // Return the set of PhoneType domain objects.
            return retPhoneTypes;
        }

        /// <summary>
        /// Finds a list of PhoneType objects matching the query parameters specified
        /// in the criteria struct.
        /// </summary>
        /// <param name="criteria">
        /// The PhoneTypeSearchCriteria specifying detailed criteria for the query.
        /// Null is not permitted.  To search with default parameters, use
        /// an empty PhoneTypeSearchCriteria object.
        /// </param>
        /// <returns>A list of PhoneType domain objects.</returns>
        internal IList<PhoneType> FindPhoneTypesServer(PhoneTypeSearchCriteria criteria)
        {
            // This is the server path the cache calls; it goes to the server every time.
            try
            {
                CRMProxy serviceClient = new CRMProxy(Connection.RESTAPIUrl);
                FindPhoneTypesResponse response = serviceClient.FindPhoneTypes(this.CurrentConnection, criteria.BuildTransportQueryFields());

                // Called before the null check below, so the null response case relies on
                // CheckForSystemWarnings accepting null.
                CheckForSystemWarnings(response);

                IList<PhoneType> foundPhoneTypes;
                // Build the "PhoneType" domain objects from the service response objects.
                if (response != null)
                {
                    foundPhoneTypes = BuildListOfPhoneTypes(response.PhoneTypes);
                }
                else
                {
                    // A null response gives an empty list, so the cache and callers never get
                    // null.
                    foundPhoneTypes = new List<PhoneType>();
                }

                return PrepareDomainObjects(foundPhoneTypes);
            }
            catch (FaultException fex)
            {
                HandleException(fex);
                throw;
            }
            catch (System.Net.Sockets.SocketException sex)
            {
                HandleException(sex);
                throw;
            }
            catch (CommunicationException ce)
            {
                #region Bug Fix : DMT-428
                HandleException(ce);
                throw;
                #endregion
            }
        }

        #endregion Public method(s)

        #region private method(s)

        /// <summary>
        /// This builds a list of PhoneType objects.
        /// </summary>
        /// <param name="list">The list of PhoneTypeData objects from the service response.</param>
        /// <returns>A list of domain objects.</returns>
        private List<PhoneType> BuildListOfPhoneTypes(List<PhoneTypeData> list)
        {
            List<PhoneType> phoneTypes = new List<PhoneType>();
            // A null list from the server gives an empty result and no error.
            if (list != null)
            {
                // One builder is fetched and reused for the whole list.
                IPhoneTypeBuilder builder = CreatePhoneTypeBuilder();
                foreach (PhoneTypeData phoneType in list)
                {
                    phoneTypes.Add(builder.BuildDomainObject(phoneType));
                }
            }

            return phoneTypes;
        }

        /// <summary>
        /// Creates a PhoneType builder for instantiating data objects from service responses.
        /// </summary>
        private PhoneTypeBuilder CreatePhoneTypeBuilder()
        {
            return CurrentConnection.BuilderFactory.GetPhoneTypeBuilder();
        }

        /// <summary>
        /// The PhoneBuilder instance, and assume will be created by the Factory.
        /// </summary>
        private IPhoneBuilder CreatePhoneBuilder()
        {
            return CurrentConnection.BuilderFactory.GetPhoneBuilder();
        }

        #endregion private method(s)
    }
}
