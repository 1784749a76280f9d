using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Properties;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Provides Reserved methods for operating on Contact data.
    /// </summary>
    public class ReservedContactManager : BaseManager
    {
        #region Constructor

        /// <summary>
        /// Holds no state of its own; every call below builds a fresh proxy against the
        /// connection's REST URL.
        /// </summary>
        public ReservedContactManager(Connection connection) : base(connection) { }

        #endregion

        /// <summary>
        /// Retrieve a list of contacts that match a collection of email addresses. If a match
        /// is found, then all matching contacts are returned. Only contacts matching the user scope are
        /// considered in the match.
        /// <para id="telligentpage.reservedfunction">Reserved For Internal Use Only</para>
        /// </summary>
        /// <param name="searchTerms">email addresses to lookup contacts by</param>
        /// <param name="scope">User or Firm scope</param>
        /// <param name="contactEntityType">Optional parameter indicating the entity type of the contacts to be returned by the search. Contact Entity type is currently distinct from contact type. To support upcoming CRM features, this distinction was established in 16.6. Entity types currently include Person, Organization and User</param>
        /// <param name="returnOptions">Return Options defining which fields of the Contact should be returned</param>
        /// <param name="pageContext">Page Context controlling how many search results are returned</param>
        /// <returns>List of Contact objects that match the email search criteria</returns>
        public IList<Contact> FindContactsByEmail(IEnumerable<string> searchTerms, UserFirmScopeIndicator scope, ContactEntityTypeIndicator? contactEntityType, ContactReturnOptions returnOptions, PageContext pageContext)
        {
            IList<Contact> retValue = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedContactManager.FindContactsByEmail(IEnumerable<string>, UserFirmScopeIndicator, ContactEntityTypeIndicator?, ContactReturnOptions, PageContext)", delegate
            {
                // The match map is computed and discarded, so this overload pays for building it
                // but exposes only the contact list.
                IDictionary<string, ISet<DomainId>> dummy;
                retValue = FindContactsByEmail(searchTerms, scope, contactEntityType, returnOptions, pageContext, out dummy);
            });
            return retValue;
        }

        /// <summary>
        /// Retrieve a list of contacts that match a collection of email addresses. If a match
        /// is found, then all matching contacts are returned as well as metadata about the match results.
        /// Only contacts matching the user scope are considered in the match.
        /// <para id="telligentpage.reservedfunction">Reserved For Internal Use Only</para>
        /// </summary>
        /// <param name="searchTerms">email addresses to lookup contacts by</param>
        /// <param name="scope">User or Firm scope</param>
        /// <param name="contactEntityType">Optional parameter indicating the entity type of the contacts to be returned by the search. Contact Entity type is currently distinct from contact type. To support upcoming CRM features, this distinction was established in 16.6. Entity types currently include Person, Organization and User</param>
        /// <param name="returnOptions">Return Options defining which fields of the Contact should be returned</param>
        /// <param name="pageContext">Page Context controlling how many search results are returned</param>
        /// <param name="emailsMatched">An output parameter that is a dictionary keyed by the matched email address with values containing the ids of the Contact objects that match the email search criteria</param>
        /// <returns>List of Contact objects that match the email search criteria</returns>
        public IList<Contact> FindContactsByEmail(IEnumerable<string> searchTerms, UserFirmScopeIndicator scope, ContactEntityTypeIndicator? contactEntityType, ContactReturnOptions returnOptions, PageContext pageContext, out IDictionary<string, ISet<DomainId>> emailsMatched)
        {
            IList<Contact> contacts = null;
            IDictionary<string, ISet<DomainId>> retEmailsMatched = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedContactManager.FindContactsByEmail(IEnumerable<string>, UserFirmScopeIndicator, ContactEntityTypeIndicator?, ContactReturnOptions, PageContext, out IDictionary<string, ISet<DomainId>>)", delegate
            {
                // validate input parameters
                ManagerArgumentValidator.ValidateArguments(searchTerms, returnOptions, pageContext);

                // Fills in a default sort by Name on the caller's own options object, so the
                // caller's ReturnOptions keeps this SortContext after the call returns.
                if (returnOptions.SortContext == null)
                {
                    returnOptions.SortContext = new SortContext<ContactSortFields>();
                    returnOptions.SortContext.SortLevels.Add(new SortLevel<ContactSortFields> { SortField = ContactSortFields.Name });
                }

                // Scope and entity type travel as enum names; when no entity type is given the
                // field is sent as null so the server does not filter on it.
                var queryFields = new ContactSearchByEmailCriteriaData
                {
                    EmailAddresses = searchTerms.ToList(),
                    UserFirmScope = scope.ToString(),
                    ContactEntityType = contactEntityType.HasValue ? contactEntityType.Value.ToString() : null
                };

                // Only fault, socket and communication exceptions are caught; each is passed to
                // HandleException and then rethrown, so the caller still sees the failure.
                try
                {
                    var proxy = new ReservedCRMProxy(Connection.RESTAPIUrl);

                    var transportReturnFields = returnOptions.BuildTransportReturnFields();
                    var transportResponse = proxy.FindContactsByEmail(CurrentConnection, queryFields, transportReturnFields, pageContext.BuildTransportPageContext());

                    // A non-success error code is logged and turned into a DotNetAPIException;
                    // nothing after this point runs for a failed response.
                    if (transportResponse.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, transportResponse);
                        throw new DotNetAPIException(transportResponse.ErrorCode, transportResponse.ErrorText);
                    }

                    CheckForSystemWarnings(transportResponse);
                    // The page context is written back to the caller: ApparentPageSize is the
                    // count actually returned, and a missing total becomes 0.
                    pageContext.ApparentPageSize = transportResponse.Contacts.Count;
                    pageContext.TotalResultCount = transportResponse.TotalCount ?? 0;
                    pageContext.HasNextPage = transportResponse.HasNextPage;

                    // Updates the connection's shared additional-field definition cache before any
                    // contact objects are built from this response.
                    CurrentConnection.Contacts.UpdateAdditionalFieldDefinitionCacheWithDataFromFindContacts(transportResponse);

                    // Convert the match data into our domain object types
                    retEmailsMatched = BuildEmailMatches(transportResponse);

                    // Copies non-MLV data from primary contacts to their alternates before the
                    // domain objects are built, so the built contacts carry the copied values.
                    CurrentConnection.Contacts.SetNonMLVDataFromPrimaryToAlternateContacts(transportResponse.Contacts, false);
                    contacts = PrepareDomainObjects(CurrentConnection.Contacts.BuildContactDomainObjects<ContactData>(transportResponse, null, transportReturnFields));
                }
                catch (FaultException ex)
                {
                    HandleException(ex);
                    throw;
                }
                catch (SocketException ex)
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
            // Set outside the measured delegate; if the delegate throws, this line is never
            // reached.
            emailsMatched = retEmailsMatched;
            return contacts;
        }

        /// <summary>
        /// Returns the total count of contact updates since the sync point.
        /// </summary>
        /// <returns>Count of contact update results</returns>
        public int FindContactUpdatesCount()
        {
            // Stays 0 when the response carries no TotalCount.
            var retValue = 0;

            PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedContactManager.FindContactUpdatesCount()", delegate
            {
                // ProtectedCall wraps the proxy call; only the response's TotalCount is used, and
                // the contact updates themselves are ignored.
                var response = this.ProtectedCall(delegate
                {
                    var proxy = new ReservedCRMProxy(Connection.RESTAPIUrl);
                    return proxy.FindContactUpdates(CurrentConnection);
                });

                retValue = response.TotalCount ?? 0;
            });

            return retValue;
        }

        /// <summary>
        ///     Retrieve a collection of coworker connections matching the specified search criteria. Page controls and return
        ///     options may also be provided.
        ///     <para id="telligentpage.reservedmethod">Pre-Shared Area Reserved For Internal Use Only</para>
        /// </summary>
        /// <param name="searchCriteria">Search criteria defining which coworker connections will be returned.</param>
        /// <param name="pageContext">The paging criteria for the results.</param>
        /// <returns>A list of CoworkerConnection containing the results.</returns>
        public IList<CoworkerConnection> FindCoworkerConnections(CoworkerConnectionSearchCriteria searchCriteria, PageContext pageContext)
        {
            // Calls the fuller overload with default return options.
            return FindCoworkerConnections(searchCriteria, new CoworkerConnectionReturnOptions(), pageContext);
        }

        /// <summary>
        ///     Retrieve a collection of coworker connections matching the specified search criteria. Page controls and return
        ///     options may also be provided.
        ///     <para id="telligentpage.reservedmethod">Pre-Shared Area Reserved For Internal Use Only</para>
        /// </summary>
        /// <param name="searchCriteria">Search criteria defining which coworker connections will be returned.</param>
        /// <param name="returnOptions">Return options for the search results.</param>
        /// <param name="pageContext">The paging criteria for the results.</param>
        /// <returns>A list of CoworkerConnection containing the results.</returns>
        public IList<CoworkerConnection> FindCoworkerConnections(CoworkerConnectionSearchCriteria searchCriteria, ReturnOptions.CoworkerConnectionReturnOptions returnOptions, PageContext pageContext)
        {
            // The list is created up front, so a caught communication failure returns an empty or
            // partly filled list rather than throwing.
            var coworkerConnections = new List<CoworkerConnection>();

            try
            {
                ManagerArgumentValidator.ValidateArguments(searchCriteria);

                Dictionary<DomainId, Contact> contactLookup = null;

                // A null returnOptions or pageContext is replaced by a local default; in that case
                // the caller never sees the paging results written below.
                if (returnOptions == null)
                {
                    returnOptions = new CoworkerConnectionReturnOptions();
                }

                if (pageContext == null)
                {
                    pageContext = new PageContext(Enumeration.PagingMode.StandardPaging);
                }

                // This method uses CRMProxy rather than ReservedCRMProxy, and it is not wrapped in
                // a performance measurement.
                var proxy = new CRMProxy(Connection.RESTAPIUrl);
                FindCoworkerConnectionsResponse transportResponse = proxy.FindCoworkerConnections(CurrentConnection, searchCriteria.BuildTransportQueryFields(), returnOptions.BuildTransportReturnFields(), pageContext.BuildTransportPageContext());

                // A null response throws a CoreAPIException; that type is not among the catch
                // clauses below, so it reaches the caller.
                if (transportResponse == null)
                {
                    throw new CoreAPIException(Resources.APIServerNullResponse, null);
                }

                if (transportResponse.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, transportResponse);
                    throw new DotNetAPIException(transportResponse.ErrorCode, transportResponse.ErrorText);
                }

                CheckForSystemWarnings(transportResponse);

                pageContext.TotalResultCount = transportResponse.TotalCount ?? 0;
                pageContext.HasNextPage = transportResponse.HasNextPage;

                if (transportResponse.Connections != null)
                {
                    // ApparentPageSize is set only when Connections is present; otherwise it keeps
                    // whatever value it had before.
                    pageContext.ApparentPageSize = transportResponse.Connections.Count;

                    if (returnOptions.IncludeContacts && transportResponse.Contacts != null)
                    {
                        // Each user contact is indexed under its own id and also under its
                        // associated firm contact id, so a connection that refers to either id
                        // finds the same object. A repeated id keeps the contact indexed last
                        // under it.
                        contactLookup = new Dictionary<DomainId, Contact>();
                        foreach (ContactData transportContact in transportResponse.Contacts)
                        {
                            ContactBuilder builder = CurrentConnection.BuilderFactory.GetContactBuilderFor(transportContact);
                            Contact domainContact = builder.BuildDomainObject(transportContact);
                            if (domainContact != null && domainContact.Id != null)
                            {
                                contactLookup[domainContact.Id] = domainContact;
                                if (domainContact.Id.ClassType == DomainId.DomainIdClassType.UserContact && domainContact.UserContactInformation != null && null != domainContact.UserContactInformation.AssociatedFirmContactId)
                                {
                                    contactLookup[domainContact.UserContactInformation.AssociatedFirmContactId] = domainContact;
                                }
                            }
                        }
                    }

                    foreach (CoworkerConnectionData transportConnection in transportResponse.Connections)
                    {
                        // parse contact id
                        DomainId contactId = DomainId.Parse(transportConnection.ContactId);

                        var domainConnection = new CoworkerConnection
                        {
                            ConnectedContacts = new List<Contact>(), Relationships = new List<Relationship>()
                        };

                        // Falls back to an id-only Person stub when contacts were not requested or
                        // the id is not in the lookup.
                        if (returnOptions.IncludeContacts && contactLookup != null && contactLookup.ContainsKey(contactId))
                        {
                            domainConnection.Coworker = contactLookup[contactId];
                        }
                        else
                        {
                            domainConnection.Coworker = DomainObject.Instance<Person>(contactId);
                        }

                        if (transportConnection.ConnectedContactIds != null)
                        {
                            // build contact ids
                            foreach (string id in transportConnection.ConnectedContactIds)
                            {
                                DomainId connectedContactId = DomainId.Parse(id);
                                Contact connectedContact;

                                if (returnOptions.IncludeContacts && contactLookup != null && contactLookup.ContainsKey(connectedContactId))
                                {
                                    connectedContact = contactLookup[connectedContactId];
                                }
                                else
                                {
                                    connectedContact = DomainObject.Instance<Person>(connectedContactId);
                                }

                                domainConnection.ConnectedContacts.Add(connectedContact);
                            }
                        }

                        if (returnOptions.IncludeRelationships && transportConnection.Relationships != null)
                        {
                            RelationshipBuilder relationshipBuilder = CurrentConnection.BuilderFactory.GetRelationshipBuilder();
                            foreach (RelationshipData transportRelationship in transportConnection.Relationships)
                            {
                                // With the lookup, the same dictionary resolves both sides of the
                                // relationship; without it, both ends become id-only Person stubs.
                                if (returnOptions.IncludeContacts && contactLookup != null)
                                {
                                    domainConnection.Relationships.Add(relationshipBuilder.BuildDomainObject(transportRelationship, contactLookup, contactLookup));
                                }
                                else
                                {
                                    Relationship relationship = relationshipBuilder.BuildDomainObject(transportRelationship);
                                    relationship.Contact = DomainObject.Instance<Person>(DomainId.Parse(transportRelationship.ContactId));
                                    relationship.RelatedContact = DomainObject.Instance<Person>(DomainId.Parse(transportRelationship.RelatedContactId));
                                    domainConnection.Relationships.Add(relationship);
                                }
                            }
                        }

                        // add domain object to list
                        coworkerConnections.Add(domainConnection);
                    }
                }
            }
            catch (FaultException ex)
            {
                HandleException(ex);
            }
            catch (SocketException ex)
            {
                HandleException(ex);
            }
            catch (CommunicationException ex)
            {
                HandleException(ex);
            }

            return coworkerConnections;
        }

        #region Private Methods

        /// <summary>
        /// Groups contact ids by e-mail address. A repeated e-mail entry merges into one set, and
        /// the HashSet drops duplicate ids; for example, two entries for one address with ids {1,2}
        /// and {2,3} yield {1,2,3}.
        /// </summary>
        private static IDictionary<string, ISet<DomainId>> BuildEmailMatches(FindContactsByEmailResponse response)
        {
            IDictionary<string, ISet<DomainId>> retValue = new Dictionary<string, ISet<DomainId>>();

            foreach (MatchedEmailData dataPair in response.MatchedEmails)
            {
                ISet<DomainId> idCollection;

                // Keys are compared with the default string comparer, so addresses that differ
                // only in case become separate entries.
                if (!retValue.TryGetValue(dataPair.Email, out idCollection))
                {
                    idCollection = new HashSet<DomainId>();
                    retValue[dataPair.Email] = idCollection;
                }

                foreach (string contactId in dataPair.ContactIds)
                {
                    idCollection.Add(DomainId.Parse(contactId));
                }
            }

            return retValue;
        }

        #endregion

    }
}
