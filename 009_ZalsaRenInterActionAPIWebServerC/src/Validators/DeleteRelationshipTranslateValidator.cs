/*
 * Checks a relationship delete request by requiring its RelationshipId and checking it as a
 * FolderClass-type domain id; no other field of the parameters is inspected.
 */
using Interface.Foundation.Common;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.DeleteRelationshipImpl;
using ZalsaRen.InterAction.API.Core.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class DeleteRelationshipTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            //Check for valid RelationshipID
            ValidateDomainIdArgument(parameters.RelationshipId, "RelationshipId", DomainId.IdType.FolderClass, RequiredIndicator.Required);
        }
    }
}
