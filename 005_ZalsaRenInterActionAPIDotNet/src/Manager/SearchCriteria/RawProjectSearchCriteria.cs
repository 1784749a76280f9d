/*
 * Search criteria for projects whose properties are copied one by one into
 * ProjectSearchCriteriaData, with domain ids turned into strings through GetValueAsString. Several
 * names change on the way, e.g. ProjectId goes to Id and ProjectTypeId to TypeId. Any custom
 * Fields, each a definition id with a value, are converted by a ProjectSearchFieldBuilder into
 * transport field data, one per entry and in list order.
 */
using System.Collections.Generic;

using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class RawProjectSearchCriteria : SearchCriteria<ProjectSearchCriteriaData>
    {
        public Interface.Foundation.Common.DomainId ProjectId { get; set; }
        public string Name { get; set; }
        public bool? IsFrequentlyUsed { get; set; }
        public string ProjectNumber { get; set; }
        public Interface.Foundation.Common.DomainId PrimaryProjectTypeId { get; set; }
        public bool? StartsWithSearch { get; set; }
        public Interface.Foundation.Common.DomainId ProjectTypeId { get; set; }
        public Interface.Foundation.Common.DomainId ContactId { get; set; }
        public Interface.Foundation.Common.DomainId ContactProjectRoleId { get; set; }
        public List<ProjectSearchField> Fields { get; set; }

        /// <summary>
        /// Nullable flags and plain strings are passed through unchanged, so an unset property
        /// reaches the transport data as null.
        /// </summary>
        protected override void PopulateTransportQueryFields(ProjectSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = this.GetValueAsString(ProjectId);
            transportQueryFields.Name = this.Name;
            transportQueryFields.IsFrequentlyUsed = this.IsFrequentlyUsed;
            transportQueryFields.ProjectNumber = this.ProjectNumber;
            transportQueryFields.PrimaryTypeId = this.GetValueAsString(PrimaryProjectTypeId);
            transportQueryFields.StartsWithSearch = this.StartsWithSearch;
            transportQueryFields.TypeId = this.GetValueAsString(ProjectTypeId);
            transportQueryFields.ContactId = this.GetValueAsString(ContactId);
            transportQueryFields.ContactProjectRoleId = this.GetValueAsString(ContactProjectRoleId);            

            // A null Fields list leaves the transport Fields untouched, while an empty list still
            // sends a new empty list.
            if (this.Fields != null)
            {
                // One builder is created per call and reused for every field in the loop.
                ProjectSearchFieldBuilder transportFieldBuilder = new ProjectSearchFieldBuilder();
                transportQueryFields.Fields = new List<ProjectSearchFieldData>();
                foreach (ProjectSearchField field in this.Fields)
                {
                    transportQueryFields.Fields.Add(transportFieldBuilder.BuildTransportObject(field));
                }
            }
        }
    }

    /// <summary>
    /// Pairs a field definition id with the value to search for; RawProjectSearchCriteria hands
    /// each one to ProjectSearchFieldBuilder.
    /// </summary>
    public class ProjectSearchField
    {
        public Interface.Foundation.Common.DomainId DefinitionId { get; set; }
        public string Value { get; set; }
    }
}
