/*
 * Specializes IBuilder for RelationshipData and Relationship, adding a domain build that receives,
 * alongside the RelationshipData, two dictionaries of Contact objects keyed by DomainId: contacts
 * and related contacts.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IRelationshipBuilder : IBuilder<RelationshipData, Relationship>
    {
        Relationship BuildDomainObject(RelationshipData relationshipData, Dictionary<DomainId, Contact> contacts, Dictionary<DomainId, Contact> relatedContacts);
    }
}
