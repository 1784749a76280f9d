/*
 * Converts strength range sets and their items from transport data into domain objects. The public
 * BuildDomainObject copies the set's fields and then builds each item through the private
 * overload, keeping the transport order. Unlike the relationship and type builders, it does not
 * call MarkLoading or MarkLoaded. Conversion back to transport form is not supported.
 */
using System;
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
	internal class RelationshipStrengthRangeSetBuilder : Builder, IRelationshipStrengthRangeSetBuilder
	{
		public RelationshipStrengthRangeSet BuildDomainObject(RelationshipStrengthRangeSetData relationshipStrengthRangeSetData)
		{
			// There is no null check: both the input and its Items list must be non-null.
			RelationshipStrengthRangeSet relationshipStrengthRangeSet = new RelationshipStrengthRangeSet();
			relationshipStrengthRangeSet.Description = relationshipStrengthRangeSetData.Description;
			relationshipStrengthRangeSet.Id = DomainId.Parse(relationshipStrengthRangeSetData.Id);
			relationshipStrengthRangeSet.IsActive = relationshipStrengthRangeSetData.IsActive;
			relationshipStrengthRangeSet.Name = relationshipStrengthRangeSetData.Name;
			relationshipStrengthRangeSet.Created = BuildModificationInfo(relationshipStrengthRangeSetData.CreateId, relationshipStrengthRangeSetData.CreateDateTime);
			relationshipStrengthRangeSet.LastModified = BuildModificationInfo(relationshipStrengthRangeSetData.LastEditId, relationshipStrengthRangeSetData.LastEditDateTime);

			relationshipStrengthRangeSet.RangeSetItems = new List<RelationshipStrengthRangeItem>();
			// Items are appended in transport order, so index i of RangeSetItems matches Items[i].
			// Callers locate items by Id, not by position.
			for (int i = 0; i < relationshipStrengthRangeSetData.Items.Count; i++) {
				var relationshipStrengthRangeItemData = relationshipStrengthRangeSetData.Items[i];
				relationshipStrengthRangeSet.RangeSetItems.Add(BuildDomainObject(relationshipStrengthRangeItemData));
			}
			return relationshipStrengthRangeSet;
		}

		/// <summary>
		/// The item's Created value is built from CreatedByUser, whereas the set uses CreateId.
		/// </summary>
		private RelationshipStrengthRangeItem BuildDomainObject(RelationshipStrengthRangeItemData relationshipStrengthRangeItemData)
		{
			return new RelationshipStrengthRangeItem {
				Description = relationshipStrengthRangeItemData.Description,
				Id = DomainId.Parse(relationshipStrengthRangeItemData.Id),
				MaximumValue = relationshipStrengthRangeItemData.MaximumValue,
				MinimumValue = relationshipStrengthRangeItemData.MinimumValue,
				DisplayRank = relationshipStrengthRangeItemData.DisplayRank,
				Created = BuildModificationInfo(relationshipStrengthRangeItemData.CreatedByUser, relationshipStrengthRangeItemData.CreateDateTime),
				LastModified = BuildModificationInfo(relationshipStrengthRangeItemData.LastEditId, relationshipStrengthRangeItemData.LastEditDateTime)
			};
		}

		public RelationshipStrengthRangeSetData BuildTransportObject(RelationshipStrengthRangeSet source)
		{
			// Range sets only travel from transport to domain, so any call here throws.
			throw new NotSupportedException();
		}
	}
}
