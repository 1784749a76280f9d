/*
 * Finds the relationships that a contact, by default the current user's contact, shares with
 * another contact, by calling the reserved CRM REST proxy and turning its transport response into
 * Relationship domain objects. The single-id overload fills the search criteria and delegates to
 * the criteria overload, which does the call, error checks and mapping. The criteria overload
 * builds two contact maps from the response and hands both to the relationship builder, which
 * links each relationship to its contacts. Both overloads run inside a performance measurement
 * aggregate.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.ServiceModel;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Provides Reserved methods for operating on Relationship data.
    /// <para id="telligentpage.reservedclass">Pre-Shared Area Reserved For Internal Use Only</para>
    /// </summary>
    public class ReservedRelationshipManager : BaseManager
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ReservedRelationshipManager" /> class.
        /// </summary>
        /// <param name="connection">The connection instance.</param>
        public ReservedRelationshipManager(Connection connection) : base(connection) {}

        /// <summary>
        ///     Find the mutual relationships between the current user and the specified contact.
        /// </summary>
        /// <param name="contactId">The id of the contact to find mutual relationships with.</param>
        /// <returns>A list of Relationship domain objects</returns>
        public IList<Relationship> FindMutualRelationships(DomainId contactId)
        {
            IList<Relationship> relationships = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedRelationshipManager.FindMutualRelationships(DomainId)", delegate
            {
                // validate input parameters
                ManagerArgumentValidator.ValidateArguments(contactId);

                // The given id becomes the related side of the search; the contact side is always
                // the current user's contact here.
                var searchCriteria = new MutualRelationshipSearchCriteria {RelatedContactId = contactId};

                // get the user's contact id
                searchCriteria.ContactId = CurrentConnection.CurrentActiveUser.Contact.Id;

                // Null return options are replaced with default MutualRelationshipReturnOptions by
                // the overload called here.
                relationships = FindMutualRelationships(searchCriteria, null);
            });
            return relationships;
        }

        /// <summary>
        ///     Find the mutual relationships between the current user and the relative's contact.
        /// </summary>
        /// <param name="criteria">The search criteria.</param>
        /// <param name="returnOptions">The return options.</param>
        /// <returns>A list of Relationship domain objects.</returns>
        public IList<Relationship> FindMutualRelationships(MutualRelationshipSearchCriteria criteria, MutualRelationshipReturnOptions returnOptions)
        {
            // Created up front, so the caller gets an empty list rather than null when the
            // response carries no relationships.
            IList<Relationship> connectedViaRelationships = new List<Relationship>();
            PerformanceMeasure.ExecuteAndAggregate(Layer.BusinessLogic, "ReservedRelationshipManager.FindMutualRelationships(MutualRelationshipSearchCriteria, MutualRelationshipReturnOptions)", delegate
            {
                // Only fault, socket and communication exceptions are caught below; validation
                // failures and DotNetAPIException pass straight through to the caller.
                try
                {
                    // validate input parameters
                    ManagerArgumentValidator.ValidateArguments(criteria);

                    if (returnOptions == null)
                    {
                        returnOptions = new MutualRelationshipReturnOptions();
                    }

                    // The caller's criteria object is changed in place, so it still holds the
                    // user's contact id after this call returns.
                    if (criteria.ContactId == null)
                    {
                        criteria.ContactId = CurrentConnection.CurrentActiveUser.Contact.Id;
                    }

                    var proxy = new ReservedCRMProxy(Connection.RESTAPIUrl);
                    FindMutualRelationshipsResponse transportResponse = proxy.FindMutualRelationships(CurrentConnection, criteria.BuildTransportQueryFields(), returnOptions.BuildTransportReturnFields());

                    // A failed response is logged and thrown before any warnings are checked or
                    // any objects are built, so nothing partial is returned.
                    if (transportResponse.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), transportResponse);
                        throw new DotNetAPIException(transportResponse.ErrorCode, transportResponse.ErrorText);
                    }

                    CheckForSystemWarnings(transportResponse);

                    // When the response has no Relationships collection, the returned list stays
                    // empty even if contacts were sent.
                    if (transportResponse != null && transportResponse.Relationships != null)
                    {
                        RelationshipBuilder builder = CurrentConnection.BuilderFactory.GetRelationshipBuilder();

                        // Contacts and related contacts are kept in separate maps so that the
                        // builder resolves each end of a relationship from its own side of the
                        // response.
                        var contacts = new Dictionary<DomainId, Contact>();
                        var relatedContacts = new Dictionary<DomainId, Contact>();

                        if (transportResponse.Contacts != null)
                        {
                            for (int i = 0; i < transportResponse.Contacts.Count; i++)
                            {
                                ContactData transportContact = transportResponse.Contacts[i];
                                ContactBuilder contactBuilder = CurrentConnection.BuilderFactory.GetContactBuilderFor(transportContact);
                                Contact domainContact = contactBuilder.BuildDomainObject(transportContact);
                                DomainId id = domainContact.Id;
                                // User contacts are keyed by their associated firm contact id, so
                                // a relationship that names the firm contact still finds them. For
                                // example, a user contact U1 whose associated firm contact is F1
                                // is stored under F1, not U1.
                                if (id.ClassType == DomainId.DomainIdClassType.UserContact)
                                {
                                    id = domainContact.UserContactInformation.AssociatedFirmContactId;
                                }
                                // When two contacts map to the same id, the first one in the
                                // response is kept and later ones are skipped.
                                if (!contacts.ContainsKey(id))
                                {
                                    contacts.Add(id, domainContact);
                                }
                            }
                        }

                        // Related contacts are keyed by the same rule, with user contacts keyed
                        // under their associated firm contact id.
                        if (transportResponse.RelatedContacts != null)
                        {
                            for (int i = 0; i < transportResponse.RelatedContacts.Count; i++)
                            {
                                ContactData transportContact = transportResponse.RelatedContacts[i];
                                ContactBuilder contactBuilder = CurrentConnection.BuilderFactory.GetContactBuilderFor(transportContact);
                                Contact domainContact = contactBuilder.BuildDomainObject(transportContact);
                                DomainId id = domainContact.Id;
                                if (id.ClassType == DomainId.DomainIdClassType.UserContact)
                                {
                                    id = domainContact.UserContactInformation.AssociatedFirmContactId;
                                }
                                if (!relatedContacts.ContainsKey(id))
                                {
                                    relatedContacts.Add(id, domainContact);
                                }
                            }
                        }

                        // Relationships keep the order in which the response lists them.
                        for (int i = 0; i < transportResponse.Relationships.Count; i++)
                        {
                            RelationshipData transportRelationship = transportResponse.Relationships[i];
                            // The builder resolves the contact and the related contact of each
                            // relationship by looking up their ids in the two maps built above.
                            Relationship relationship = builder.BuildDomainObject(transportRelationship, contacts, relatedContacts);
                            connectedViaRelationships.Add(relationship);
                        }
                    }
                }
                catch (FaultException ex)
                {
                    // The exception is handled first and then rethrown with its original stack, so
                    // the caller still receives it.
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
            // The list is filled inside the measured delegate; on an exception nothing is returned
            // because the exception propagates.
            return connectedViaRelationships;
        }
    }
}
