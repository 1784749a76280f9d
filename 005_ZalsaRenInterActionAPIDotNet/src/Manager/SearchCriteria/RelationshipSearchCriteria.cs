/*
 * Search criteria for relationships between a contact and a related contact, each side optionally
 * narrowed by a folder and a project. Apart from the id and IncludeFormer, every filter is a
 * domain object that PopulateTransportQueryFields passes to GetValueAsString to fill a
 * string-typed Id field of RelationshipSearchCriteriaData.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class RelationshipSearchCriteria : SearchCriteria<RelationshipSearchCriteriaData>
    {
        public Interface.Foundation.Common.DomainId Id { get; set; }
        public Contact Contact { get; set; }
        public Contact RelatedContact { get; set; }
        public RelationshipType RelationshipType { get; set; }
        public bool? IncludeFormer { get; set; }

        public Folder ContactFolder { get; set; }
        public Project ContactProject { get; set; }

        public Folder RelatedContactFolder { get; set; }
        public Project RelatedContactProject { get; set; }

        protected override void PopulateTransportQueryFields(RelationshipSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = this.GetValueAsString(Id);
            // Whole domain objects, not ids, are handed to GetValueAsString here and in the lines
            // below; the contact side and the related-contact side are filled separately, each
            // with its own folder and project.
            transportQueryFields.ContactId = this.GetValueAsString(Contact);
            transportQueryFields.ContactFolderId = this.GetValueAsString(ContactFolder);
            transportQueryFields.ContactProjectId = this.GetValueAsString(ContactProject);
            transportQueryFields.IncludeFormer = this.IncludeFormer;
            transportQueryFields.RelatedContactId = this.GetValueAsString(RelatedContact);
            transportQueryFields.RelatedContactFolderId = this.GetValueAsString(RelatedContactFolder);
            transportQueryFields.RelatedContactProjectId = this.GetValueAsString(RelatedContactProject);
            transportQueryFields.RelationshipTypeId = this.GetValueAsString(RelationshipType);
        }
    }
}
