using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Appointments;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Converts meeting attendees that are not linked to a contact record, in both directions.
    /// </summary>
    internal class UnlinkedAttendeeBuilder : Builder
    {
        /// <summary>
        /// Creates an independent copy of the object data from the server.
        /// </summary>
        /// <param name="source">The server object data.</param>
        /// <returns>The client object data.</returns>
        public UnlinkedAttendee BuildDomainObject(UnlinkedAttendeeData source)
        {
            // Id is parsed unconditionally, so an attendee read from the server must always carry
            // an id.
            UnlinkedAttendee destination = new UnlinkedAttendee()
            {
                Id = DomainId.Parse(source.Id),
                DisplayName = source.DisplayName,
                ElectronicAddress = source.ElectronicAddress,
                ExternalId = source.ExternalId,
                ReasonIndicator = ExtensibleEnum<UnlinkedAttendeeReasonIndicator>.Parse(source.ReasonIndicator),
                Created = BuildModificationInfo(source.CreateId, source.CreateDateTime),
                LastModified = BuildModificationInfo(source.LastEditId, source.LastEditDateTime),
                Connection = Connection
            };

            // Called after all properties are set, so the initialisers are not counted as changes.
            destination.MarkLoaded();
            return destination;
        }



        /// <summary>
        /// Creates an independent copy of the object data for the server.
        /// </summary>
        /// <param name="source">The client object data.</param>
        /// <returns>The server object data.</returns>
        public UnlinkedAttendeeData BuildTransportObject(UnlinkedAttendee source)
        {
            // Audit fields and the connection are not sent back; a null Id is sent as null for a
            // new attendee.
            UnlinkedAttendeeData destination = new UnlinkedAttendeeData()
            {
                Id = source.Id != null ? source.Id.ToString() : null,
                DisplayName = source.DisplayName,
                ElectronicAddress = source.ElectronicAddress,
                ExternalId = source.ExternalId,
                ReasonIndicator = source.ReasonIndicator.ToString()
            };
            return destination;
        }
    }
}
