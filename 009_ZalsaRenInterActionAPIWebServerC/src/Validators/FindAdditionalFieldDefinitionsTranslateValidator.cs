/*
 * Checks an additional field definition search. Single and listed ids go through this class's own
 * ValidateId rather than the base domain id check, while FolderId and DictionariedFieldId use the
 * base FolderClass and Activity checks. Criteria and return options are both optional, and the
 * sort context is checked only when return options are sent.
 */
using System;
using Interface.Foundation.Common;
using AfdImp = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindAdditionalFieldDefinitionsImpl;

using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Core.Exceptions;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using C = Common.Enumeration;


    public class FindAdditionalFieldDefinitionsTranslateValidator : BaseTranslateValidator
    {
        public void Validate(AfdImp.Parameters parameters)
        {
            var requestData = parameters.SearchCriteria;
            // Null criteria are not an error here, unlike most searches; validation moves straight
            // on to the return options.
            if (requestData != null)
            {
                bool ignore;
                ValidateId(requestData.Id, out ignore);
                bool ignore2;
                // Each entry in Ids is checked under the shared name Ids. The populated flags are
                // discarded, so a null or empty entry is simply passed over.
                if ((requestData.Ids != null) && (requestData.Ids.Count > 0))
                {
                    requestData.Ids.ForEach(id => ValidateId("Ids", id, out ignore2));
                }
                //Validate FolderId
                ValidateDomainIdArgument(requestData.FolderId, "FolderId", DomainId.IdType.FolderClass, RequiredIndicator.Optional);
                //Validate DictionariedFieldId
                ValidateDomainIdArgument(requestData.DictionariedFieldId, "DictionariedFieldId", DomainId.IdType.Activity, RequiredIndicator.Optional);
            }
            if (parameters.ReturnOptions != null)
            {
                this.ValidateSortContext<C.AdditionalFieldDefinitionSortFields>(parameters.ReturnOptions.SortContext);
            }
        }
        private void ValidateId(String id, out bool isPopulated)
        {
            ValidateId("Id", id, out isPopulated);
        }
        /// <summary>
        /// Blank ids count as absent and pass. Otherwise the string must parse as a DomainId, and a
        /// parsed FolderClass id must also carry a non-empty DualId; no other id kind is singled
        /// out.
        /// </summary>
        private void ValidateId(String paramName, String id, out bool isPopulated)
        {
            if (String.IsNullOrEmpty(id))
            {
                isPopulated = false;
                return;
            }
            else
            {
                isPopulated = true;
            }
            DomainId domainId;
            bool success = DomainId.TryParse(id, out domainId);
            if (!success)
            {
                InvalidArgumentException.Throw(paramName);
            }
            //Check to make sure the id type is valid
            if ((domainId.Type == DomainId.IdType.FolderClass) && domainId.DualId.IsEmpty())
            {
                InvalidArgumentException.Throw(paramName);
            }
        }
    }
}
