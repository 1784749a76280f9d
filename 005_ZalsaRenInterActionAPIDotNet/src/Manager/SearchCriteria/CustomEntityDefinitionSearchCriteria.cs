/*
 * Criteria naming one custom entity by its identifier string, which is copied verbatim into the
 * transport request.
 */
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class CustomEntityDefinitionSearchCriteria : SearchCriteria<CustomEntityDefinitionSearchCriteriaData>
    {

        /// <summary>
        /// The identifier is fixed at construction and has a private setter, so callers cannot
        /// change it afterwards.
        /// </summary>
        public CustomEntityDefinitionSearchCriteria(string entityIdentifier)
        {
            this.EntityIdentifier = entityIdentifier;
        }
        /// <summary>
        /// Without an argument the identifier is an empty string, not null.
        /// </summary>
        public CustomEntityDefinitionSearchCriteria()
        {
            this.EntityIdentifier = string.Empty;
        }


        public string EntityIdentifier { get; private set; }

        protected override void PopulateTransportQueryFields(CustomEntityDefinitionSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.EntityIdentifier = this.EntityIdentifier;
        }
    }
}
