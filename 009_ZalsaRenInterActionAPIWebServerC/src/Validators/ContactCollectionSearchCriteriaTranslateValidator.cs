using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Validates client requests containing contact search criteria data.
    /// </summary>
    public class ContactCollectionSearchCriteriaTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the client request containing the search criteria for business contacts and user contacts.
        /// The same validation logic is used by the update server group settings service method.
        /// </summary>
        /// <param name="parameter">the search criteria data for business contacts or user contacts</param>
        public void Validate(UserContactCollectionSearchCriteriaData parameter)
        {
            if(parameter == null)
            {
                MissingArgumentException.Throw("UserContactCollectionSearchCriteriaData");
            }

            // At least one of user id, collection id or account name must be present.
            // Whitespace-only text counts as missing.
            if(string.IsNullOrWhiteSpace(parameter.UserId) && string.IsNullOrWhiteSpace(parameter.CollectionId) && string.IsNullOrWhiteSpace(parameter.UserAccountName))
            {
                MissingArgumentException.Throw("UserContactCollectionSearchCriteriaData");
            }

            // CollectionId is optional, but when present it must be a non-empty DualId.
            ValidateDomainIdArgument(parameter.CollectionId, "UserContactCollectionSearchCriteria.CollectionId", DomainId.IdType.DualId, RequiredIndicator.Optional);
            // UserId is optional, but when present it must be GUID-type. UserAccountName is not
            // validated further.
            ValidateDomainIdArgument(parameter.UserId, "UserContactCollectionSearchCriteria.UserId", DomainId.IdType.GuidId, RequiredIndicator.Optional);
        }
    }
}
