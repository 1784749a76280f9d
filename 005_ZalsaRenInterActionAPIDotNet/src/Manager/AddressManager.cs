using System.Collections.Generic;
using System.ServiceModel;
using System.Net.Sockets;
using System.Reflection;

using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using API = ZalsaRen.InterAction.API;
using Enumeration = ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using Transport = ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using System.Reflection.Emit;
using ZalsaRen.InterAction.API.REST.Proxy;
using System.Linq;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// An address Manager
    /// </summary>
    public class AddressManager : BaseManager
    {
        /// <summary>
        /// Creates a new instance of AddressManager
        /// </summary>
        internal AddressManager()
            : this(null)
        {
        }

        /// <summary>
        /// CreatesThe new instance of AddressManager using the specified connection
        /// </summary>
        /// <param name="connection">The <see cref="Connection">Connection</see> to be used for making calls to the services
        /// </param>
        internal AddressManager(Connection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Finds Addresses based on the search criteria, allowing client to control what data is returned in the returned Addresses
        /// </summary>
        /// <param name="criteria">Search criteria to be used for finding matching addresses</param>
        /// <param name="returnOptions">return options for specifying what data is to be returned in the search results.</param>
        /// <param name="pageContext">Paging details that identify page size, page required and so on</param>
        /// <returns>List of matching addresses</returns>
        public IList<Address> FindAddresses(AddressSearchCriteria criteria, AddressReturnOptions returnOptions, PageContext pageContext)
        {
            // Finds contact addresses through the paged service call and turns the transport data
            // into Address domain objects.
            IList<Address> addresses = null;
            //get performance information of this call
            PerformanceMeasure.ExecuteAndAggregate(Layer.DotNetAPI, "AddressManager.FindAddresses(AddressSearchCriteria, AddressReturnOptions, PageContext)",
                () =>
                {
                    ManagerArgumentValidator.ValidateArguments(criteria, returnOptions, pageContext);
                    // The public paged search requires a contact ID, even though the internal
                    // search allows searches with no contact.
                    if (criteria.ContactId == null)
                    {
                        // The error text comes from the code's own meaning lookup, so the message
                        // matches the error code.
                        throw new DotNetAPIException(API.Common.ErrorCode.ApesContactIdRequiredWhenFindingApes,
                            API.Common.ErrorCode.GetMeaning(API.Common.ErrorCode.ApesContactIdRequiredWhenFindingApes));
                    }
                    // The response call updates pageContext with the page size, total count and
                    // next-page flag, so the caller's object reflects this page after the call.
                    var response = this.FindAddressesResponseData(criteria, returnOptions, pageContext);
                    addresses = this.BuildAddressList(response);
            });
            return addresses;
        }


        /// <summary>
        /// This call provides the ability to search for addresses using specific Field(s) of the address (ie Address.*) in the search criteria, 
        /// This call does paging. if there is a Contact Id specified in the search criteria and criteria does not contain Address flags, the call will search across both user and 
        /// reference addresses. 
        /// If there is a contact id and address flags specified in the search criteria, the call will search over the criteria specified,
        /// If no contact id is specified in the call, then the address flags (if specified) will be honored, and a search will be made across all addresses in
        /// the system that match the criteria. eg. One can use this functionality to search for resource addresses in the system.
        /// </summary>
        /// Finds all addresses that match the specified critera
        /// <param name="criteria"></param>
        /// <param name="options"></param>
        /// <param name="pageContext"></param>
        /// <returns></returns>
        internal API.Transport.Responses.FindAddressesResponse FindAddressesResponseData(AddressSearchCriteria criteria, AddressReturnOptions options, PageContext pageContext)
        {
            //if id is specified, ignore all other fields. because any match in both will not make sense.
            if (criteria.Id != null)
            {
                // Changes the caller's criteria object. Once an ID has been given, the address
                // flags are cleared for this call and for any later reuse of the same criteria.
                criteria.AddressFlags = null;
            }

            try
            {
                //Issue a CRM client call to find matching addresses

                CRMProxy crmProxy = new CRMProxy(Connection.RESTAPIUrl);

                Transport.Responses.FindAddressesResponse response = crmProxy.FindAddresses(this.CurrentConnection, criteria.BuildTransportQueryFields(),
                    options.BuildTransportReturnFields(), pageContext.BuildTransportPageContext());

                if (response.ErrorCode != API.Common.ErrorCode.Success)
                {
                    this.LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }
                this.CheckForSystemWarnings(response);

                //set the use values of page context
                pageContext.ApparentPageSize = response.Addresses.Count;
                // A missing total from the server is recorded as zero, so zero can mean either no
                // matches or an unknown total.
                pageContext.TotalResultCount = response.TotalCount ?? 0;
                pageContext.HasNextPage = response.HasNextPage;
                
                return response;
            }
            catch (FaultException ex) { HandleException(ex); throw; }
            catch (SocketException ex) { HandleException(ex); throw; }
            catch (CommunicationException ex) { HandleException(ex); throw; }
        }


        /// <summary>
        /// Matches addresses on specified criteria, this call does not do paging so all matches will be returned
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        internal API.Transport.Responses.FindAddressesResponse FindAddressesResponseData(AddressSearchCriteria criteria, AddressReturnOptions options)
        {
            //if id is specified, ignore all other fields. because any match in both will not make sense.
            if (criteria.Id != null)
            {
                // As in the paged overload, this clears the flags on the caller's criteria
                // whenever an ID is given.
                criteria.AddressFlags = null;
            }

            try
            {
                //Issue a CRM client call to find matching Addresses
                PageContext pageContext = new PageContext(PagingMode.NoPaging);

                CRMProxy crmProxy = new CRMProxy(Connection.RESTAPIUrl);

                Transport.Responses.FindAddressesResponse response = crmProxy.FindAddresses(this.CurrentConnection, criteria.BuildTransportQueryFields(),
                    options.BuildTransportReturnFields(), pageContext.BuildTransportPageContext());

                if (response.ErrorCode != API.Common.ErrorCode.Success)
                {
                    this.LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }
                this.CheckForSystemWarnings(response);

                //set the use values of page context
                pageContext.ApparentPageSize = response.Addresses.Count;
                pageContext.TotalResultCount = response.TotalCount ?? 0;
                pageContext.HasNextPage = response.HasNextPage;

                return response;
            }
            catch (FaultException ex) { HandleException(ex); throw; }
            catch (SocketException ex) { HandleException(ex); throw; }
            catch (CommunicationException ex) { HandleException(ex); throw; }
        }
        /// <summary>
        /// Builds a list of Addresss based on the response from the client
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        internal IList<Address> BuildAddressList(API.Transport.Responses.FindAddressesResponse response)
        {
            IList<Address> addresses = new List<Address>();
            // The output keeps the server's order with one Address per item, and an empty response
            // produces an empty list.
            foreach (API.Transport.Objects.AddressData addressData in response.Addresses)
            {
                // A builder is fetched from the factory for each item.
                addresses.Add(this.CreateAddressBuilder().BuildDomainObject(addressData));
            }
            return addresses;
        }

        private IAddressBuilder CreateAddressBuilder()
        {
            return this.CurrentConnection.BuilderFactory.GetAddressBuilder();
        }
    }
}
