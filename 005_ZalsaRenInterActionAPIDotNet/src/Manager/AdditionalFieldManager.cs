using System;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Collections.Generic;
using System.Linq;

using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using API = ZalsaRen.InterAction.API;
using Transport = ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.REST.Proxy;


namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Manages custom contact field definitions, serving simple queries from a shared definition
    /// cache and sending every other query to the server.
    /// </summary>
    public class AdditionalFieldManager : BaseManager
    {
        #region Constructors


        /// <summary>
        /// Passes a null connection to the base, so any member that uses CurrentConnection needs a
        /// connection set before it is called.
        /// </summary>
        internal AdditionalFieldManager()
            : this(null)
        {
        }

        internal AdditionalFieldManager(Connection connection)
            : base(connection)
        {
        }

        #endregion
        #region Public Methods


        /// <summary>
        /// The search results of this method WILL be cached and will therefore reflect changes to field definitions made outside of 
        /// API calls. When a call to FindAdditionalFieldsDefinitions is made, the Definition cache is checked/updated to see if any
        /// definitions were added/modified/deleted. 
        /// If your account has a validation that makes use of an additional field which was either deleted or whose Data Type was changed,
        /// (from MultipleChoiceList to MultipleSelectList or viceversa), value for such additional field will not be returned in the
        /// search results. 
        /// </summary>
        /// <param name="searchCriteria"></param>
        /// <returns></returns>
        public IList<AdditionalFieldDefinition> FindAdditionalFieldDefinitions(AdditionalFieldDefinitionSearchCriteria searchCriteria)
        {
        	IList<AdditionalFieldDefinition> additionalFieldDefinitions = null;

            // The whole lookup runs inside the measured delegate, so validation failures and
            // server errors are also timed before they propagate.
            PerformanceMeasure.ExecuteAndAggregate(Layer.DotNetAPI, "AdditionalFieldManager.FindAdditionalFieldDefinitions(AdditionalFieldDefinitionSearchCriteria)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(searchCriteria);

                //allow caching for simple queries
                ClientCacheAdditionalFieldDefinition<AdditionalFieldDefinition, AdditionalFieldDefinitionSearchCriteria> cache =
                    CacheFactory.GetAdditionalFieldDefinitionCache();

                //for simple queries (if nothing has changed since last cache call) get from cache
                if (searchCriteria.IsSimpleQuery())
                {
                    // The server finder is passed to the cache so it can run its own refresh or
                    // fill when it decides its contents are stale.
                    additionalFieldDefinitions = cache.FindDomainObjects(searchCriteria, CurrentConnection, FindAdditionalFieldDefinitionsServer);

                    // An empty or null cache result is treated as a miss rather than a valid empty
                    // answer, so a simple query that matches nothing goes to the server every
                    // time.
                    if ((additionalFieldDefinitions != null) && (additionalFieldDefinitions.Count > 0))
                    {
                        // Returns only from the delegate; the method still reaches the final
                        // return and hands back the cached list.
                        return;
                    }
                }
                //for all other queries or when nothing in the cache, get from Client
                additionalFieldDefinitions = FindAdditionalFieldDefinitionsServer(searchCriteria);
                // Complex query results are also added to the cache, so later simple queries for
                // the same definitions can be served without a server call.
                cache.AddItemsToCache(additionalFieldDefinitions);
            });
            // Stays null only if the delegate throws before assigning it; in that case the
            // exception propagates and this line is not reached.
            return additionalFieldDefinitions;
        }

        /// <summary>
        /// Checks the server for field definition changes and caches the updated information
        /// </summary>
        internal void RefreshCacheIfNeeded()
        {
            // The cache decides whether it is dirty, and only in that case calls back into the
            // server finder, which bypasses the cache.
            CacheFactory.GetAdditionalFieldDefinitionCache().RefreshCacheIfDirty(CurrentConnection, this.FindAdditionalFieldDefinitionsServer);
        }

        /// <summary>
        /// Fetches and places definitions (IIDs requested) from the server in the cache, not already in cache
        /// </summary>
        /// <param name="definitionIds"></param>
        internal void CacheDefinitions(IEnumerable<DomainId> definitionIds)
        {
            // Null or empty input does nothing, so no refresh or server call happens. Count() may
            // enumerate a lazy sequence once here and again below.
            if ((definitionIds != null) && (definitionIds.Count() > 0))
            {
                // Refreshing first lets stale or deleted entries be fixed before the membership
                // check, so those IDs are not skipped on the strength of outdated data.
                RefreshCacheIfNeeded();
                var cache = CacheFactory.GetAdditionalFieldDefinitionCache();
                //distinct the ids and find the undefined ones, ie not in cache
                List<DomainId> idsToFetch = definitionIds.Where((id) => { return !cache.CachedItems.ContainsKey(id); }).ToList();
                // Skips the server round trip when every requested ID is already cached.
                if (idsToFetch.Count > 0)
                {
                    var searchCriteria = new AdditionalFieldDefinitionSearchCriteria() { Ids = idsToFetch };
                    var definitions = FindAdditionalFieldDefinitionsServer(searchCriteria);
                    cache.AddItemsToCache(definitions);
                }
            }
        }

        /// <summary>
        /// Convert list of AdditionalFieldDefinitionData into AdditionalFieldDefinitions and adds to the cache
        /// </summary>
        /// <param name="additionalFieldDefData"></param>
        internal void BuildAndCacheDefinitions(List<API.Transport.Objects.ContactAdditionalFieldDefinitionData> additionalFieldDefData)
        {
            // A null or empty list is ignored, with no refresh and no change to the cache.
            if ((additionalFieldDefData != null) && (additionalFieldDefData.Count > 0))
            {
                // Refreshes before adding, so that a later dirty refresh is less likely to replace
                // these freshly built entries.
                this.RefreshCacheIfNeeded();
                var cache = CacheFactory.GetAdditionalFieldDefinitionCache();

                IList<AdditionalFieldDefinition> definitions = new List<AdditionalFieldDefinition>();
                // Every element must be a ContactAdditionalFieldDefinitionData, because the
                // builder choice below rejects any other type with an exception.
                foreach (API.Transport.Objects.AdditionalFieldDefinitionData definitionData in additionalFieldDefData)
                {
                    IAdditionalFieldDefinitionBuilder builder = this.CreateAppropriateAdditionalFieldDefinitionBuilder(definitionData);
                    definitions.Add(builder.BuildDomainObject(definitionData));
                }
                // Definitions are prepared before caching, so cached objects are in the same state
                // as those returned by the server lookup.
                this.PrepareDomainObjects(definitions);
                cache.AddItemsToCache(definitions);
            }
        }

        /// <summary>
        /// This calls the Client and gets the field definitions and BYPASSES the cache
        /// </summary>
        /// <param name="searchCriteria"></param>
        /// <returns></returns>
        internal IList<AdditionalFieldDefinition> FindAdditionalFieldDefinitionsServer(AdditionalFieldDefinitionSearchCriteria searchCriteria)
        {
            try
            {
                // The returned list holds only this call's results; the caller decides whether to
                // cache them.
                IList<AdditionalFieldDefinition> definitions = new List<AdditionalFieldDefinition>();
                IList<Transport.Objects.ContactAdditionalFieldDefinitionData> data;

                CRMProxy crmProxy = new CRMProxy(Connection.RESTAPIUrl);

                Transport.Responses.FindAdditionalFieldDefinitionsResponse response = crmProxy.FindAdditionalFieldDefinitions(this.CurrentConnection, searchCriteria.BuildTransportQueryFields(), 
                    new API.Transport.Requests.AdditionalFieldDefinitionReturnOptionsData());
                if (response.ErrorCode != API.Common.ErrorCode.Success)
                {
                    this.LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }
                // Warnings are checked only after a successful error code, because a failure
                // throws above.
                this.CheckForSystemWarnings(response);

                data = response.AdditionalFieldDefinitions;

                foreach (API.Transport.Objects.ContactAdditionalFieldDefinitionData definitionData in data)
                {
                    definitions.Add(this.CreateAppropriateAdditionalFieldDefinitionBuilder(definitionData).BuildDomainObject(definitionData));
                }
                return this.PrepareDomainObjects(definitions);


            }
            catch (FaultException ex) { this.HandleException(ex); throw; }
            catch (SocketException ex) { this.HandleException(ex); throw; }
            catch (CommunicationException ex) { this.HandleException(ex); throw; }

        }

        /// <summary>
        /// Only contact definitions are supported. The IsUser flag chooses between the user-contact
        /// builder and the plain contact builder, and any other type raises
        /// DotNetFieldDefinitionIsNotOfAppropriateType.
        /// </summary>
        internal IAdditionalFieldDefinitionBuilder CreateAppropriateAdditionalFieldDefinitionBuilder(Transport.Objects.AdditionalFieldDefinitionData definition)
        {
            //only Contactcurrently supports additional fields
            if (definition is Transport.Objects.ContactAdditionalFieldDefinitionData)
            {
                // The comparison to true also works if IsUser is nullable, and a null value then
                // falls through to the plain contact builder.
                if (((Transport.Objects.ContactAdditionalFieldDefinitionData)definition).IsUser == true)
                {
                    return this.CreateUserContactAdditionalFieldDefinitionBuilder();
                }
                else
                {
                    return this.CreateContactAdditionalFieldDefinitionBuilder();
                }
            }
            else
            {
                throw new DotNetAPIException(API.Common.ErrorCode.DotNetFieldDefinitionIsNotOfAppropriateType);
            }
        }

        internal ContactAdditionalFieldDefinitionBuilder CreateContactAdditionalFieldDefinitionBuilder()
        {
            return this.CurrentConnection.BuilderFactory.GetContactAdditionalFieldDefinitionBuilder();
        }

        internal UserContactAdditionalFieldDefinitionBuilder CreateUserContactAdditionalFieldDefinitionBuilder()
        {
            return this.CurrentConnection.BuilderFactory.GetUserContactAdditionalFieldDefinitionBuilder();
        }
        #endregion
    }
}
