/*
 * Converts relationship type records between the transport and domain forms. BuildDomainObject
 * copies the flags and texts and makes a ghost for the converse type. It maps the permission
 * grouping to a group id and fetches the strength and calculated strength range sets through
 * Connection, unless their ids are "0". The default strength is picked from the fetched strength
 * set. The range sets attached here are what RelationshipBuilder later searches when it resolves a
 * relationship's strength levels. BuildTransportObject reverses the mapping and converts the group
 * id back into a grouping.
 */
using System;
using Interface.Foundation.Common;
using InterActionConstants = ZalsaRen.InterAction.API.Common.InterActionConstants;
using DomainObjectTypes = ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
	internal class RelationshipTypeBuilder : Builder, IRelationshipTypeBuilder
	{
		public RelationshipType BuildDomainObject(RelationshipTypeData relationshipTypeData)
		{
			RelationshipType relationshipType = new RelationshipType();
			relationshipType.Id = DomainId.Parse(relationshipTypeData.Id);

			relationshipType.MarkLoading();

			relationshipType.Name = relationshipTypeData.Name;
			relationshipType.Description = relationshipTypeData.Description;
			relationshipType.IsActive = relationshipTypeData.IsActive;
			relationshipType.IsValidForPersonToPerson = relationshipTypeData.IsValidForPersonToPerson;
			relationshipType.IsValidForPersonToCompany = relationshipTypeData.IsValidForPersonToCompany;
			relationshipType.IsValidForCompanyToPerson = relationshipTypeData.IsValidForCompanyToPerson;
			relationshipType.IsValidForCompanyToCompany = relationshipTypeData.IsValidForCompanyToCompany;
			
			// ConverseType
			relationshipType.ConverseType = BuildGhost<RelationshipType>(relationshipTypeData.ConverseTypeId);

			relationshipType.IsKey = relationshipTypeData.IsKey;
			relationshipType.CategoryName = relationshipTypeData.CategoryName;
			// When the transport value is null, Convert.ToInt32 yields 0.
			relationshipType.WeightedOrder = Convert.ToInt32(relationshipTypeData.WeightedOrder);

			// PermissionGroup
			DomainId permissionGroupDomainId = ConvertUserGroupingToGroupId(relationshipTypeData.PermissionGrouping);
			// The everyone and admin-only group ids get a plain Group that holds just the id and
			// is marked loaded. Any other id becomes a ghost.
			if (permissionGroupDomainId.Equals(InterActionConstants.GroupPermissionId.PermissionForEveryone)
			    || permissionGroupDomainId.Equals(InterActionConstants.GroupPermissionId.PermissionForAdminOnly)) {
				relationshipType.PermissionGroup = new DomainObjectTypes.Group();
				relationshipType.PermissionGroup.Id = permissionGroupDomainId;
				relationshipType.PermissionGroup.MarkLoaded();
			} else {
				// This converts the grouping a second time and gives the same id as
				// permissionGroupDomainId.
				relationshipType.PermissionGroup = BuildGhost<DomainObjectTypes.Group>(ConvertUserGroupingToGroupId(relationshipTypeData.PermissionGrouping).ToString());
			}

			relationshipType.IsFormerAllowed = relationshipTypeData.IsFormerAllowed;
			relationshipType.FormerWeightedOrder = Convert.ToInt32(relationshipTypeData.FormerWeightedOrder);

			//StrengthRange
			if (relationshipTypeData.StrengthRangeSetId != "0") {
				// Only the first result of the id search is used.
				relationshipType.AvailableStrengths = Connection.Relationships.FindRelationshipStrengthRangeSets(new SearchCriteria.RelationshipStrengthRangeSetSearchCriteria {
					Id = DomainId.Parse(relationshipTypeData.StrengthRangeSetId)
				})[0];

				// The default item is found with Id.Equals among the fetched items. No match
				// leaves DefaultStrength unset.
				if (!String.IsNullOrEmpty(relationshipTypeData.DefaultStrengthRangeItemId)) {
					DomainId defaultStrengthRangeItemId = DomainId.Parse(relationshipTypeData.DefaultStrengthRangeItemId);
					foreach (RelationshipStrengthRangeItem relationshipStrengthRangeItem in relationshipType.AvailableStrengths.RangeSetItems) {
						if (relationshipStrengthRangeItem.Id.Equals(defaultStrengthRangeItemId)) {
							relationshipType.DefaultStrength = relationshipStrengthRangeItem;
							break;
						}
					}
				}
			}

			//StrengthRange
			if (relationshipTypeData.CalculatedStrengthRangeSetId != "0") {
				relationshipType.AvailableCalculatedStrengths = Connection.Relationships.FindRelationshipStrengthRangeSets(new SearchCriteria.RelationshipStrengthRangeSetSearchCriteria {
					Id = DomainId.Parse(relationshipTypeData.CalculatedStrengthRangeSetId)
				})[0];
			}

			relationshipType.IsAvailableForCleanup = relationshipTypeData.IsAvailableForCleanup;
			relationshipType.FormerName = relationshipTypeData.FormerName;
			relationshipType.SentenceText = relationshipTypeData.SentenceText;
			relationshipType.FormerSentenceText = relationshipTypeData.FormerSentenceText;
			relationshipType.IsSystem = relationshipTypeData.IsSystem;

			relationshipType.MarkLoaded();
			return relationshipType;
		}

		/// <summary>
		/// ConverseType, PermissionGroup, AvailableStrengths and AvailableCalculatedStrengths are
		/// dereferenced without checks, so all four must be set. DefaultStrength is the only
		/// optional reference.
		/// </summary>
		public RelationshipTypeData BuildTransportObject(RelationshipType source)
		{
			RelationshipTypeData relationshipTypeData = new RelationshipTypeData();

			relationshipTypeData.Id = source.Id.ToString();
			relationshipTypeData.Name = source.Name;
			relationshipTypeData.Description = source.Description;
			relationshipTypeData.IsActive = source.IsActive;
			relationshipTypeData.IsValidForPersonToPerson = source.IsValidForPersonToPerson;
			relationshipTypeData.IsValidForPersonToCompany = source.IsValidForPersonToCompany;
			relationshipTypeData.IsValidForCompanyToPerson = source.IsValidForCompanyToPerson;
			relationshipTypeData.IsValidForCompanyToCompany = source.IsValidForCompanyToCompany;
			relationshipTypeData.ConverseTypeId = source.ConverseType.Id.ToString();
			relationshipTypeData.IsKey = source.IsKey;
			relationshipTypeData.CategoryName = source.CategoryName;
			relationshipTypeData.WeightedOrder = source.WeightedOrder;
			relationshipTypeData.PermissionGrouping = ConvertGroupIdToUserGrouping(source.PermissionGroup.Id);
			relationshipTypeData.IsFormerAllowed = source.IsFormerAllowed;
			// FormerWeightedOrder goes back as text, while WeightedOrder is assigned directly.
			relationshipTypeData.FormerWeightedOrder = source.FormerWeightedOrder.ToString();

			if (source.DefaultStrength != null) {
				relationshipTypeData.DefaultStrengthRangeItemId = source.DefaultStrength.Id.ToString();
			}

			//StrengthRange
			relationshipTypeData.StrengthRangeSetId = source.AvailableStrengths.Id.ToString();
			relationshipTypeData.CalculatedStrengthRangeSetId = source.AvailableCalculatedStrengths.Id.ToString();
			relationshipTypeData.IsAvailableForCleanup = source.IsAvailableForCleanup;
			relationshipTypeData.FormerName = source.FormerName;
			relationshipTypeData.SentenceText = source.SentenceText;
			relationshipTypeData.FormerSentenceText = source.FormerSentenceText;
			relationshipTypeData.IsSystem = source.IsSystem;

			return relationshipTypeData;
		}
	}
}
