/*
 * Specializes IBuilder for NoteData and Note, adding a transport build that also receives a
 * Contact.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Notes;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface INoteBuilder : IBuilder<NoteData, Note>
    {
        NoteData BuildTransportObject(Note source, Contact contact);
    }
}
