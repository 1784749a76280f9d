/*
 * Checks a simple activity search before translation. Search criteria are mandatory, and each id
 * in them is optional but, when given, is checked against the id kind its field expects. Return
 * options are optional too, and only their sort context is checked, against the activity sort
 * fields.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Core.Exceptions;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using C = Common.Enumeration;
    using ParameterType = WebServer.CoreAdapter.ServiceImpl.CRMService.FindActivitiesImpl.Parameters;


    public class FindActivitiesTranslateValidator : BaseTranslateValidator
    {
        public void Validate(ParameterType parameters)
        {
            var requestData = parameters.SearchCriteria;
            // Id, activity type, type group, project and originator ids are all checked as
            // Activity-type ids; only ContactId and FolderId use the Contact and FolderClass
            // kinds.
            if (requestData != null)
            {
                //Validate Id
                ValidateDomainIdArgument(requestData.Id, "Id", DomainId.IdType.Activity, RequiredIndicator.Optional);

                //Validate ActivityTypeId
                ValidateDomainIdArgument(requestData.ActivityTypeId, "ActivityTypeId", DomainId.IdType.Activity, RequiredIndicator.Optional);

                //Validate ActivityTypeGroupId
                ValidateDomainIdArgument(requestData.ActivityTypeGroupId, "ActivityTypeGroupId", DomainId.IdType.Activity, RequiredIndicator.Optional);

                //Validate ContactId
                ValidateDomainIdArgument(requestData.ContactId, "ContactId", DomainId.IdType.Contact, RequiredIndicator.Optional);
                 
                //Validate FolderId
                ValidateDomainIdArgument(requestData.FolderId, "FolderId", DomainId.IdType.FolderClass, RequiredIndicator.Optional);

                //Validate ProjectId
                ValidateDomainIdArgument(requestData.ProjectId, "ProjectId", DomainId.IdType.Activity, RequiredIndicator.Optional);

                //Validate OriginatorId
                ValidateDomainIdArgument(requestData.OriginatorId, "OriginatorId", DomainId.IdType.Activity, RequiredIndicator.Optional);
            }
            else
            {
                // Absent criteria are reported under the name ActivitySearchCriteriaData rather
                // than being treated as a search for everything.
                MissingArgumentException.Throw("ActivitySearchCriteriaData"); 
            }

            // A request without return options skips sort checking entirely.
            if (parameters.ReturnOptions != null)
            {
                this.ValidateSortContext<C.ActivitySortFields>(parameters.ReturnOptions.SortContext);
            }
        }

    }

}
