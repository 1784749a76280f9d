/*
 * Checks a note before it is translated. The note must be present, and UpdateAction, if given,
 * must be an UpdateActionIndicator value. A non-empty Id must parse as a domain id of any type.
 * ContactId and FolderId are optional Cnt and Cne ids.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class NoteTranslateValidator : BaseTranslateValidator
    {
        public void Validate(NoteData note, ActionContext actionContext)
        {
            if (note == null)
            {
                MissingArgumentException.Throw("Note");
            }

            UpdateActionIndicator updateActionValue;
            bool unknownValueWasPopulated;
            // Argument names carry the Note. prefix, so each error names the field by its full
            // path.
            this.ValidateEnumeratedTypeArgument(note.UpdateAction, "Note.UpdateAction", RequiredIndicator.Optional, out updateActionValue, out unknownValueWasPopulated);

            // Id is parsed directly with DomainId.TryParse rather than through
            // ValidateDomainIdArgument, so only parse success is checked here, not the id type.
            if (!string.IsNullOrEmpty(note.Id))
            {
                Interface.Foundation.Common.DomainId id;
                var parseResult = Interface.Foundation.Common.DomainId.TryParse(note.Id, out id);

                if (!parseResult)
                {
                    InvalidArgumentException.Throw("Note.Id");
                }
            }

            this.ValidateDomainIdArgument(note.ContactId, "Note.ContactId", Interface.Foundation.Common.DomainId.IdType.Cnt, RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(note.FolderId, "Note.FolderId", Interface.Foundation.Common.DomainId.IdType.Cne, RequiredIndicator.Optional);
        }
    }
}
