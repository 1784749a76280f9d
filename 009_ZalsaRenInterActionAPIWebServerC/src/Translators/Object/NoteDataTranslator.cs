/*
 * Converts notes between NoteData and NoteModel. TranslateToTransport stringifies identifiers and
 * audit values, skipping FolderId and the external-system ids when they are null. TranslateToModel
 * parses the strings back and defaults the update action to None. The two directions are not
 * symmetric: audit data flows only out, and the update action flows only in.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Translates instances of <see cref="NoteModel"/> to/from <see cref="NoteData"/>.
    /// </summary>
    public class NoteDataTranslator : AbstractDataTranslator, IModelToDataTranslator<NoteModel, NoteData>
    {
        /// <inheritdoc />
        public NoteData TranslateToTransport(NoteModel model)
        {
            var noteData = new NoteData();

            // Id and ContactId are stringified without a null check, while FolderId is optional
            // and left unset when null.
            noteData.Id = model.Id.ToString();
            noteData.ContactId = model.ContactId.ToString();

            if (model.FolderId != null)
                noteData.FolderId = model.FolderId.ToString();

            noteData.IsUserContactNote = model.IsUserContactNote;

            noteData.Body = model.Body;

            // Create and last-edit values go out as text through their own ToString;
            // TranslateToModel reads none of them back.
            noteData.CreateDateTime = model.CreateDateTime.ToString();

            noteData.CreateId = model.CreateId.ToString();
            noteData.LastEditDateTime = model.LastEditDateTime.ToString();
            noteData.LastEditId = model.LastEditId.ToString();

            noteData.IsExternalSystemManaged = model.IsExternalSystemManaged;

            if (model.ExternalSystemId != null)
                noteData.ExternalSystemId = model.ExternalSystemId.ToString();

            if (model.ExternalSystemSourceId != null)
                noteData.ExternalSystemSourceId = model.ExternalSystemSourceId.ToString();

            return noteData;
        }

        /// <inheritdoc/>
        public NoteModel TranslateToModel(NoteData data)
        {
            var model = new NoteModel();

            // A missing or empty UpdateAction maps to None, so the returned model always carries a
            // definite action.
            if (string.IsNullOrEmpty(data.UpdateAction))
                model.UpdateAction = UpdateActionIndicator.None;
            else
                model.UpdateAction = ExtensibleEnum<UpdateActionIndicator>.Parse(data.UpdateAction);

            // Identifier strings are parsed only when non-empty; otherwise the model property
            // keeps its default.
            if (!string.IsNullOrEmpty(data.Id))
                model.Id = DomainId.Parse(data.Id);

            if (!string.IsNullOrEmpty(data.FolderId))
                model.FolderId = DomainId.Parse(data.FolderId);

            if (!string.IsNullOrEmpty(data.ContactId))
                model.ContactId = DomainId.Parse(data.ContactId);

            model.IsUserContactNote = data.IsUserContactNote;
            model.Body = data.Body;

            // External-system ids are parsed here with int.Parse rather than DomainId.Parse, so
            // the inbound text must be a plain integer. For example, "42" parses, while
            // non-numeric text makes int.Parse throw FormatException.
            if (!string.IsNullOrEmpty(data.ExternalSystemId))
                model.ExternalSystemId = int.Parse(data.ExternalSystemId);

            if (!string.IsNullOrEmpty(data.ExternalSystemSourceId))
                model.ExternalSystemSourceId = int.Parse(data.ExternalSystemSourceId);

            model.IsExternalSystemManaged = data.IsExternalSystemManaged;

            return model;
        }
    }
}
