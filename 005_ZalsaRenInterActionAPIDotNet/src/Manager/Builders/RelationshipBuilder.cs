/*
 * Converts relationship records between the transport form and the domain form, in both
 * directions. BuildDomainObject parses the ids and looks up the relationship type through
 * Connection. It then resolves the strength and calculated strength levels against the range sets
 * held by that type, so the type lookup has to come first. The contact-aware overload builds the
 * base relationship and then reopens loading to attach the contact and related contact.
 * BuildTransportObject reduces each referenced object to its id text and writes the pending action
 * as the update action.
 */
using System;
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Transport.Objects;
using DomainObjectTypes = ZalsaRen.InterAction.API.DotNet.Domain;
using RelationshipTypes = ZalsaRen.InterAction.API.DotNet.Domain.Relationships;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
	internal class RelationshipBuilder : Builder, IRelationshipBuilder
	{
		public RelationshipTypes.Relationship BuildDomainObject(RelationshipData relationshipData)
		{
			// A null transport object gives a null result rather than an empty relationship.
			if (relationshipData == null) {
				return null;
			}

			var relationship = new RelationshipTypes.Relationship();
			relationship.Id = DomainId.Parse(relationshipData.Id);

			// The property assignments up to MarkLoaded fill the object from stored data. The id
			// is set just before this bracket opens.
			relationship.MarkLoading();

			relationship.Description = relationshipData.Description;
			// This has to run before the check on RelationshipType below. Each call sends a type
			// search through Connection.
			BuildRelationshipTypeForDomainObject(relationshipData, relationship);

			relationship.IsFormer = relationshipData.IsFormer;
			relationship.IsPrivate = relationshipData.IsPrivate;

			// The converse relationship is a bare object that carries only its parsed id. None of
			// its other fields are loaded here.
			relationship.ConverseRelationship = new RelationshipTypes.Relationship();
			relationship.ConverseRelationship.Id = DomainId.Parse(relationshipData.ConverseRelationshipId);

			// Both level lookups search the range sets of RelationshipType. When the type id was
			// empty or the search found nothing, both levels stay unset.
			if (relationship.RelationshipType != null) {
				BuildRelationshipStrengthLevelForDomainObject(relationshipData, relationship);
				BuildCalculatedStrengthLevelForDomainObject(relationshipData, relationship);
			}
			// The raw CalculatedStrength value is copied whether or not a type was resolved.
			relationship.CalculatedStrength = relationshipData.CalculatedStrength;
			relationship.OriginatedBy = relationshipData.OriginatedBy;

			// ExternalSystemInformation is always created, even when all three external ids are
			// null. Each id is parsed only when it is present.
			relationship.ExternalSystemInformation = new ExternalSystemRelationshipInformation();
			if (relationshipData.ExternalSystemId1 != null) {
				relationship.ExternalSystemInformation.Id1 = DomainId.Parse(relationshipData.ExternalSystemId1);
			}

			if (relationshipData.ExternalSystemId2 != null) {
				relationship.ExternalSystemInformation.Id2 = DomainId.Parse(relationshipData.ExternalSystemId2);
			}

			if (relationshipData.ExternalSystemSourceId != null) {
				relationship.ExternalSystemInformation.SourceId = DomainId.Parse(relationshipData.ExternalSystemSourceId);
			}

			// This is the inverse of the transport flag. BuildTransportObject inverts it back, so
			// a managed record (true) becomes AllowEdit false.
			relationship.ExternalSystemInformation.AllowEdit = !relationshipData.IsExternalSystemManaged;

			relationship.Created = BuildModificationInfo(relationshipData.CreateId, relationshipData.CreateDateTime);
			relationship.LastModified = BuildModificationInfo(relationshipData.LastEditId, relationshipData.LastEditDateTime);

			relationship.MarkLoaded();

			return relationship;

		}

		/// <summary>
		/// Scans the type's AvailableCalculatedStrengths for the item whose Id equals the parsed
		/// CalculatedStrengthLevelId. The first match wins, and no match leaves
		/// CalculatedStrengthLevel unchanged. The id is parsed again on each iteration.
		/// </summary>
		private void BuildCalculatedStrengthLevelForDomainObject(RelationshipData relationshipData, RelationshipTypes.Relationship relationship)
		{
			if (!String.IsNullOrEmpty(relationshipData.CalculatedStrengthLevelId) && relationship.RelationshipType.AvailableCalculatedStrengths != null) {
				foreach (var range in relationship.RelationshipType.AvailableCalculatedStrengths.RangeSetItems)
				{
					if (range.Id == DomainId.Parse(relationshipData.CalculatedStrengthLevelId)) {
						relationship.CalculatedStrengthLevel = range;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Resolves StrengthLevel from the type's AvailableStrengths. When the type carries none,
		/// it fetches a range set through Connection and searches that set instead. No match leaves
		/// StrengthLevel unset.
		/// </summary>
		private void BuildRelationshipStrengthLevelForDomainObject(RelationshipData relationshipData, RelationshipTypes.Relationship relationship)
		{
			if (!String.IsNullOrEmpty(relationshipData.StrengthLevelId)) {
				//The InterAction search relationship SOM action doesn't populate the available strengths on the relationshipType
				if(relationship.RelationshipType.AvailableStrengths == null){
					// The fallback always asks for the fixed Knows range set id, whatever the
					// relationship's type is.
					var rangeSets = Connection.Relationships.FindRelationshipStrengthRangeSets(new SearchCriteria.RelationshipStrengthRangeSetSearchCriteria() {
						Id = InterActionConstants.RelationshipStrengthRangeSetId.Knows
					});
					RelationshipTypes.RelationshipStrengthRangeSet item = null;
					// Only the first returned set is searched. An empty result leaves
					// StrengthLevel unset.
					if (rangeSets.Count > 0) {
						item = rangeSets[0];
						foreach (var range in item.RangeSetItems) {
							if (range.Id == DomainId.Parse(relationshipData.StrengthLevelId)) {
								relationship.StrengthLevel = range;
								break;
							}
						}
					}
				}else{
					foreach (var range in relationship.RelationshipType.AvailableStrengths.RangeSetItems) {
						if (range.Id == DomainId.Parse(relationshipData.StrengthLevelId)) {
							relationship.StrengthLevel = range;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Takes the first type returned by the id search. No result leaves RelationshipType null,
		/// which makes BuildDomainObject skip both strength level lookups.
		/// </summary>
		private void BuildRelationshipTypeForDomainObject(RelationshipData relationshipData, RelationshipTypes.Relationship relationship)
		{
			if (!String.IsNullOrEmpty(relationshipData.RelationshipTypeId)) {
				SearchCriteria.RelationshipTypeSearchCriteria searchCriteria = new SearchCriteria.RelationshipTypeSearchCriteria() {
					Id = DomainId.Parse(relationshipData.RelationshipTypeId)
				};
				var relationshipTypes = Connection.Relationships.FindRelationshipTypes(searchCriteria);
				if (relationshipTypes.Count > 0) {
					relationship.RelationshipType = relationshipTypes[0];
				}
			}
		}

		/// <summary>
		/// The dictionaries are keyed by DomainId and hold contacts that are already built, so
		/// relationships sharing a contact reuse one instance. A null dictionary or a missing key
		/// falls back to DomainObject.Instance of Person.
		/// </summary>
		public RelationshipTypes.Relationship BuildDomainObject(RelationshipData relationshipData, Dictionary<DomainId, DomainObjectTypes.Contacts.Contact> contacts, Dictionary<DomainId, DomainObjectTypes.Contacts.Contact> relatedContacts)
		{
			RelationshipTypes.Relationship relationship = BuildDomainObject(relationshipData);

			// The base overload has already called MarkLoaded. Loading is reopened so the contact
			// assignments are bracketed the same way.
			relationship.MarkLoading();

			// Contact
			DomainId dynamicCommDomainId = DomainId.Parse(relationshipData.ContactId);
			if ((contacts != null) && contacts.ContainsKey(dynamicCommDomainId)) {
				relationship.Contact = contacts[dynamicCommDomainId];
			} else {
				// The fallback always uses the Person type. The kind of contact behind the id is
				// not checked here.
				relationship.Contact = DomainObject.Instance<DomainObjectTypes.Contacts.Person>(dynamicCommDomainId);
			}

			// Related Contact
			DomainId dynamicCommDomainIdRelated = DomainId.Parse(relationshipData.RelatedContactId);
			if ((relatedContacts != null) && relatedContacts.ContainsKey(dynamicCommDomainIdRelated)) {
				relationship.RelatedContact = relatedContacts[dynamicCommDomainIdRelated];
			} else {
				relationship.RelatedContact = DomainObject.Instance<DomainObjectTypes.Contacts.Person>(dynamicCommDomainIdRelated);
			}

			relationship.MarkLoaded();

			return relationship;
		}

		/// <summary>
		/// Each reference is written as id text only when both the object and its Id are non-null.
		/// Otherwise the transport field keeps its default.
		/// </summary>
		public RelationshipData BuildTransportObject(RelationshipTypes.Relationship source)
		{
			RelationshipData relationshipData = new RelationshipData();

			if (source.Id != null) {
				relationshipData.Id = source.Id.ToString();
			}

			relationshipData.Description = source.Description;

			if ((source.RelationshipType != null) && source.RelationshipType.Id != null) {
				relationshipData.RelationshipTypeId = source.RelationshipType.Id.ToString();
			}

			relationshipData.IsFormer = source.IsFormer;
			relationshipData.IsPrivate = source.IsPrivate;

			if ((source.ConverseRelationship != null) && source.ConverseRelationship.Id != null) {
				relationshipData.ConverseRelationshipId = source.ConverseRelationship.Id.ToString();
			}

			if ((source.StrengthLevel != null) && source.StrengthLevel.Id != null) {
				relationshipData.StrengthLevelId = source.StrengthLevel.Id.ToString();
			}

			relationshipData.CalculatedStrength = source.CalculatedStrength;
			relationshipData.OriginatedBy = source.OriginatedBy;

			if (source.ExternalSystemInformation != null) {
				if (source.ExternalSystemInformation.Id1 != null) {
					relationshipData.ExternalSystemId1 = source.ExternalSystemInformation.Id1.ToString();
				}

				if (source.ExternalSystemInformation.Id2 != null) {
					relationshipData.ExternalSystemId2 = source.ExternalSystemInformation.Id2.ToString();
				}

				if (source.ExternalSystemInformation.SourceId != null) {
					relationshipData.ExternalSystemSourceId = source.ExternalSystemInformation.SourceId.ToString();
				}

				// Set only when ExternalSystemInformation exists. Otherwise the transport flag
				// keeps its default.
				relationshipData.IsExternalSystemManaged = !source.ExternalSystemInformation.AllowEdit;
			}

			if ((source.Contact != null) && source.Contact.Id != null) {
				relationshipData.ContactId = source.Contact.Id.ToString();
			}

			if ((source.RelatedContact != null) && source.RelatedContact.Id != null) {
				relationshipData.RelatedContactId = source.RelatedContact.Id.ToString();
			}

			if ((source.ConverseRelationship != null) && source.ConverseRelationship.Id != null) {
				relationshipData.ConverseRelationshipId = source.ConverseRelationship.Id.ToString();
			}

			if ((source.RelationshipType != null) && source.RelationshipType.Id != null) {
				relationshipData.RelationshipTypeId = source.RelationshipType.Id.ToString();
			}

			// Sends the name of the PendingAction value as text.
			relationshipData.UpdateAction = source.PendingAction.ToString();

			return relationshipData;
		}
	}
}
