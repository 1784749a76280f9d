/*
 * Checks a flag before it is translated. The flag must be present, and UpdateAction, if given,
 * must be an UpdateActionIndicator value. ContactId must be a Cnt id and FolderId a Cne id, and
 * both are optional.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FlagTranslateValidator : BaseTranslateValidator
    {
        public void Validate(FlagData flag, ActionContext actionContext)
        {
            if (flag == null)
            {
                MissingArgumentException.Throw("Flag");
            }

            UpdateActionIndicator updateActionValue;
            bool unknownValueWasPopulated;
            // Argument names carry the Flag. prefix, so each error names the field by its full
            // path.
            this.ValidateEnumeratedTypeArgument(flag.UpdateAction, "Flag.UpdateAction", RequiredIndicator.Optional, out updateActionValue, out unknownValueWasPopulated);

            this.ValidateDomainIdArgument(flag.ContactId, "Flag.ContactId", Interface.Foundation.Common.DomainId.IdType.Cnt, RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(flag.FolderId, "Flag.FolderId", Interface.Foundation.Common.DomainId.IdType.Cne, RequiredIndicator.Optional);
        }
    }
}
