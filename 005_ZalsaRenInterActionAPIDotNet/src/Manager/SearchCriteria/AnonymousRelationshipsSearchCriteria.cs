/*
 * Searches relationships by a related contact and a relationship type, filling a relationship
 * search transport object.
 */
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	public class AnonymousRelationshipsSearchCriteria : SearchCriteria<RelationshipSearchCriteriaData>
	{
		public Contact RelatedContact { get; set; }
		public RelationshipType RelationshipType { get; set; }

		protected override void PopulateTransportQueryFields(RelationshipSearchCriteriaData transportQueryFields)
		{
			// GetValueAsString turns a domain object into its Id string, and gives null for a null
			// value or for a domain object without an Id.
			transportQueryFields.RelatedContactId = GetValueAsString(RelatedContact);
			transportQueryFields.RelationshipTypeId = GetValueAsString(RelationshipType);
		}
	}
}
