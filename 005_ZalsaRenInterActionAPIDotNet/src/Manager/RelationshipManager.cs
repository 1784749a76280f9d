namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.ServiceModel;
    using API.Common;
    using API.Common.AdvancedSearch;
    using API.REST.Proxy;
    using API.Transport.Objects;
    using API.Transport.Requests;
    using API.Transport.Responses;
    using Exceptions;
    using Interface.Foundation.Common;
    using Interface.Foundation.Common.PerformanceMeasure;
    using AdvancedSearch.SearchOptions;
    using Builders;
    using Cache;
    using Domain;
    using Domain.Contacts;
    using Domain.Relationships;
    using ReturnOptions;
    using SearchCriteria;

    /// <summary>
    /// The manager class for processing relationship operations with the InterAction API server
    /// </summary>
    public class RelationshipManager : BaseManager
    {
        internal RelationshipManager()
            : this(null)
        {
        }

        internal RelationshipManager(Connection connection)
            : base(connection)
        {
        }

        /// <summary>
        ///     Returns true if the current user should be allowed to see the calculated relationship scores that InterAction
        ///     calculates. See the INTER USERDEFAULTS <see cref="InterActionConstants.UserDefaultId.HideRelationshipCalculatedScores"/>
        ///     user default for more information.
        /// </summary>
        public bool IsCurrentUserAllowedToSeeCalculatedRelationshipScores
        {
            get
            {
                bool retValue = true;
                UserDefaultSearchCriteria criteria = new UserDefaultSearchCriteria
                                                         {
                                                             UserDefaultId =
                                                                 InterActionConstants.UserDefaultId.
                                                                 HideRelationshipCalculatedScores,
                                                             UserId = CurrentConnection.CurrentActiveUser.Id
                                                         };

                IList<UserDefaults> userdefaults = CurrentConnection.Users.FindUserDefaults(criteria);
                bool result;
                // Only the first matching user default is read. A missing default, or a value that
                // does not parse as a boolean (for example an empty string or "1"), leaves the
                // default of true, so scores are shown unless the setting explicitly says to hide
                // them.
                if ((userdefaults.Count > 0) && (Boolean.TryParse(userdefaults[0].Value, out result)))
                {
                    // The setting is a "hide" flag, so it is inverted. For example, "True" hides
                    // the scores and returns false, while "false" returns true.
                    retValue = !result;
                }
                return retValue;
            }
        }

        /// <summary>
        /// Populates a range set object with the RelationshipStrengthRangeSet object with the matching RelationshipStrengthRangeSetId of "Calculated"
        /// </summary>
        /// <returns>Returns a RelationshipStrengthRangeSet object.</returns>
        public RelationshipStrengthRangeSet GetCalculatedRelationshipStrengthRangeSet()
        {
            RelationshipStrengthRangeSet rangeSet = null;
            // The work runs inside the lambda so that timing is recorded under the given name. The
            // result leaves the lambda through the captured local.
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.GetCalculatedRelationshipStrengthRangeSet()",
                () =>
                    {
                        RelationshipStrengthRangeSetSearchCriteria criteria = new RelationshipStrengthRangeSetSearchCriteria
                                                                                  {
                                                                                      Id =
                                                                                          InterActionConstants.
                                                                                          RelationshipStrengthRangeSetId.Calculated
                                                                                  };
                        // FirstOrDefault returns null when the server has no set with this Id, so
                        // callers must check the result for null.
                        rangeSet = CurrentConnection.Relationships.FindRelationshipStrengthRangeSets(criteria).FirstOrDefault();
                    });
            return rangeSet;
        }

        /// <summary>
        /// Populates a range set object with the RelationshipStrengthRangeSet object with the matching RelationshipStrengthRangeSetId of "Knows"
        /// </summary>
        /// <returns>Returns a RelationshipStrengthRangeSet object.</returns>
        public RelationshipStrengthRangeSet GetKnowsRelationshipStrengthRangeSet()
        {
            RelationshipStrengthRangeSet rangeSet = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.GetKnowsRelationshipStrengthRangeSet()",
                () =>
                    {
                        RelationshipStrengthRangeSetSearchCriteria criteria = new RelationshipStrengthRangeSetSearchCriteria
                                                                                  {
                                                                                      Id =
                                                                                          InterActionConstants.
                                                                                          RelationshipStrengthRangeSetId.
                                                                                          Knows
                                                                                  };
                        rangeSet = CurrentConnection.Relationships.FindRelationshipStrengthRangeSets(criteria).FirstOrDefault();
                    });
            return rangeSet;
        }

        /// <summary>
        /// Populates a range set object with the RelationshipStrengthRangeSet object with the matching RelationshipStrengthRangeSetId of "Strategic"
        /// </summary>
        /// <returns>Returns a RelationshipStrengthRangeSet object.</returns>
        public RelationshipStrengthRangeSet GetStrategicRelationshipStrengthRangeSet()
        {
            RelationshipStrengthRangeSet rangeSet = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.GetStrategicRelationshipStrengthRangeSet()",
                () =>
                    {
                        RelationshipStrengthRangeSetSearchCriteria criteria = new RelationshipStrengthRangeSetSearchCriteria
                                                                                  {
                                                                                      Id =
                                                                                          InterActionConstants.
                                                                                          RelationshipStrengthRangeSetId.Strategic
                                                                                  };
                        rangeSet = CurrentConnection.Relationships.FindRelationshipStrengthRangeSets(criteria).FirstOrDefault();
                    });
            return rangeSet;
        }

        /// <summary>
        /// Populates a range set object with the RelationshipStrengthRangeSet object with the matching RelationshipStrengthRangeSetId of "Default"
        /// </summary>
        /// <returns>Returns a RelationshipStrengthRangeSet object.</returns>
        public RelationshipStrengthRangeSet GetDefaultRelationshipStrengthRangeSet()
        {
            RelationshipStrengthRangeSet rangeSet = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.GetDefaultRelationshipStrengthRangeSet()",
                () =>
                    {
                        RelationshipStrengthRangeSetSearchCriteria criteria = new RelationshipStrengthRangeSetSearchCriteria
                                                                                  {
                                                                                      Id =
                                                                                          InterActionConstants.
                                                                                          RelationshipStrengthRangeSetId.Default
                                                                                  };
                        rangeSet = CurrentConnection.Relationships.FindRelationshipStrengthRangeSets(criteria).FirstOrDefault();
                    });
            return rangeSet;
        }

        /// <summary>
        /// Retrieves a RelationshipStrengthRangeItem from a rangeSet by the description parameter
        /// </summary>
        /// <param name="rangeSet">The rangeSet from which the item will be taken.</param>
        /// <param name="rangeItemDescription">The description of the item to be taken.</param>
        /// <returns> Returns the RelationshipStrengthRangeItem specified by the rangeItemDescription argument.</returns>
        public RelationshipStrengthRangeItem GetRelationshipStrengthRangeItemByDescription(RelationshipStrengthRangeSet rangeSet, string rangeItemDescription)
        {
            RelationshipStrengthRangeItem rangeItem = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.GetRelationshipStrengthRangeItemByDescription(RelationshipStrengthRangeSet, string)",
                () =>
                    {
                        // Equals is called on each item's Description, so an item with a null
                        // Description throws NullReferenceException. The comparison is ordinal and
                        // case-sensitive. The first match wins, and null is returned when nothing
                        // matches.
                        rangeItem = rangeSet.RangeSetItems.FirstOrDefault(obj => obj.Description.Equals(rangeItemDescription));
                    });
            return rangeItem;
        }

        /// <summary>
        /// Retrieves RelationshipStrengthRangeItem by its DomainId
        /// </summary>
        /// <param name="rangeSet">The rangeSet from which the rangeItem will be taken.</param>
        /// <param name="rangeItemId">The DomainId of the item to be fetched.</param>
        /// <returns>Returns the RelationshipStrengthRangeItem specified by the rangeItemId argument.</returns>
        public RelationshipStrengthRangeItem GetRelationshipStrengthRangeItemById(RelationshipStrengthRangeSet rangeSet, DomainId rangeItemId)
        {
            RelationshipStrengthRangeItem rangeItem = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.GetRelationshipStrengthRangeItemById(RelationshipStrengthRangeSet, DomainId)",
                () =>
                    {
                        // Returns null when no item has this Id. A null rangeSet or a null
                        // RangeSetItems throws NullReferenceException.
                        rangeItem = rangeSet.RangeSetItems.FirstOrDefault(obj => obj.Id.Equals(rangeItemId));
                    });
            return rangeItem;
        }

        /// <summary>
        /// Returns the index of rangeItem in the rangeSet
        /// </summary>
        /// <param name="rangeSet">The rangeSet to parse looking for the rangeItem.</param>
        /// <param name="rangeItem">The rangeItem to find in the rangeSet</param>
        /// <returns>The index of the range item.</returns>
        public int GetRelationshipStrengthRangeItemIndex(RelationshipStrengthRangeSet rangeSet, RelationshipStrengthRangeItem rangeItem)
        {
            // This initial 0 is never returned on a miss, because the lambda either assigns a
            // found index or throws.
            int retValue = 0;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.GetRelationshipStrengthRangeItemIndex(RelationshipStrengthRangeSet, RelationshipStrengthRangeItem)",
                () =>
                    {
                        // The match is on Id, not on reference, so an item built from a separate
                        // fetch of the same set still resolves. The loop stops at the first hit,
                        // so a duplicate Id reports the lower index.
                        for (int i = 0; i < rangeSet.RangeSetItems.Count; ++i)
                        {
                            if (rangeSet.RangeSetItems[i].Id.Equals(rangeItem.Id))
                            {
                                retValue = i;
                                return;
                            }
                        }
                        // Reaching this line means no item matched. Throwing here keeps 0 from
                        // meaning both "first item" and "not found". Returning from the lambda
                        // leaves retValue at the found index, so the throw only runs on a miss.
                        throw new DotNetAPIException("Invalid relationship strength range item for range set");
                    });
            return retValue;
        }

        /// <summary>
        /// Configures the strongly typed RelationshipType DataBoundObject.
        /// </summary>
        /// <param name="domainObjectList">List of strongly typed RelationshipType objects</param>
        /// <returns>A sortable binding list of RelationshipType objects</returns>
        protected SortableBindingList<RelationshipType> PrepareRelationshipTypeDomainObjects(IList<RelationshipType> domainObjectList)
        {
            // Each item is passed through PrepareDomainObject before it is added, so the returned
            // list holds the prepared objects rather than the instances passed in. An empty input
            // yields an empty list.
            SortableBindingList<RelationshipType> domainObjects = new SortableBindingList<RelationshipType>();
            foreach (RelationshipType item in domainObjectList)
            {

                RelationshipType dataBoundObject = PrepareDomainObject(item);
                domainObjects.Add(dataBoundObject);
            }
            return domainObjects;
        }

        /// <summary>
        /// Returns a list of relationship types based on the contents of the RelationshipTypeSearchCriteria object.
        /// </summary>
        /// <param name="criteria">
        /// The criteria that determines what relationship types the list will contain.
        /// </param>
        /// <returns>
        /// Returns a list of relationship type objects based on the contents of the RelationshipTypeSearchCriteria object.
        /// </returns>
        /// <exception cref="DotNetAPIException">
        /// A Validation error occurs when an argument fails validation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// A WCF error occurs with the underlying WCF proxy implementation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// The request sent to the server returns a response message containing non-success error code.
        /// </exception>
        public IList<RelationshipType> FindRelationshipTypes(RelationshipTypeSearchCriteria criteria)
        {
            IList<RelationshipType> contacts = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.FindRelationshipTypes(RelationshipTypeSearchCriteria)",
               () =>
               {
                   // Simple queries go through the relationship type cache, which calls
                   // FindRelationshipTypesServer only on a miss. Results from the cache are
                   // returned in whatever order the cache holds them; the name sort below applies
                   // only to queries that bypass the cache.
                   if (criteria.IsSimpleQuery())
                   {
                       contacts =
                           CacheFactory.GetRelationshipTypeCache().FindDomainObjects(criteria,
                                                                                     CurrentConnection,
                                                                                     CurrentConnection.
                                                                                         Relationships.
                                                                                         FindRelationshipTypesServer);
                   }
                   else
                   {
                       // Non-simple criteria always go to the server, and the results are
                       // re-wrapped so they can be sorted.
                       contacts = FindRelationshipTypesServer(criteria);
                       SortableBindingList<RelationshipType> databoundObjects =
                           PrepareRelationshipTypeDomainObjects(contacts);
                       //The Sort method needs to be called to enable the sorting 
                       //needed to enforce the active/inactive sorting.
                       databoundObjects.Sort("Name", ListSortDirection.Ascending);
                       contacts = databoundObjects;
                   }
               });
            return contacts;
        }

        /// <summary>
        /// Gets all the relationship type categories
        /// </summary>
        /// <returns>An array containing all the relationship type categories defined in the system.</returns>
        public IList<String> GetAllRelationshipTypeCategories()
        {
            IList<string> categories = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.GetAllRelationshipTypeCategories()",
                () =>
                    {
                        // IncludeInactive is set so that categories used only by inactive types
                        // are not dropped.
                        IList<RelationshipType> types = FindRelationshipTypes(new RelationshipTypeSearchCriteria
                                                                     {
                                                                         IncludeInactive
                                                                             =
                                                                             true
                                                                     });
                        // Distinct removes duplicate category names across types, and inactive
                        // types are included so that their categories still appear. A type with a
                        // null CategoryName contributes one null entry.
                        categories = types.Select(category => category.CategoryName).Distinct().ToArray();
                    });
            return categories;
        }

        /// <summary>
        /// Gets the Knows relationship strength
        /// </summary>
        /// <returns>The Knows relationship strength</returns>
        public RelationshipStrengthRangeItem GetKnowsRelationshipStrength()
        {
            RelationshipStrengthRangeItem item = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.GetKnowsRelationshipStrength()",
                () =>
                    {
                        // Indexing with [0] throws ArgumentOutOfRangeException when no Knows range
                        // set is found, unlike the Get...RangeSet methods above, which use
                        // FirstOrDefault and return null.
                        RelationshipStrengthRangeSet set =
                            CurrentConnection.Relationships.FindRelationshipStrengthRangeSets(
                                new RelationshipStrengthRangeSetSearchCriteria
                                    {
                                        Id =
                                            InterActionConstants.RelationshipStrengthRangeSetId.Knows
                                    })[0];
                        // The item is matched by its well-known Id rather than by position. If no
                        // item matches, the method returns null instead of throwing.
                        foreach (RelationshipStrengthRangeItem rangeItem in set.RangeSetItems)
                        {
                            if (rangeItem.Id == InterActionConstants.RelationshipStrengthRangeItemId.Knows)
                            {
                                item = rangeItem;
                                return;
                            }
                        }
                        item = null;
                    });
            return item;
        }

        /// <summary>
        /// Gets the Knows Strong relationship strength
        /// </summary>
        /// <returns>The Knows Strong relationship strength</returns>
        public RelationshipStrengthRangeItem GetKnowsStrongRelationshipStrength()
        {
            RelationshipStrengthRangeItem ret = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.GetKnowsStrongRelationshipStrength()",
                () =>
                    {
                        RelationshipStrengthRangeSet set =
                            CurrentConnection.Relationships.FindRelationshipStrengthRangeSets(
                                new RelationshipStrengthRangeSetSearchCriteria
                                    {
                                        Id =
                                            InterActionConstants.RelationshipStrengthRangeSetId.Knows
                                    })[0];
                        // The strong item is taken by position: index 1 of the Knows range set,
                        // with no Id check. This relies on the server returning that set with at
                        // least two items in a fixed order; fewer than two items throws
                        // ArgumentOutOfRangeException, and a reordered set silently returns a
                        // different strength.
                        ret = set.RangeSetItems[1];
                    });
            return ret;
        }

        /// <summary>
        /// Returns a list of relationship strength range sets based on the contents of the RelationshipStrengthRangeSetSearchCriteria object.
        /// </summary>
        /// <param name="criteria">
        /// The criteria that determines what relationship strength range sets the list will contain.
        /// </param>
        /// <returns>
        /// Returns a list of relationship strength range set objects based on the contents of the RelationshipStrengthRangeSetSearchCriteria object.
        /// </returns>
        /// <exception cref="DotNetAPIException">
        /// A Validation error occurs when an argument fails validation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// A WCF error occurs with the underlying WCF proxy implementation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// The request sent to the server returns a response message containing non-success error code.
        /// </exception>
        public IList<RelationshipStrengthRangeSet> FindRelationshipStrengthRangeSets(RelationshipStrengthRangeSetSearchCriteria criteria)
        {
            IList<RelationshipStrengthRangeSet> retRelationshipStrengthRangeSet = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.FindRelationshipStrengthRangeSets(RelationshipStrengthRangeSetSearchCriteria)",
                () =>
                    {
                        // The cache decides whether to call
                        // FindRelationshipStrengthRangeSetsServer. The result is then prepared
                        // again here, so objects served from the cache pass through
                        // PrepareDomainObjects as well.
                        var relationshipStrengthRangeSets =
                            CacheFactory.GetRelationshipStrengthRangeSetsCache().FindDomainObjects(criteria,
                                                                                                   CurrentConnection,
                                                                                                   CurrentConnection.
                                                                                                       Relationships
                                                                                                       .
                                                                                                       FindRelationshipStrengthRangeSetsServer);
                        retRelationshipStrengthRangeSet = PrepareDomainObjects(relationshipStrengthRangeSets);
                    });
            return retRelationshipStrengthRangeSet;
        }

        /// <summary>
        /// This is the uncached server fetch that the range set cache uses as its loader. Any
        /// non-success error code becomes a DotNetAPIException.
        /// </summary>
        internal IList<RelationshipStrengthRangeSet> FindRelationshipStrengthRangeSetsServer(RelationshipStrengthRangeSetSearchCriteria criteria)
        {

            try
            {
                CRMProxy restProxy = new CRMProxy(Connection.RESTAPIUrl);
                FindRelationshipStrengthRangeSetsResponse response =
                   restProxy.FindRelationshipStrengthRangeSets((IConnection)CurrentConnection, criteria.BuildTransportQueryFields());

                // The error is logged before the exception is thrown, so the failing response is
                // recorded even if the caller swallows the exception.
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                // See if there were any system warnings - you shouldn't get these for retrieves, but...
                CheckForSystemWarnings(response);

                IList<RelationshipStrengthRangeSet> setsList = new List<RelationshipStrengthRangeSet>();

                // A null or empty collection from the server yields an empty list, not null.
                if (response.RelationshipStrengthRangeSets != null && response.RelationshipStrengthRangeSets.Count > 0)
                {
                    IRelationshipStrengthRangeSetBuilder builder = CreateRelationshipStrengthRangeSetsBuilder();
                    foreach (RelationshipStrengthRangeSetData setData in response.RelationshipStrengthRangeSets)
                    {
                        setsList.Add(builder.BuildDomainObject(setData));
                    }
                }

                var sets = PrepareDomainObjects(setsList);
                return sets;
            }
            catch (FaultException e)
            {
                HandleException(e);
                // HandleException runs first for logging and translation; the rethrow then
                // preserves the original stack trace. Whether HandleException itself throws is
                // decided by the base class.
                throw;
            }
            catch (System.Net.Sockets.SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
        }

        /// <summary>
        /// Returns a list of relationship objects based on the contents of the RelationshipSearchCriteria and RelationshipReturnOptions objects.
        /// </summary>
        /// <param name="criteria">
        /// The criteria that determines what relationship the list will contain.
        /// </param>
        /// <param name="returnOptions">
        /// The returnOptions that determines what relationship the list will contain.
        /// </param>
        /// <param name="pageContext">
        /// Defines the context of the paging request. The page size option has been deprecated. 
        /// The default value is determined by the
        /// API Web Services:PageSize system configuration setting value.
        /// When this argument is not specified, then a default page context object will be created
        /// which is configured to return the first page of results. 
        /// </param>
        /// <returns>
        /// Returns a list of relationship objects based on the contents of the RelationshipSearchCriteria
        /// and RelationshipReturnOptions objects.
        /// </returns>
        public IList<Relationship> FindRelationships(
            RelationshipSearchCriteria criteria,
            RelationshipReturnOptions returnOptions,
            PageContext pageContext)
        {
            IList<Relationship> relationships = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.FindRelationships(RelationshipSearchCriteria, RelationshipReturnOptions, PageContext)",
                () =>
                    {
                        // Validation runs before any proxy call, so invalid arguments never reach
                        // the network.
                        ManagerArgumentValidator.ValidateArguments(criteria, returnOptions, pageContext);

                        try
                        {
                            // The overload taking RelationshipSearchCriteriaData is chosen here by
                            // the argument's static type.
                            relationships = GetRelationshipObjects(criteria.BuildTransportQueryFields(),
                                                               returnOptions.BuildTransportReturnFields(), pageContext);
                        }
                        catch (FaultException e)
                        {
                            HandleException(e);
                            throw;
                        }
                        catch (System.Net.Sockets.SocketException e)
                        {
                            HandleException(e);
                            throw;
                        }
                        catch (CommunicationException e)
                        {
                            HandleException(e);
                            throw;
                        }
                    });
            return relationships;
        }

        /// <summary>
        /// Finds the count of anonymous relationships meeting the matching criteria specified in the specified AnonymousRelationshipsSearchCriteria object.
        /// </summary>
        /// <param name="searchCriteria">Specifies the search criteria used to determine which anonymous relationships are included in the count of anonymous relationships.</param>
        /// <exception cref="DotNetAPIException">
        /// A Validation error occurs when an argument fails validation.
        /// <para>A WCF error occurs with the underlying WCF proxy implementation.</para>
        /// <para>The request sent to the server returns a response message containing non-success error code.</para>
        /// </exception>
        /// <returns>An integer value that contains total number of anonymous relationships that met the search condition specified by the AnonymousRelationshipsSearchCriteria object</returns>
        public int FindAnonymousRelationshipsCount(AnonymousRelationshipsSearchCriteria searchCriteria)
        {
            int retValue = 0;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.FindAnonymousRelationshipsCount(AnonymousRelationshipsSearchCriteria)",
                () =>
                    {
                        try
                        {
                            CRMProxy restProxy = new CRMProxy(Connection.RESTAPIUrl);
                            FindAnonymousRelationshipsCountResponse response =
                                restProxy.FindAnonymousRelationshipsCount((IConnection)CurrentConnection, searchCriteria.BuildTransportQueryFields());

                            if (response.ErrorCode != ErrorCode.Success)
                            {
                                LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                                throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                            }

                            // See if there were any system warnings - you shouldn't get these for retrieves, but...
                            CheckForSystemWarnings(response);

                            retValue = response.Count;
                        }
                        catch (FaultException e)
                        {
                            HandleException(e);
                            throw;
                        }
                        catch (System.Net.Sockets.SocketException e)
                        {
                            HandleException(e);
                            throw;
                        }
                        catch (CommunicationException e)
                        {
                            HandleException(e);
                            throw;
                        }
                    });
            return retValue;
        }

        /// <summary>
        /// Returns a list of relationship objects with contact specified by their criteria, based on the contents of the EmployeeConnectionsSearchCriteria EmployeeConnectionsReturnOptions objects.
        /// </summary>
        /// <param name="searchCriteria">The criteria that determines what employee connections are searched.</param>
        /// <param name="returnOptions">The options that determine what the returned relationships contain.</param>
        /// <param name="pageContext">Defines the context of the paging request.</param>
        /// <returns>Returns a list of relationship objects with contact object, based on the contents of the EmployeeConnectionsSearchCriteria and EmployeeConnectionsReturnOptions objects.</returns>
        /// <exception cref="DotNetAPIException">
        /// A Validation error occurs when an argument fails validation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// A WCF error occurs with the underlying WCF proxy implementation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// The request sent to the server returns a response message containing non-success error code.
        /// </exception>
        public IList<Relationship> FindEmployeeConnections(EmployeeConnectionsSearchCriteria searchCriteria, EmployeeConnectionsReturnOptions returnOptions, PageContext pageContext)
        {

            // The list starts empty, so a null response returns an empty list, not null.
            List<Relationship> retValue = new List<Relationship>();

            // always retrieve contact
            returnOptions.IncludeContacts = true;

            CRMProxy restProxy = new CRMProxy(Connection.RESTAPIUrl);
            // Unlike the other methods here, this call is not wrapped in PerformanceMeasure or in
            // the exception handlers, and the response ErrorCode is not checked.
            FindEmployeeConnectionsResponse response = restProxy.FindEmployeeConnections((IConnection)CurrentConnection, searchCriteria.BuildTransportReturnFields(),
                                                                                returnOptions.BuildTransportReturnFields(), pageContext.BuildTransportPageContext());

            if (response != null)
            {
                IRelationshipBuilder builder = CurrentConnection.BuilderFactory.GetRelationshipBuilder();
                // response.Connections is enumerated without a null check, so it must be non-null
                // whenever the response is non-null.
                foreach (EmployeeConnectionData item in response.Connections)
                {
                    if (item.MyRelationships != null)
                    {
                        foreach (RelationshipData data in item.MyRelationships)
                        {
                            Relationship record = builder.BuildDomainObject(data);
                            // The related contact is looked up by a linear scan of
                            // response.Contacts for each relationship, which costs O(relationships
                            // × contacts). When no contact matches, the relationship is still
                            // added with Contact left unset.
                            ContactData contactData = response.Contacts.FirstOrDefault(x => x.Id == data.RelatedContactId);
                            if (contactData != null)
                            {
                                ContactBuilder contactBuilder = CurrentConnection.BuilderFactory.GetContactBuilderFor(contactData);
                                record.Contact = contactBuilder.BuildDomainObject(contactData);
                            }

                            retValue.Add(record);
                        }
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Returns a list of relationship objects based on the contents of the ISearchExpression, RelationshipSearchOptions, and RelationshipReturnOptions objects.
        /// </summary>
        /// <param name="criteria">
        /// The criteria that determines what relationships the list will contain.
        /// </param>
        /// <param name="searchOptions">
        /// Defines the search options that determines the behavior of a search. Can be null.
        /// </param>
        /// <param name="returnOptions">
        /// Defines the criteria that determines what relationship the list will contain.
        /// </param>
        /// <param name="pageContext">
        /// Defines the context of the paging request. The page size option has been deprecated. 
        /// The default value is determined by the
        /// API Web Services:PageSize system configuration setting value.
        /// When this argument is not specified, then a default page context object will be created
        /// which is configured to return the first page of results. 
        /// </param>
        /// <returns>
        /// Returns a list of relationship objects based on the contents of the ISearchExpression, RelationshipSearchOptions, and RelationshipReturnOptions objects.
        /// </returns>
        public IList<Relationship> FindRelationships(ISearchExpression criteria, RelationshipSearchOptions searchOptions,
            RelationshipReturnOptions returnOptions, PageContext pageContext)
        {
            IList<Relationship> relationships = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.FindRelationships(ISearchExpression, RelationshipSearchOptions, RelationshipReturnOptions, PageContext)",
                () =>
                    {
                        // Criteria is not validated here; a null criteria is allowed and leaves
                        // CompoundSearchExpression unset.
                        ManagerArgumentValidator.ValidateArguments(returnOptions, pageContext);

                        try
                        {
                            ISearchExpression compoundSearchExpression = criteria;
                            // A lone SearchExpression is wrapped so that the server always
                            // receives a compound expression string. Any other ISearchExpression
                            // is passed through as is.
                            if (criteria is SearchExpression)
                            {
                                compoundSearchExpression = new CompoundSearchExpression(criteria);
                            }

                            // A null searchOptions is replaced with defaults, as the documentation
                            // allows.
                            if (searchOptions == null)
                                searchOptions = new RelationshipSearchOptions();

                            RelationshipAdvancedSearchCriteriaData searchCriteria = new RelationshipAdvancedSearchCriteriaData();

                            if (compoundSearchExpression != null)
                            {
                                searchCriteria.CompoundSearchExpression = compoundSearchExpression.ToString();
                            }
                            searchCriteria.RelationshipSearchOptions = searchOptions.BuildTransportReturnFields();

                            relationships = GetRelationshipObjects(searchCriteria, returnOptions.BuildTransportReturnFields(), pageContext);
                        }
                        catch (FaultException e)
                        {
                            HandleException(e);
                            throw;
                        }
                        catch (System.Net.Sockets.SocketException e)
                        {
                            HandleException(e);
                            throw;
                        }
                        catch (CommunicationException e)
                        {
                            HandleException(e);
                            throw;
                        }
                    });
            return relationships;
        }


        /// <summary>
        /// Retrieves relationship records from the INTER API server.
        /// </summary>
        /// <param name="searchCriteria">The criteria containing the FieldQueries object to filter the relationship results</param>
        /// <param name="returnOptions">The criteria containing the RelationshipReturnFields object.</param>
        /// <param name="pageContext">Defines the context of the paging request. The page size option has been deprecated. 
        /// The default value is determined by the
        /// API Web Services:PageSize system configuration setting value.
        /// When this argument is not specified, then a
        /// default page context object will be created
        /// which is configured to return the first page
        /// of results. 
        /// </param>
        /// <returns>Returns a list of relationship objects based on the contents of the input parameters.</returns>
        internal IList<Relationship> GetRelationshipObjects(RelationshipSearchCriteriaData searchCriteria,
            RelationshipReturnOptionsData returnOptions,
            PageContext pageContext)
        {
            // Paging state is written back into the caller's pageContext, so the same object
            // carries HasNextPage and the totals forward to the next call.
            CRMProxy restProxy = new CRMProxy(Connection.RESTAPIUrl);
            FindRelationshipsResponse response =
                restProxy.FindRelationships((IConnection)CurrentConnection, searchCriteria, returnOptions, pageContext.BuildTransportPageContext());

            if (response.ErrorCode != ErrorCode.Success)
            {
                LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
            }

            // See if there were any system warnings - you shouldn't get these for retrieves, but...
            CheckForSystemWarnings(response);

            // Relationships is dereferenced here before the null check further down, so a response
            // with a null Relationships collection throws at this line.
            pageContext.ApparentPageSize = response.Relationships.Count;
            // A missing TotalCount is reported as 0 rather than as unknown.
            pageContext.TotalResultCount = response.TotalCount ?? 0;
            pageContext.HasNextPage = response.HasNextPage;

            IList<Relationship> relationships = new List<Relationship>();
            // Contacts and related contacts are kept in separate maps, so the same contact id can
            // appear on both sides of a relationship. Both maps are keyed by parsed DomainId.
            Dictionary<DomainId, Contact> contactsPresent = new Dictionary<DomainId, Contact>();
            Dictionary<DomainId, Contact> relatedContactsPresent = new Dictionary<DomainId, Contact>();

            // Add contacts
            if (response.Contacts != null && response.Contacts.Count > 0)
            {
                foreach (ContactData item in response.Contacts)
                {
                    // Duplicate contact ids in the response are skipped; the first occurrence
                    // wins. Without this check Dictionary.Add would throw on a duplicate key.
                    // DomainId.Parse runs twice for each new item.
                    if (!contactsPresent.ContainsKey(DomainId.Parse(item.Id)))
                    {
                        ContactBuilder builder = CurrentConnection.BuilderFactory.GetContactBuilderFor(item);
                        contactsPresent.Add(DomainId.Parse(item.Id), builder.BuildDomainObject(item));
                    }
                }
            }

            // Add related contacts
            if (response.RelatedContacts != null && response.RelatedContacts.Count > 0)
            {
                foreach (ContactData item in response.RelatedContacts)
                {
                    if (!relatedContactsPresent.ContainsKey(DomainId.Parse(item.Id)))
                    {
                        ContactBuilder builder = CurrentConnection.BuilderFactory.GetContactBuilderFor(item);
                        relatedContactsPresent.Add(DomainId.Parse(item.Id), builder.BuildDomainObject(item));
                    }
                }
            }

            // Add Relationships
            if (response.Relationships != null)
            {
                IRelationshipBuilder builder = CreateRelationshipBuilder();
                foreach (RelationshipData item in response.Relationships)
                {
                    // The builder links each relationship to its contact and related contact
                    // through the two maps.
                    relationships.Add(builder.BuildDomainObject(item, contactsPresent, relatedContactsPresent));
                }
            }

            return PrepareDomainObjects(relationships);
        }

        /// <summary>
        /// Retrieves relationship records from the INTER API server.
        /// </summary>
        /// <param name="searchCriteria">The criteria containing the FieldQueries object to filter the relationship results</param>
        /// <param name="returnOptions">The criteria containing the RelationshipReturnFields object.</param>
        /// <param name="pageContext">Defines the context of the paging request. The page size option has been deprecated. 
        /// The default value is determined by the
        /// API Web Services:PageSize system configuration setting value.
        /// When this argument is not specified, then a
        /// default page context object will be created
        /// which is configured to return the first page
        /// of results. 
        /// </param>
        /// <returns>Returns a list of relationship objects based on the contents of the input parameters.</returns>
        private IList<Relationship> GetRelationshipObjects(RelationshipAdvancedSearchCriteriaData searchCriteria,
            RelationshipReturnOptionsData returnOptions,
            PageContext pageContext)
        {
            CRMProxy restProxy = new CRMProxy(Connection.RESTAPIUrl);
            FindRelationshipsResponse response =
                restProxy.FindRelationships((IConnection)CurrentConnection, searchCriteria, returnOptions, pageContext.BuildTransportPageContext());

            if (response.ErrorCode != ErrorCode.Success)
            {
                LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
            }

            // See if there were any system warnings - you shouldn't get these for retrieves, but...
            CheckForSystemWarnings(response);

            // As in the other overload, this dereferences Relationships before the null check
            // below.
            pageContext.ApparentPageSize = response.Relationships.Count;
            pageContext.TotalResultCount = response.TotalCount ?? 0;
            pageContext.HasNextPage = response.HasNextPage;

            IList<Relationship> relationships = new List<Relationship>();
            Dictionary<DomainId, Contact> contactsPresent = new Dictionary<DomainId, Contact>();
            Dictionary<DomainId, Contact> relatedContactsPresent = new Dictionary<DomainId, Contact>();

            // Add contacts
            if (response.Contacts != null && response.Contacts.Count > 0)
            {
                foreach (ContactData item in response.Contacts)
                {
                    if (!contactsPresent.ContainsKey(DomainId.Parse(item.Id)))
                    {
                        ContactBuilder builder = CurrentConnection.BuilderFactory.GetContactBuilderFor(item);
                        contactsPresent.Add(DomainId.Parse(item.Id), builder.BuildDomainObject(item));
                    }
                }
            }

            // Add related contacts
            if (response.RelatedContacts != null && response.RelatedContacts.Count > 0)
            {
                foreach (ContactData item in response.RelatedContacts)
                {
                    if (!relatedContactsPresent.ContainsKey(DomainId.Parse(item.Id)))
                    {
                        ContactBuilder builder = CurrentConnection.BuilderFactory.GetContactBuilderFor(item);
                        relatedContactsPresent.Add(DomainId.Parse(item.Id), builder.BuildDomainObject(item));
                    }
                }
            }

            // Add Relationships
            if (response.Relationships != null)
            {
                IRelationshipBuilder builder = CreateRelationshipBuilder();
                foreach (RelationshipData item in response.Relationships)
                {
                    relationships.Add(builder.BuildDomainObject(item, contactsPresent, relatedContactsPresent));
                }
            }

            return PrepareDomainObjects(relationships);
        }

        /// <summary>
        /// Adds a new relationship.
        /// The relationship object that is passed in must have the following 
        /// property set:
        /// <para> Contact</para> 
        /// <para> RelatedContact</para> 
        /// <para> RelationshipType</para> 
        /// The IsPrivate property is optional.
        /// The CalculatedStrength and PotentialStrength properties are ignored if set.
        /// </summary>
        /// <param name="relationship">The new relationship object that is to be added.</param>
        /// <returns>
        /// Returns a string containing the relationship id of 
        /// the newly created relationship record.
        /// </returns>
        /// <exception cref="DotNetAPIException">
        /// A validation error occurs when an argument fails validation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// A WCF error occurs with the underlying WCF proxy implementation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// The request sent to the server returns a response message containing non-success error code.
        /// </exception>
        public DomainId AddRelationship(Relationship relationship)
        {
            DomainId result = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.AddRelationship(Relationship)",
               () =>
               {
                   ManagerArgumentValidator.ValidateArguments(relationship);

                   // A ghost relationship cannot be added; the request is rejected before any
                   // network call.
                   if (relationship.IsGhost)
                   {
                       throw new DotNetAPIException(ErrorCode.DotNetInvalidOperationAddId, ErrorCode.GetMeaning(ErrorCode.DotNetInvalidOperationAddId));
                   }

                   try
                   {
                       CRMProxy restProxy = new CRMProxy(Connection.RESTAPIUrl);
                       // OriginatedBy is overwritten on the caller's object before it is
                       // serialised, so any value the caller set is replaced.
                       SetOriginatedByValue(relationship);
                       AddRelationshipResponse response = restProxy.AddRelationship((IConnection)CurrentConnection, CreateRelationshipBuilder().BuildTransportObject(relationship));

                       if (response.ErrorCode != ErrorCode.Success)
                       {
                           LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                           throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                       }

                       // See if there were any system warnings - you shouldn't get these for retrieves, but...
                       CheckForSystemWarnings(response);

                       // The new id comes from the server's response. Parse fails if the response
                       // carries no usable id.
                       result = DomainId.Parse(response.RelationshipId);
                   }
                   catch (FaultException e)
                   {
                       HandleException(e);
                       throw;
                   }
                   catch (System.Net.Sockets.SocketException e)
                   {
                       HandleException(e);
                       throw;
                   }
                   catch (CommunicationException e)
                   {
                       HandleException(e);
                       throw;
                   }
               });
            return result;
        }

        /// <summary>
        /// Deletes the specified relationship.
        /// </summary>
        /// <param name="relationship">The relationship object representing the record to 
        /// delete that contains a valid Id property value.</param>
        /// <exception cref="DotNetAPIException">
        /// A validation error occurs when an argument fails validation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// There is no id or ghost id on the Relationship object.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// A WCF error occurs with the underlying WCF proxy implementation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// The request sent to the server returns a response message containing non-success error code.
        /// </exception>
        public void DeleteRelationship(Relationship relationship)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.DeleteRelationship(Relationship)",
               () =>
               {
                   ManagerArgumentValidator.ValidateArguments(relationship);

                   // A null Id is rejected before the proxy call, since the delete is sent by the
                   // string form of the id.
                   if (null == relationship.Id)
                   {
                       throw new DotNetAPIException(ErrorCode.DotNetInvalidOperationMissingId, ErrorCode.GetMeaning(ErrorCode.DotNetInvalidOperationMissingId));
                   }

                   try
                   {
                       CRMProxy restProxy = new CRMProxy(Connection.RESTAPIUrl);
                       DeleteRelationshipResponse response = restProxy.DeleteRelationship((IConnection)CurrentConnection, relationship.Id.ToString());

                       if (response.ErrorCode != ErrorCode.Success)
                       {
                           LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                           throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                       }

                       // See if there were any system warnings - you shouldn't get these for retrieves, but...
                       CheckForSystemWarnings(response);
                   }
                   catch (FaultException e)
                   {
                       // Unlike the find and add methods, these handlers do not rethrow. A
                       // transport failure therefore ends silently unless HandleException throws.
                       HandleException(e);
                   }
                   catch (System.Net.Sockets.SocketException e)
                   {
                       HandleException(e);
                   }
                   catch (CommunicationException e)
                   {
                       HandleException(e);
                   }
               });
        }

        /// <summary>
        /// Adds a new knows relationship to allow the current user to quickly add a known connection
        /// to a contact.
        /// </summary>
        /// <param name="contact">The contact associated with the other end of the knows relationship.</param>
        /// <param name="description">The relationship description.</param>
        /// <param name="strength">The relationship strength.</param>
        /// <param name="isPrivate">True if the relationship is private, false if it is not.</param>
        /// <returns>Returns the relationship id of the newly created relationship.</returns>
        /// <exception cref="DotNetAPIException">
        /// A validation error occurs when an argument fails validation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// A WCF error occurs with the underlying WCF proxy implementation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// The request sent to the server returns a response message containing non-success error code.
        /// </exception>
        public DomainId AddKnowsRelationship(Contact contact, string description, RelationshipStrengthRangeItem strength,
                                             bool isPrivate)
        {
            DomainId id = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.AddKnowsRelationship(Contact, string, RelationshipStrengthRangeItem, bool)",
               () =>
               {
                   // Fails early when the current user has no contact. Note that this check reads
                   // CurrentUser while the relationship below uses CurrentActiveUser.
                   ValidateKnowsRelationship();

                   Relationship myRelationship = new Relationship
                                                     {
                                                         Contact = CurrentConnection.CurrentActiveUser.Contact,
                                                         RelatedContact = contact,
                                                         Description = description,
                                                         IsPrivate = isPrivate,
                                                         StrengthLevel = strength
                                                     };

                   // Only the Id is set on the type; the rest of the type object stays at its
                   // defaults when it is sent.
                   myRelationship.RelationshipType = new RelationshipType
                                                         {
                                                             Id = InterActionConstants.RelationshipTypeId.Knows
                                                         };

                   id = AddRelationship(myRelationship);
               });
            return id;
        }

        /// <summary>
        /// Adds a new knows relationship to allow the current user to quickly add a known connection
        /// to a contact.
        /// </summary>
        /// <param name="contact">The contact associated with the other end of the knows relationship.</param>
        /// <returns>Returns the relationship id of the newly created relationship.</returns>
        /// <exception cref="DotNetAPIException">
        /// A validation error occurs when an argument fails validation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// A WCF error occurs with the underlying WCF proxy implementation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// The request sent to the server returns a response message containing non-success error code.
        /// </exception>
        public DomainId AddKnowsRelationship(Contact contact)
        {
            DomainId id = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.AddKnowsRelationship(Contact)",
               () =>
               {
                   // A null strength leaves StrengthLevel unset, and the relationship is not
                   // private.
                   id = AddKnowsRelationship(contact, API.DotNet.Properties.Resources.DefaultKnowRelationshipDescription, null, false);
               });
            return id;
        }

        /// <summary>
        /// Adds a new strategic relationship to allow the current user to quickly add a strategic connection
        /// to a contact.
        /// </summary>
        /// <param name="contact">The contact associated with the other end of the strategic relationship.</param>
        /// <param name="description">The relationship description.</param>
        /// <param name="strength">The relationship strength.</param>
        /// <param name="isPrivate">True if the relationship is private, false if it is not.</param>
        /// <returns>Returns the relationship id of the newly created relationship.</returns>
        /// <exception cref="DotNetAPIException">
        /// A validation error occurs when an argument fails validation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// A WCF error occurs with the underlying WCF proxy implementation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// The request sent to the server returns a response message containing non-success error code.
        /// </exception>
        public DomainId AddStrategicRelationship(Contact contact, string description,
                                                 RelationshipStrengthRangeItem strength, bool isPrivate)
        {
            DomainId id = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.AddStrategicRelationship(Contact, string, RelationshipStrengthRangeItem, bool)",
                () =>
                    {
                        // The same current-user contact check is reused for strategic
                        // relationships.
                        ValidateKnowsRelationship();

                        Relationship myRelationship = new Relationship
                                                          {
                                                              Contact = CurrentConnection.CurrentUser.Contact,
                                                              RelatedContact = contact,
                                                              Description = description,
                                                              IsPrivate = isPrivate,
                                                              StrengthLevel = strength
                                                          };

                        myRelationship.RelationshipType = new RelationshipType
                                                              {
                                                                  Id = InterActionConstants.RelationshipTypeId.Strategic
                                                              };

                        id = AddRelationship(myRelationship);
                    });
            return id;
        }

        /// <summary>
        /// Adds a new strategic relationship to allow the current user to quickly add a strategic connection
        /// to a contact.
        /// </summary>
        /// <param name="contact">The contact associated with the other end of the strategic relationship.</param>
        /// <returns>Returns the relationship id of the newly created relationship.</returns>
        /// <exception cref="DotNetAPIException">
        /// A validation error occurs when an argument fails validation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// A WCF error occurs with the underlying WCF proxy implementation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// The request sent to the server returns a response message containing non-success error code.
        /// </exception>
        public DomainId AddStrategicRelationship(Contact contact)
        {
            DomainId id = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.AddStrategicRelationship(Contact)",
                () =>
                    {
                        id = AddStrategicRelationship(contact, API.DotNet.Properties.Resources.DefaultStrategicRelationshipDescription, null,
                                                      false);
                    });
            return id;
        }

        /// <summary>
        /// Updates the specified relationship.
        /// The relationship object that is passed in must have the following 
        /// property set:
        /// <para> Id</para> 
        /// </summary>
        /// <param name="relationship">The new relationship object containing the relationship that is to be hopefully updated.</param>
        /// <returns>Returns Nothing.</returns>
        /// <exception cref="DotNetAPIException">
        /// A validation error occurs when an argument fails validation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// A WCF error occurs with the underlying WCF proxy implementation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// The request sent to the server returns a response message containing non-success error code.
        /// </exception>
        public void UpdateRelationship(Relationship relationship)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.UpdateRelationship(Relationship)",
               () =>
               {
                   ManagerArgumentValidator.ValidateArguments(relationship);

                   if (null == relationship.Id)
                   {
                       throw new DotNetAPIException(ErrorCode.DotNetInvalidOperationMissingId, ErrorCode.GetMeaning(ErrorCode.DotNetInvalidOperationMissingId));
                   }

                   try
                   {
                       // When nothing has changed, no request is sent and the method returns
                       // without contacting the server.
                       bool bUpdateNeeded = relationship.IsUpdateNeeded();

                       if (bUpdateNeeded == true)
                       {
                           CRMProxy restProxy = new CRMProxy(Connection.RESTAPIUrl);
                           UpdateRelationshipResponse response = restProxy.UpdateRelationship((IConnection)CurrentConnection, CreateRelationshipBuilder().BuildTransportObject(relationship));

                           if (response.ErrorCode != ErrorCode.Success)
                           {
                               LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                               throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                           }

                           // See if there were any system warnings - you shouldn't get these for retrieves, but...
                           CheckForSystemWarnings(response);
                       }
                   }
                   catch (FaultException e)
                   {
                       // As in delete, transport errors are not rethrown here.
                       HandleException(e);
                   }
                   catch (System.Net.Sockets.SocketException e)
                   {
                       HandleException(e);
                   }
                   catch (CommunicationException e)
                   {
                       HandleException(e);
                   }
               });
        }

        /// <summary>
        /// This is the loader used by the relationship type cache for simple queries, and it is
        /// called directly for other queries. An absent list yields an empty result.
        /// </summary>
        internal IList<RelationshipType> FindRelationshipTypesServer(RelationshipTypeSearchCriteria criteria)
        {

            try
            {
                CRMProxy restProxy = new CRMProxy(Connection.RESTAPIUrl);
                FindRelationshipTypesResponse response =
                    restProxy.FindRelationshipTypes((IConnection)CurrentConnection, criteria.BuildTransportQueryFields());

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                // See if there were any system warnings - you shouldn't get these for retrieves, but...
                CheckForSystemWarnings(response);

                IList<RelationshipType> domainObjects = new List<RelationshipType>();
                if (response.RelationshipTypes != null)
                {
                    IRelationshipTypeBuilder builder = CreateRelationshipTypeBuilder();
                    foreach (RelationshipTypeData item in response.RelationshipTypes)
                    {
                        domainObjects.Add(builder.BuildDomainObject(item));
                    }
                }

                var databoundObjects = PrepareDomainObjects(domainObjects);
                return databoundObjects;
            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (System.Net.Sockets.SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
        }

        /// <summary>
        /// Sends an anonymous relationship inquiry to the specified email address when matching relationships are found.
        /// </summary>
        /// <param name="searchCriteria"> The criteria that determines what relationships the sendmail response searches.</param>
        /// <param name="emailSubject">The subject of the email.</param>
        /// <param name="emailBody">This body of the email.</param>
        /// <param name="sendCopyToSelf">True if a copy is to be sent to self. False if otherwise.</param>
        /// <exception cref="DotNetAPIException">
        /// A Validation error occurs when an argument fails validation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// A WCF error occurs with the underlying WCF proxy implementation.
        /// </exception>
        /// <exception cref="DotNetAPIException">
        /// The request sent to the server returns a response message containing non-success error code.
        /// </exception>
        public void SendAnonymousRelationshipsInquiry(AnonymousRelationshipsSearchCriteria searchCriteria, string emailSubject, string emailBody,
            bool sendCopyToSelf)
        {
            PerformanceMeasure.ExecuteAndAggregate(Layer.Manager, "RelationshipManager.SendAnonymousRelationshipsInquiry(AnonymousRelationshipsSearchCriteria, string, string, bool)",
               () =>
               {
                   try
                   {
                       CRMProxy restProxy = new CRMProxy(Connection.RESTAPIUrl);
                       // The subject, body and copy flag are passed to the server unchanged; no
                       // validation happens on this side.
                       SendAnonymousRelationshipInquiryResponse response = restProxy.SendAnonymousRelationshipsInquiry((IConnection)CurrentConnection,
                                                              searchCriteria.BuildTransportQueryFields(), emailSubject, emailBody, sendCopyToSelf);

                       if (response.ErrorCode != ErrorCode.Success)
                       {
                           LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                           throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                       }

                       // See if there were any system warnings - you shouldn't get these for retrieves, but...
                       CheckForSystemWarnings(response);
                   }
                   catch (FaultException e)
                   {
                       HandleException(e);
                       throw;
                   }
                   catch (System.Net.Sockets.SocketException e)
                   {
                       HandleException(e);
                       throw;
                   }
                   catch (CommunicationException e)
                   {
                       HandleException(e);
                       throw;
                   }
               });
        }

        private void ValidateKnowsRelationship()
        {
            // Throws when the current user has no linked contact, because the added relationship
            // needs that contact as its source side.
            if (CurrentConnection.CurrentUser.Contact == null)
            {
                throw new DotNetAPIException(ErrorCode.DotNetCurrentUserNullListing, ErrorCode.GetMeaning(ErrorCode.DotNetCurrentUserNullListing));
            }
        }

        /// <summary>
        /// Every add passes through this method, so all relationships created by this client carry
        /// the DotNetAPI application id.
        /// </summary>
        private void SetOriginatedByValue(Relationship relationship)
        {
            // The originated by value should always be set to the DotNetAPI app id when creating.
            relationship.OriginatedBy = InterActionConstants.ApplicationId.DotNetAPI.SingleId;
        }

        private IRelationshipTypeBuilder CreateRelationshipTypeBuilder()
        {
            return CurrentConnection.BuilderFactory.GetRelationshipTypeBuilder();
        }

        private IRelationshipBuilder CreateRelationshipBuilder()
        {
            return CurrentConnection.BuilderFactory.GetRelationshipBuilder();
        }

        private IRelationshipStrengthRangeSetBuilder CreateRelationshipStrengthRangeSetsBuilder()
        {
            return CurrentConnection.BuilderFactory.GetRelationshipStrengthRangeSetsBuilder();
        }
    }
}
