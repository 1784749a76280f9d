/*
 * Checks a simple relationship search. The Parameters overload requires criteria, hands them to
 * the criteria overload, then checks any sort context against RelationshipSortFields; the criteria
 * overload can also be called on its own. That overload parses each id against its expected type
 * and keeps the parsed results. Which results are non-null then drives the combination rules.
 * Contact ids must be firm contacts, and at least one of Id, ContactId or RelatedContactId is
 * needed. A contact side given by id cannot also be given by folder or project.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindRelationshipsImpl;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindRelationshipsTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            var criteria = parameters.SearchCriteria;
            if (criteria == null)
            {
                MissingArgumentException.Throw("ServerRelationshipSearchCriteria");
            }

            // The criteria overload repeats the null check, so it also holds when that overload is
            // called directly.
            this.Validate(parameters.SearchCriteria);

            if (parameters.ReturnOptions != null)
            {
                this.ValidateSortContext<RelationshipSortFields>(parameters.ReturnOptions.SortContext);
            }
        }

        public void Validate(RelationshipSearchCriteriaData searchCriteria)
        {
            if (searchCriteria == null)
            {
                MissingArgumentException.Throw("ServerRelationshipSearchCriteria");
            }

            // The returned parsed id is kept, and the checks below treat null as not given.
            var idCriteria = this.ValidateDomainIdArgument(searchCriteria.Id, "Id", DomainId.IdType.Cne, RequiredIndicator.Optional);

            var contactIdCriteria = this.ValidateDomainIdArgument(searchCriteria.ContactId, "ContactId", DomainId.IdType.Cnt, RequiredIndicator.Optional);
            // A well-formed Cnt id whose class is anything other than FirmContact is rejected
            // under its own argument name.
            if (contactIdCriteria != null && contactIdCriteria.ClassType != DomainId.DomainIdClassType.FirmContact)
            {
                InvalidArgumentMustBeAFirmContactIdException.Throw("ContactId");
            }

            var relatedContactIdCriteria = this.ValidateDomainIdArgument(searchCriteria.RelatedContactId, "RelatedContactId", DomainId.IdType.Cnt, RequiredIndicator.Optional);
            if (relatedContactIdCriteria != null && relatedContactIdCriteria.ClassType != DomainId.DomainIdClassType.FirmContact)
            {
                InvalidArgumentMustBeAFirmContactIdException.Throw("RelatedContactId");
            }

            // Example: a search with only RelationshipTypeId leaves all three null and fails here,
            // while a lone Id is enough to pass.
            var neitherIdIsSpecified = (idCriteria == null && contactIdCriteria == null && relatedContactIdCriteria == null);
            if (neitherIdIsSpecified)
            {
                throw new SimpleErrorCodeException(ErrorCode.EitherContactIdOrRelatedContactIdMustBePopulated);
            }

            this.ValidateDomainIdArgument(searchCriteria.RelationshipTypeId, "RelationshipTypeId", DomainId.IdType.Undefined, RequiredIndicator.Optional);

            // Folder ids are expected as Cne ids and project ids may be of any type; both are kept
            // for the exclusivity checks below.
            var contactFolderIdCriteria = this.ValidateDomainIdArgument(searchCriteria.ContactFolderId, "ContactFolderId", DomainId.IdType.Cne, RequiredIndicator.Optional);
            var contactProjectIdCriteria = this.ValidateDomainIdArgument(searchCriteria.ContactProjectId, "ContactProjectId", DomainId.IdType.Undefined, RequiredIndicator.Optional);

            var relatedContactFolderIdCriteria = this.ValidateDomainIdArgument(searchCriteria.RelatedContactFolderId, "RelatedContactFolderId", DomainId.IdType.Cne, RequiredIndicator.Optional);
            var relatedContactProjectIdCriteria = this.ValidateDomainIdArgument(searchCriteria.RelatedContactProjectId, "RelatedContactProjectId", DomainId.IdType.Undefined, RequiredIndicator.Optional);

            var idOrContactIdIsSpecified = (idCriteria != null || contactIdCriteria != null);
            var folderIdOrProjectIdIsSpecified = (contactFolderIdCriteria != null || contactProjectIdCriteria != null);
            // Example: ContactId plus ContactFolderId fails here, but RelatedContactId plus
            // ContactFolderId passes, because this check looks only at the contact side.
            if (idOrContactIdIsSpecified && folderIdOrProjectIdIsSpecified)
            {
                throw new SimpleErrorCodeException(ErrorCode.IfContactIdIsPopulatedDoNotPopulateContactFolderId);
            }

            // Id counts on both sides, so an Id combined with a folder or project id on either
            // side is rejected.
            var idOrRelatedContactIdIsSpecified = (idCriteria != null || relatedContactIdCriteria != null);
            var relatedFolderIdOrProjectIdIsSpecified = (relatedContactFolderIdCriteria != null || relatedContactProjectIdCriteria != null);
            if (idOrRelatedContactIdIsSpecified && relatedFolderIdOrProjectIdIsSpecified)
            {
                throw new SimpleErrorCodeException(ErrorCode.IfRelatedContactIdIsPopulatedDoNotPopulateRelatedContactFolderId);
            }
        }
    }
}
