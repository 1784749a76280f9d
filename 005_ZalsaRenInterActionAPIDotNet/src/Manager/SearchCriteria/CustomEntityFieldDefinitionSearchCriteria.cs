/*
 * Criteria naming a custom entity by identifier for field-definition lookups. The identifier is
 * set once by the only constructor, has a private setter, and is copied verbatim into the
 * transport request, null included.
 */
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class CustomEntityFieldDefinitionSearchCriteria : SearchCriteria<CustomEntityFieldDefinitionSearchCriteriaData>
    {

        public CustomEntityFieldDefinitionSearchCriteria(string entityIdentifier)
        {
            this.EntityIdentifier = entityIdentifier;
        }


        public string EntityIdentifier { get; private set; }

        protected override void PopulateTransportQueryFields(CustomEntityFieldDefinitionSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.EntityIdentifier = this.EntityIdentifier;
        }
    }
}
