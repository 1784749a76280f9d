/*
 * Criteria for querying custom entity records: an entity identifier plus a list of filter fields
 * and a list of returned fields. When the base class requests transport fields,
 * CustomEntityFieldBuilder converts each list.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain.CustomEntities;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class CustomEntitySearchCriteria : SearchCriteria<CustomEntitySearchCriteriaData>
    {

        /// <summary>
        /// Both field lists start empty, so callers can Add to them straight away. Their setters
        /// stay public, so a caller may still replace them.
        /// </summary>
        public CustomEntitySearchCriteria(string entityIdentifier)
        {
            this.EntityIdentifier = entityIdentifier;
            this.WhereFields = new List<CustomEntityField>();
            this.SelectFields = new List<CustomEntityField>();
        }

        public string EntityIdentifier { get; private set; }
        public IList<CustomEntityField> WhereFields { get; set; }
        public IList<CustomEntityField> SelectFields { get; set; }

        protected override void PopulateTransportQueryFields(CustomEntitySearchCriteriaData transportQueryFields)
        {
            transportQueryFields.EntityIdentifier = this.EntityIdentifier;
            // One builder instance converts both lists.
            var fieldBuilder = new CustomEntityFieldBuilder();
            transportQueryFields.WhereFields = fieldBuilder.BuildTransportObject(this.WhereFields);
            transportQueryFields.SelectFields = fieldBuilder.BuildTransportObject(this.SelectFields);
        }

    }
}
