// Stands in for the core's RelationshipDirector and MutualRelationshipsDirector: relationships between contacts
// held in memory, each added with its converse (the related contact's side, of the type's converse type); a
// private relationship is seen only by the user who made it, others only count it (anonymous relationships)
// and may mail its owner an inquiry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public RelationshipDirector RelationshipDirector => new RelationshipDirector(m_Request);

        public MutualRelationshipsDirector MutualRelationshipsDirector => new MutualRelationshipsDirector(m_Request);
    }

    public class RelationshipDirector
    {
        internal static readonly ModelStore<RelationshipModel> Relationships = new ModelStore<RelationshipModel>();

        private readonly CoreRequest m_Request;

        public RelationshipDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindRelationshipsResult
        {
            public List<RelationshipModel> Relationships { get; set; }
            public List<RelationshipModel> ConverseRelationships { get; set; }
            public List<ContactModel> Contacts { get; set; }
            public List<ContactModel> RelatedContacts { get; set; }
            public int? TotalCount { get; set; }
            public bool HasAnotherPage { get; set; }
        }

        public class FindAnonymousRelationshipsResult
        {
            public List<RelationshipModel> ConfidentialRelationships { get; set; }
        }

        /// <summary>Adds the relationship and its converse; both contacts and the type must exist.</summary>
        public DomainId AddRelationship(RelationshipModel model)
        {
            StoredContact(model.ContactId, "Relationship.ContactId");
            StoredContact(model.RelatedContactId, "Relationship.RelatedContactId");
            RelationshipTypeModel type = StoredType(model.RelationshipTypeId);
            model.CreateId = model.LastEditId = m_Request.Session.UserIDAsDomainId.ToString();
            model.CreateDateTime = model.LastEditDateTime = DateTime.Now.ToString("s");
            model.StrengthLevelId = model.StrengthLevelId ?? DomainId.Null;
            model.ExternalSystemId1 = model.ExternalSystemId1 ?? DomainId.Null;
            model.ExternalSystemId2 = model.ExternalSystemId2 ?? DomainId.Null;
            model.ExternalSystemSourceId = model.ExternalSystemSourceId ?? DomainId.Null;
            model.Id = Relationships.Add(model, n => new DomainId(n, 1));
            var converse = new RelationshipModel
            {
                ContactId = model.RelatedContactId,
                RelatedContactId = model.ContactId,
                RelationshipTypeId = type.ConverseTypeId ?? type.Id,
                ConverseRelationshipId = model.Id,
                Description = model.Description,
                IsPrivate = model.IsPrivate,
                IsFormer = model.IsFormer,
                OriginatedBy = model.OriginatedBy,
                StrengthLevelId = model.StrengthLevelId,
                ExternalSystemId1 = DomainId.Null,
                ExternalSystemId2 = DomainId.Null,
                ExternalSystemSourceId = DomainId.Null,
                CreateId = model.CreateId,
                CreateDateTime = model.CreateDateTime,
                LastEditId = model.LastEditId,
                LastEditDateTime = model.LastEditDateTime
            };
            converse.Id = Relationships.Add(converse, n => new DomainId(n, 1));
            model.ConverseRelationshipId = converse.Id;
            return model.Id;
        }

        /// <summary>Changes the relationship the user may see, and its converse the same way.</summary>
        public void UpdateRelationship(RelationshipModel model)
        {
            RelationshipModel stored = Visible(model.Id);
            RelationshipTypeModel type = StoredType(model.RelationshipTypeId);
            RelationshipModel converse = Relationships.Get(stored.ConverseRelationshipId);
            foreach (RelationshipModel side in new[] { stored, converse }.Where(r => r != null))
            {
                side.RelationshipTypeId = side == stored ? type.Id : type.ConverseTypeId ?? type.Id;
                side.Description = model.Description;
                side.IsPrivate = model.IsPrivate;
                side.IsFormer = model.IsFormer;
                side.StrengthLevelId = model.StrengthLevelId ?? side.StrengthLevelId;
                side.LastEditId = m_Request.Session.UserIDAsDomainId.ToString();
                side.LastEditDateTime = DateTime.Now.ToString("s");
            }
        }

        /// <summary>Deletes the relationship the user may see, with its converse.</summary>
        public void DeleteRelationship(DomainId relationshipId)
        {
            RelationshipModel stored = Visible(relationshipId);
            Relationships.Remove(stored.Id);
            Relationships.Remove(stored.ConverseRelationshipId);
        }

        public FindRelationshipsResult FindRelationships(RelationshipSearchCriteriaModel criteria, RelationshipReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            return Result(Matching(criteria).Where(CanSee), returnOptions, pagingOptions, sortContext);
        }

        public FindRelationshipsResult FindRelationshipsAdvanced(RelationshipAdvancedSearchModel search, RelationshipAdvancedSearchOptionsModel options, RelationshipReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            var found = Relationships.All().Where(r => CanSee(r) && (options.IncludeFormer == true || !r.IsFormer) && Matches(search.Expression, r));
            return Result(found, returnOptions, pagingOptions, sortContext);
        }

        /// <summary>The private relationships of other users that the criteria match.</summary>
        public FindAnonymousRelationshipsResult FindAnonymousRelationships(RelationshipSearchCriteriaModel criteria, bool includeFormer)
        {
            if (includeFormer)
            {
                criteria.IncludeFormer = true;
            }
            return new FindAnonymousRelationshipsResult { ConfidentialRelationships = Matching(criteria).Where(r => !CanSee(r)).ToList() };
        }

        /// <summary>Mails the inquiry to the owner of each anonymous relationship found (at the owner's firm contact's e-mail).</summary>
        public void SendAnonymousRelationshipsInquiry(RelationshipSearchCriteriaModel criteria, string subject, string body, bool sendCopyToSelf)
        {
            var owners = FindAnonymousRelationships(criteria, false).ConfidentialRelationships.Select(r => DomainId.Parse(r.CreateId)).ToList();
            if (sendCopyToSelf)
            {
                owners.Add(m_Request.Session.UserIDAsDomainId);
            }
            List<string> addresses = owners.Distinct().Select(CoreDataStore.FindUser).Where(u => u != null)
                .Select(u => ContactDirector.Contacts.Get(u.FirmContactId)?.ElectronicAddresses?.FirstOrDefault()?.AddressText)
                .Where(a => !string.IsNullOrEmpty(a)).ToList();
            if (addresses.Count == 0)
            {
                return;
            }
            CoreMailHelper.MailSettings settings = new CoreMailHelper.MailSettingsFactory(m_Request).GetMailSettings();
            var message = new MailMessage { From = new MailAddress(settings.FromEmailAddress, settings.FromDisplayName), Subject = subject, Body = body };
            addresses.ForEach(a => message.Bcc.Add(a));
            CoreMailHelper.SendMailWithDetails(message, new SmtpClient(settings.SmtpServer, settings.SmtpPort));
        }

        private IEnumerable<RelationshipModel> Matching(RelationshipSearchCriteriaModel c)
        {
            return Relationships.All().Where(r => (c.Id == null || r.Id == c.Id)
                && (c.ContactId == null || r.ContactId == c.ContactId)
                && (c.RelatedContactId == null || r.RelatedContactId == c.RelatedContactId)
                && (c.RelationshipTypeId == null || r.RelationshipTypeId == c.RelationshipTypeId)
                && (c.IncludeFormer == true || !r.IsFormer)
                && (c.ContactFolderId == null || InFolder(r.ContactId, c.ContactFolderId.ToString()))
                && (c.RelatedContactFolderId == null || InFolder(r.RelatedContactId, c.RelatedContactFolderId.ToString())));
        }

        private FindRelationshipsResult Result(IEnumerable<RelationshipModel> relationships, RelationshipReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            List<RelationshipModel> found = Sort(relationships, sortContext);
            bool hasNextPage = false;
            if (pagingOptions != null)
            {
                pagingOptions.FillInDefaultValues(m_Request);
            }
            List<RelationshipModel> page = pagingOptions != null ? pagingOptions.PageItems(found, out hasNextPage) : found;
            Func<IEnumerable<DomainId>, List<ContactModel>> contacts = ids => ids.Distinct().Select(ContactDirector.Contacts.Get).Where(c => c != null).ToList();
            return new FindRelationshipsResult
            {
                Relationships = page,
                TotalCount = returnOptions?.IncludeTotalCount == true ? found.Count : (int?)null,
                HasAnotherPage = hasNextPage,
                Contacts = returnOptions?.IncludeContact == true ? contacts(page.Select(r => r.ContactId)) : null,
                RelatedContacts = returnOptions?.IncludeRelatedContact == true ? contacts(page.Select(r => r.RelatedContactId)) : null,
                ConverseRelationships = returnOptions?.IncludeConverseRelationship == true
                    ? page.Select(r => Relationships.Get(r.ConverseRelationshipId)).Where(r => r != null).ToList() : null
            };
        }

        /// <summary>Sorts by the 004 RelationshipSortFields; with none, by the contacts' display names.</summary>
        private static List<RelationshipModel> Sort(IEnumerable<RelationshipModel> relationships, SimpleSortModel sortContext)
        {
            Func<DomainId, string> name = id => ContactDirector.Contacts.Get(id)?.DisplayName ?? string.Empty;
            Func<DomainId, RelationshipTypeModel> type = id => RelationshipTypeDirector.Table.Find(id) ?? new RelationshipTypeModel();
            var keys = new Dictionary<string, Func<RelationshipModel, object>>(StringComparer.OrdinalIgnoreCase)
            {
                { nameof(RelationshipSortFields.Default), r => name(r.ContactId) + "\u0001" + name(r.RelatedContactId) },
                { nameof(RelationshipSortFields.ContactDisplayName), r => name(r.ContactId) },
                { nameof(RelationshipSortFields.RelatedContactDisplayName), r => name(r.RelatedContactId) },
                { nameof(RelationshipSortFields.RelationshipTypeName), r => type(r.RelationshipTypeId).Name ?? string.Empty },
                { nameof(RelationshipSortFields.RelationshipTypeWeightedOrder), r => type(r.RelationshipTypeId).WeightedOrder }
            };
            var levels = sortContext != null && sortContext.Levels.Count > 0 ? sortContext.Levels : new List<Tuple<string, bool>> { Tuple.Create("Default", true) };
            IOrderedEnumerable<RelationshipModel> ordered = null;
            foreach (var level in levels.Where(l => keys.ContainsKey(l.Item1 ?? string.Empty)))
            {
                Func<RelationshipModel, object> key = keys[level.Item1];
                ordered = ordered == null
                    ? (level.Item2 ? relationships.OrderBy(key) : relationships.OrderByDescending(key))
                    : (level.Item2 ? ordered.ThenBy(key) : ordered.ThenByDescending(key));
            }
            return (ordered ?? relationships).ToList();
        }

        /// <summary>Whether the relationship meets the expression built from 004's RelationshipSearchExpressionCreator.</summary>
        private static bool Matches(ISearchExpression expression, RelationshipModel relationship)
        {
            var compound = expression as CompoundSearchExpression;
            if (compound != null)
            {
                if (compound.RightExpression == null)
                {
                    return compound.LeftExpression == null || Matches(compound.LeftExpression, relationship);
                }
                return compound.LogicalOperator == LogicalOperatorIndicator.OR
                    ? Matches(compound.LeftExpression, relationship) || Matches(compound.RightExpression, relationship)
                    : Matches(compound.LeftExpression, relationship) && Matches(compound.RightExpression, relationship);
            }
            var single = (SearchExpression)expression;
            string attribute = single.SearchAttribute.AttributePath + "." + single.SearchAttribute.AttributeName;
            if (attribute.EndsWith(".TrueExpression") || attribute.EndsWith(".FalseExpression"))
            {
                return attribute.EndsWith(".TrueExpression");
            }
            Func<string, bool> has = AttributeTest(attribute, relationship);
            bool any = (single.SearchValues ?? new List<object>()).Any(v => has(v.ToString()));
            switch (single.SearchOperator)
            {
                case ExpressionOperatorIndicator.IsEqualTo:
                case ExpressionOperatorIndicator.In:
                    return any;
                case ExpressionOperatorIndicator.IsNotEqualTo:
                    return !any;
                default:
                    InvalidArgumentException.Throw("CompoundSearchExpression");
                    return false;
            }
        }

        /// <summary>Tells for a value whether the relationship's attribute (path and name) has it.</summary>
        private static Func<string, bool> AttributeTest(string attribute, RelationshipModel r)
        {
            Func<DomainId, Func<string, bool>> id = value => text => value != null && value.ToString() == text;
            Func<DomainId, Func<string, bool>> company = contactId => id(ContactDirector.Contacts.Get(contactId)?.FirmContactExtended?.CompanyId);
            switch (attribute.ToLowerInvariant())
            {
                case "relationship.id": return id(r.Id);
                case "relationship.contactfolderid": return text => InFolder(r.ContactId, text);
                case "relationship.relatedcontactfolderid": return text => InFolder(r.RelatedContactId, text);
                case "relationship.contact.id": return id(r.ContactId);
                case "relationship.relatedcontact.id": return id(r.RelatedContactId);
                case "relationship.contact.companyid": return company(r.ContactId);
                case "relationship.relatedcontact.companyid": return company(r.RelatedContactId);
                case "relationship.relationshiptype.id": return id(r.RelationshipTypeId);
                case "relationship.relationshipstrengthid": return id(r.StrengthLevelId);
                default:
                    InvalidArgumentException.Throw(attribute);
                    return null;
            }
        }

        private static bool InFolder(DomainId contactId, string folderId)
        {
            ContactModel contact = ContactDirector.Contacts.Get(contactId);
            return contact != null && ContactDirector.IsInFolder(contact, folderId);
        }

        /// <summary>The relationships the user may see that are not former ones.</summary>
        internal IEnumerable<RelationshipModel> CurrentVisible()
        {
            return Relationships.All().Where(CanSee).Where(r => !r.IsFormer);
        }

        private bool CanSee(RelationshipModel relationship)
        {
            return !relationship.IsPrivate || relationship.CreateId == m_Request.Session.UserIDAsDomainId.ToString();
        }

        private RelationshipModel Visible(DomainId relationshipId)
        {
            RelationshipModel stored = Relationships.Get(relationshipId);
            if (stored == null || !CanSee(stored))
            {
                InputIdNotFoundInDatabaseException.Throw("RelationshipId", relationshipId);
            }
            return stored;
        }

        private static void StoredContact(DomainId contactId, string argumentName)
        {
            if (ContactDirector.Contacts.Get(contactId) == null)
            {
                InputIdNotFoundInDatabaseException.Throw(argumentName, contactId);
            }
        }

        private static RelationshipTypeModel StoredType(DomainId typeId)
        {
            RelationshipTypeModel type = RelationshipTypeDirector.Table.Find(typeId);
            if (type == null)
            {
                InputIdNotFoundInDatabaseException.Throw("Relationship.RelationshipTypeId", typeId);
            }
            return type;
        }
    }

    public class MutualRelationshipsDirector
    {
        private readonly CoreRequest m_Request;

        public MutualRelationshipsDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class MutualRelationshipsResponse
        {
            public List<RelationshipModel> Relationships { get; set; }
            public List<ContactModel> Contacts { get; set; }
            public List<ContactModel> RelatedContacts { get; set; }
        }

        /// <summary>
        /// The relationships the two contacts (the user's firm contact when the first is not given) have with the
        /// same third contacts; with IncludeContact, the two contacts and those they both know.
        /// </summary>
        public MutualRelationshipsResponse FindMutualRelationships(DomainId contactId, DomainId relatedContactId, MutualRelationshipReturnOptionsModel returnOptions)
        {
            contactId = contactId ?? m_Request.User.FirmContactId;
            var visible = new RelationshipDirector(m_Request).CurrentVisible().ToList();
            Func<DomainId, IEnumerable<RelationshipModel>> of = id => visible.Where(r => r.ContactId == id && r.RelatedContactId != contactId && r.RelatedContactId != relatedContactId);
            var shared = new HashSet<DomainId>(of(contactId).Select(r => r.RelatedContactId).Intersect(of(relatedContactId).Select(r => r.RelatedContactId)));
            List<RelationshipModel> mutual = of(contactId).Concat(of(relatedContactId)).Where(r => shared.Contains(r.RelatedContactId)).ToList();
            bool includeContact = returnOptions?.IncludeContact == true;
            return new MutualRelationshipsResponse
            {
                Relationships = mutual,
                Contacts = includeContact ? new[] { contactId, relatedContactId }.Select(ContactDirector.Contacts.Get).Where(c => c != null).ToList() : null,
                RelatedContacts = includeContact ? shared.Select(ContactDirector.Contacts.Get).Where(c => c != null).ToList() : null
            };
        }
    }
}
