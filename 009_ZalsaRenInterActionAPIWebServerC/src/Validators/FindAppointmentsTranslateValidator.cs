/*
 * Checks a simple appointment search before translation. Missing search criteria are reported
 * under AppointmentSearchCriteria. Otherwise each optional id in the criteria is checked against
 * its expected kind: FolderId as FolderClass, ContactId as Contact, and the rest as Activity. Sort
 * context is checked against AppointmentSortFields only when return options are present.
 */
using Frm = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindAppointmentsImpl;

using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindAppointmentsTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Frm.Parameters parameters)
        {
            // check search criteria
            if (parameters.SearchCriteria == null)
            {
                MissingArgumentException.Throw("AppointmentSearchCriteria");
            }
            var requestData = parameters.SearchCriteria;
            // The id checks run only for present criteria. Each field may be left blank but, when
            // filled, is checked as an id of the stated kind.
            if (requestData != null)
            {
                //Validate Id
                ValidateDomainIdArgument(requestData.Id, "Id", DomainId.IdType.Activity, RequiredIndicator.Optional);
                //Validate ActivityTypeGroupId
                ValidateDomainIdArgument(requestData.ActivityTypeGroupId, "ActivityTypeGroupId", DomainId.IdType.Activity, RequiredIndicator.Optional);
                //Validate ActivityTypeId
                ValidateDomainIdArgument(requestData.ActivityTypeId, "ActivityTypeId", DomainId.IdType.Activity, RequiredIndicator.Optional);
                //Validate ActivityTypeId
                ValidateDomainIdArgument(requestData.ActivityTypeId, "ActivityTypeId", DomainId.IdType.Activity, RequiredIndicator.Optional);
                //Validate FolderId
                ValidateDomainIdArgument(requestData.FolderId, "FolderId", DomainId.IdType.FolderClass, RequiredIndicator.Optional);
                //Validate ContactId
                ValidateDomainIdArgument(requestData.ContactId, "ContactId", DomainId.IdType.Contact, RequiredIndicator.Optional);
                //Validate OriginatorId
                ValidateDomainIdArgument(requestData.OriginatorId, "OriginatorId", DomainId.IdType.Activity, RequiredIndicator.Optional);
                //Validate ProjectId
                ValidateDomainIdArgument(requestData.ProjectId, "ProjectId", DomainId.IdType.Activity, RequiredIndicator.Optional);
            }
            // Return options are optional; the criteria checks above run whether or not they are
            // supplied.
            if (parameters.ReturnOptions != null)
            {
                this.ValidateSortContext<AppointmentSortFields>(parameters.ReturnOptions.SortContext);
            }
        }
    }
}
