using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Notes;
using InterfaceFoundationDomain = Interface.Foundation.Common;
using InterActionDomain = ZalsaRen.InterAction.API.DotNet.Domain;
using InterActionConstants = ZalsaRen.InterAction.API.Common.InterActionConstants;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Creates Domain objects for Notes.
    /// </summary>
    internal class NoteBuilder : Builder, INoteBuilder
    {
        #region Methods

        /// <summary>
        /// Creates a Note domain object from the specified transport-level object.
        /// </summary>
        /// <param name="noteData"></param>
        /// <returns></returns>
        public Note BuildDomainObject(NoteData noteData)
        {
            // The note is marked loading while its fields are filled, so these assignments are not
            // moved into the modified state.
            Note note = new Note();

            // Setting the loading status to true so we know if we need to move stuff to CurrentModified.
            note.MarkLoading();

            // Empty ids are skipped so new notes keep a null id.
            if (!string.IsNullOrEmpty(noteData.Id))
            {
                note.Id = InterfaceFoundationDomain.DomainId.Parse(noteData.Id);
            }

            note.Created = BuildModificationInfo(noteData.CreateId, noteData.CreateDateTime);
            note.LastModified = BuildModificationInfo(noteData.LastEditId, noteData.LastEditDateTime);
            note.IsUser = noteData.IsUserContactNote;

            if (!string.IsNullOrEmpty(noteData.ContactId))
            {
                note.ContactId = InterfaceFoundationDomain.DomainId.Parse(noteData.ContactId);
            }

            note.ExternalSystemInformation = BuildExternalSystemInformation(noteData.ExternalSystemId, noteData.ExternalSystemSourceId, noteData.IsExternalSystemManaged);

            // An empty body is left at the note's default rather than set to an empty string.
            if (!string.IsNullOrEmpty(noteData.Body))
            {
                note.Body = noteData.Body;
            }

            if (!string.IsNullOrEmpty(noteData.FolderId))
            {
                note.Folder = BuildGhost<Folder>(noteData.FolderId);
            }

            // This object is now done loading so we set this.
            note.MarkLoaded();

            // Every optional field is guarded, so missing ids or folders never throw here.
            return note;
        }

        /// <summary>
        /// Creates a Note transport object from the specified domain-level note.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public NoteData BuildTransportObject(Note source)
        {
            // This overload returns an empty object; notes with content are built by the overload
            // that takes a contact.
            return new NoteData();
        }

        #endregion

        #region IBuilder<Transport.NoteData,Domain.Note> Members

        /// <summary>
        /// Creates a Note transport object from the specified domain-level note.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public NoteData BuildTransportObject(InterActionDomain.Notes.Note source, InterActionDomain.Contacts.Contact contact)
        {
            NoteData noteData = new NoteData();

            if (source.Id != null)
            {
                noteData.Id = source.Id.ToString();
            }
            // The contact itself must not be null; only its id is checked.
            if (contact.Id != null)
            {
                noteData.ContactId = contact.Id.ToString();
            }
            noteData.IsUserContactNote = source.IsUser;
            // A note without a folder is sent with no folder id.
            if (source.Folder != null && source.Folder.Id != null)
            {
                noteData.FolderId = source.Folder.Id.ToString();
            }
            if (!string.IsNullOrEmpty(source.Body))
            {
                noteData.Body = source.Body;
            }
            // The pending action tells the server what to do with this note.
            noteData.UpdateAction = source.PendingAction.ToString();

            return noteData;
        }

        #endregion
    }
}
