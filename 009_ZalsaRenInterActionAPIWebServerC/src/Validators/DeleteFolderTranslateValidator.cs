/*
 * Checks a folder delete request before the delete runs.
 */
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.DeleteFolderImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Validates folder delete requests sent by clients
    /// </summary>
    public class DeleteFolderTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            // A missing FolderId throws MissingArgumentException. A value that fails to parse, is
            // not a dual id, or is an empty dual id throws InvalidArgumentException.
            ValidateDomainIdArgument(parameters.FolderId, "FolderId", Interface.Foundation.Common.DomainId.IdType.DualId, RequiredIndicator.Required);
        }
    }
}
