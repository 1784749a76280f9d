/*
 * Converts appointments in both directions between transport data, where ids, dates and
 * enumerations travel as strings, and domain objects, where they become DomainId values, nullable
 * DateTime values, enumerations and ghost references to related objects. The single-argument
 * BuildDomainObject does the whole mapping between MarkLoading and MarkLoaded. The four-argument
 * overload calls it first, then opens loading again to swap the ghost project, originator and
 * owner for loaded objects taken from dictionaries the caller supplies. BuildTransportObject maps
 * the other way: it writes ids back as strings, each appointment date as both an unspecified local
 * value and a UTC value, and the pending action as the update action.
 */
using System;
using System.Collections.Generic;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.Appointments;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;
using FoundationCommon = Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Handles build operations related to <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Appointments.Appointment"/> objects.
    /// </summary>
    internal class AppointmentBuilder : Builder, IAppointmentBuilder
    {
        #region IAppointmentBuilder Members

        /// <summary>
        /// Builds a <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Appointments.Appointment"/> object based on the data contained in the <see cref="AppointmentData"/>.
        /// </summary>
        /// <param name="appointmentData">The <see cref="AppointmentData"/>.</param>
        /// <returns>The built <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Appointments.Appointment"/> object.</returns>
        public Appointment BuildDomainObject(AppointmentData appointmentData)
        {
            Appointment appointment = new Appointment();

            // The id is assigned only when the transport id is non-empty, and before MarkLoading;
            // otherwise the appointment keeps whatever Id the constructor leaves.
            if (string.IsNullOrEmpty(appointmentData.Id) == false)
            {
                appointment.Id = FoundationCommon.DomainId.Parse(appointmentData.Id);
            }

            // Every property assignment from here to MarkLoaded happens while the object is marked
            // as loading, so changes to this bracket affect all of them.
            appointment.MarkLoading();

            // Each of the four date strings goes through ParseDateTime, so a null or empty value
            // becomes null rather than an error. The local and GMT pairs are read independently
            // and are never checked against each other.
            appointment.AppointmentStartDateTime = this.ParseDateTime(appointmentData.AppointmentStartDateTime);
            appointment.AppointmentEndDateTime = this.ParseDateTime(appointmentData.AppointmentEndDateTime);
            appointment.AppointmentStartDateTimeGMT = this.ParseDateTime(appointmentData.AppointmentStartDateTimeGMT);
            appointment.AppointmentEndDateTimeGMT = this.ParseDateTime(appointmentData.AppointmentEndDateTimeGMT);
            // Activity type and group are set as ghosts built from their ids by the base Builder;
            // this method does not fetch the full objects.
            appointment.ActivityType = base.BuildGhost<ActivityType>(appointmentData.ActivityTypeId);
            appointment.ActivityTypeGroup = base.BuildGhost<ActivityTypeGroup>(appointmentData.ActivityTypeGroupId);
            // GetValueOrDefault turns a missing flag into false and a missing ExpirationDays into
            // 0, so the domain object cannot tell absent from false or zero.
            appointment.IsAvailableToClients = appointmentData.IsAvailableToClients.GetValueOrDefault();
            appointment.ExpirationDays = appointmentData.ExpirationDays.GetValueOrDefault();
            appointment.HasDocuments = appointmentData.HasDocuments.GetValueOrDefault();
            appointment.Notes = appointmentData.Notes;
            // Originator is replaced only when an id is present; otherwise it keeps its default.
            if (string.IsNullOrEmpty(appointmentData.OriginatorId) == false)
            {
                appointment.Originator = base.BuildGhost<User>(appointmentData.OriginatorId);
            }

            // Regarding is created only when the transport carries one. Project and Folder ghosts
            // are both requested from their ids whatever RegardingType says.
            if (appointmentData.Regarding != null)
            {
                appointment.Regarding = new ActivityRegarding();
                appointment.Regarding.RegardingType = ExtensibleEnum<ActivityRegardingTypeIndicator>.Parse(appointmentData.Regarding.RegardingType);
                appointment.Regarding.Project = base.BuildGhost<ProjectObjectProxy>(appointmentData.Regarding.ProjectId);
                appointment.Regarding.Folder = base.BuildGhost<Folder>(appointmentData.Regarding.FolderId);
            }

            appointment.Summary = appointmentData.Summary;
            appointment.AppointmentLocation = appointmentData.AppointmentLocation;
            // LinkStateIndicator is parsed through ExtensibleEnum, while the two access-right
            // indicators below use Enum.Parse.
            appointment.LinkStateIndicator = ExtensibleEnum<AppointmentLinkStateIndicator>.Parse(appointmentData.LinkStateIndicator);

            if (appointmentData.AccessRights != null)
            {
                ActivityAccessRights accessRightsExtendedData = new ActivityAccessRights();
                ActivityAccessRightsData accessRights = appointmentData.AccessRights;
                // Enum.Parse with ignoreCase set to true accepts a member name in any letter case.
                // An unknown name or a null string throws, so a bad AccessRights block stops the
                // whole build.
                accessRightsExtendedData.RestrictEditIndicator = (ActivityRestrictEditIndicator)Enum.Parse(typeof(ActivityRestrictEditIndicator), accessRights.RestrictEditIndicator, true);
                accessRightsExtendedData.Visibility = (ActivityVisibilityIndicator)Enum.Parse(typeof(ActivityVisibilityIndicator), accessRights.Visibility, true);
                if (string.IsNullOrEmpty(accessRights.VisibilityGroupId) == false)
                {
                    // The visibility group is built with the base BuildGhostWithZeroAllowed
                    // helper, not the BuildGhost used for the other references, and only when its
                    // id is non-empty.
                    accessRightsExtendedData.VisibilityGroup = base.BuildGhostWithZeroAllowed<Group>(accessRights.VisibilityGroupId);
                }

                accessRightsExtendedData.CanDelete = accessRights.CanDelete.GetValueOrDefault();
                accessRightsExtendedData.CanEdit = accessRights.CanEdit.GetValueOrDefault();
                appointment.AccessRightsExtendedData = accessRightsExtendedData;
            }

            // Created and LastModified each pair a user id with a timestamp through the shared
            // base helper.
            appointment.Created = base.BuildModificationInfo(appointmentData.CreateId, appointmentData.CreateDateTime);
            appointment.LastModified = base.BuildModificationInfo(appointmentData.LastEditId, appointmentData.LastEditDateTime);
            // Unlike OriginatorId, the owner id goes through TryParse, so a malformed owner id is
            // skipped without an exception and Owner stays unset.
            FoundationCommon.DomainId ownerId = null;
            if (string.IsNullOrEmpty(appointmentData.OwnerId) == false)
            {
                if (FoundationCommon.DomainId.TryParse(appointmentData.OwnerId, out ownerId))
                {
                    // The owner is obtained through DomainObject.Instance<User> and then marked as
                    // a ghost explicitly, instead of going through BuildGhost.
                    appointment.Owner = DomainObject.Instance<User>(ownerId);
                    appointment.Owner.MarkGhost();
                }
            }

            appointment.ExchangeServerId = appointmentData.ExchangeServerId;
            appointment.Organizer = appointmentData.Organizer;
            appointment.OrganizerDisplayName = appointmentData.OrganizerDisplayName;
            // This closes the loading bracket; the four-argument overload opens a second one on
            // the returned object.
            appointment.MarkLoaded();
            return appointment;
        }

        /// <summary>
        /// Returns a nullable <see cref="System.DateTime"/> based of the parsing of the <see cref="System.String"/> value contained in the dateTime parameter. 
        /// </summary>
        /// <param name="dateTime">
        /// A <see cref="System.String"/> containing a serialized representation of a <see cref="System.DateTime"/> value.
        /// </param>
        /// <returns>
        /// A nullable <see cref="System.DateTime"/> based of the parsing of the <see cref="System.String"/> value contained in the dateTime parameter. 
        /// </returns>
        private DateTime? ParseDateTime(string dateTime)
        {
            // Null or empty input returns null. Otherwise GlobalDateTime.Parse produces the value
            // and its DateTime is returned, so a parse failure surfaces from that call.
            DateTime? result = null;
            if (string.IsNullOrEmpty(dateTime) == false)
            {
                result = FoundationCommon.GlobalDateTime.Parse(dateTime).DateTime;
            }

            return result;
        }

        /// <summary>
        /// Builds a <see cref="Appointment"/> object based on the data contained in the <see cref="AppointmentData"/>.
        /// </summary>
        /// <param name="appointmentData">The <see cref="AppointmentData"/>.</param>
        /// <param name="projects">Dictionary containing the projects from which the appointments are regarding.</param>
        /// <param name="originators">Dictionary containing a set of users who are the originators of the appointments.</param>
        /// <param name="owners">Dictionary containing a set of users who are the owners of the appointments.</param>
        /// <returns>
        /// The built <see cref="Appointment"/> object.
        /// </returns>
        public Appointment BuildDomainObject(AppointmentData appointmentData, Dictionary<FoundationCommon.DomainId, Project> projects, Dictionary<FoundationCommon.DomainId, User> originators, Dictionary<FoundationCommon.DomainId, User> owners)
        {
            // All three ids are parsed with Parse before any building starts, so a malformed
            // project, originator or owner id throws here. The single-argument overload only tries
            // to parse the owner id.
            FoundationCommon.DomainId projectId = null;
            FoundationCommon.DomainId originatorId = null;
            FoundationCommon.DomainId ownerId = null;
            if (appointmentData.Regarding != null && string.IsNullOrEmpty(appointmentData.Regarding.ProjectId) == false)
            {
                projectId = FoundationCommon.DomainId.Parse(appointmentData.Regarding.ProjectId);
            }

            if (string.IsNullOrEmpty(appointmentData.OriginatorId) == false)
            {
                originatorId = FoundationCommon.DomainId.Parse(appointmentData.OriginatorId);
            }

            if (string.IsNullOrEmpty(appointmentData.OwnerId) == false)
            {
                ownerId = FoundationCommon.DomainId.Parse(appointmentData.OwnerId);
            }

            // The basic build has already set ghosts for these references; this overload can only
            // replace them.
            Appointment appointment = this.BuildDomainObject(appointmentData);
            // The replacements below run inside a second MarkLoading and MarkLoaded bracket, like
            // the first population of the object.
            appointment.MarkLoading();

            // A reference is swapped only when its id was present, the dictionary is non-empty and
            // it contains the id; otherwise the ghost stays. Regarding cannot be null here,
            // because projectId is set only when Regarding exists. Each dictionary must be
            // non-null whenever its id is present, since Count is read directly.
            if (projectId != null && projects.Count > 0 && projects.ContainsKey(projectId))
            {
                appointment.Regarding.Project = projects[projectId];
            }

            // The originator follows the same rule: with an id absent from the dictionary, the
            // ghost from the basic build remains.
            if (originatorId != null && originators.Count > 0 && originators.ContainsKey(originatorId))
            {
                appointment.Originator = originators[originatorId];
            }

            if (ownerId != null && owners.Count > 0 && owners.ContainsKey(ownerId))
            {
                // This replaces the owner ghost while the appointment is still loading.
                appointment.Owner = owners[ownerId];
            }

            appointment.MarkLoaded();
            return appointment;
        }

        /// <summary>
        /// Builds a <see cref="AppointmentData"/> object based on the data contained in the <see cref="Appointment"/> object.
        /// </summary>
        /// <param name="source">The <see cref="Appointment"/>.</param>
        /// <returns>The built <see cref="AppointmentData"/> object.</returns>
        public AppointmentData BuildTransportObject(Appointment source)
        {
            // A null source returns null instead of throwing.
            AppointmentData appointmentData = null;
            if (source != null)
            {
                appointmentData = new AppointmentData();
                if (source.ActivityTypeGroup != null)
                {
                    appointmentData.ActivityTypeGroupId = source.ActivityTypeGroup.Id.ToString();
                }

                if (source.ActivityType != null)
                {
                    appointmentData.ActivityTypeId = source.ActivityType.Id.ToString();
                }

                // On a nullable DateTime, the "is DateTime" test is true only when it has a value.
                // Each date is written twice. CreateUnspecifiedDateTime keeps the wall-clock time
                // with no zone, and ToUniversalTime converts it for the GMT field. For example,
                // 09:00 treated as local time in a UTC+2 zone gives 07:00 GMT. The domain GMT
                // properties are never read.
                if (source.AppointmentEndDateTime is DateTime)
                {
                    appointmentData.AppointmentEndDateTime = FoundationCommon.GlobalDateTime.CreateUnspecifiedDateTime(source.AppointmentEndDateTime.Value).ToString();
                    appointmentData.AppointmentEndDateTimeGMT = new FoundationCommon.GlobalDateTime(source.AppointmentEndDateTime.Value.ToUniversalTime()).ToString();
                }

                appointmentData.AppointmentLocation = source.AppointmentLocation;
                // The start date gets the same two-field treatment as the end date above.
                if (source.AppointmentStartDateTime is DateTime)
                {
                    appointmentData.AppointmentStartDateTime = FoundationCommon.GlobalDateTime.CreateUnspecifiedDateTime(source.AppointmentStartDateTime.Value).ToString();
                    appointmentData.AppointmentStartDateTimeGMT = new FoundationCommon.GlobalDateTime(source.AppointmentStartDateTime.Value.ToUniversalTime()).ToString();
                }

                appointmentData.HasDocuments = source.HasDocuments;
                if (source.Id != null)
                {
                    appointmentData.Id = source.Id.ToString();
                }

                appointmentData.IsAvailableToClients = source.IsAvailableToClients;
                appointmentData.ExpirationDays = source.ExpirationDays;
                // Enumerations go out through ToString, which is the counterpart of the Parse
                // calls in BuildDomainObject.
                appointmentData.LinkStateIndicator = source.LinkStateIndicator.ToString();
                appointmentData.Notes = source.Notes;
                if (source.Originator != null)
                {
                    appointmentData.OriginatorId = source.Originator.Id.ToString();
                }

                appointmentData.Summary = source.Summary;
                if (source.Regarding != null)
                {
                    appointmentData.Regarding = new ActivityRegardingData();
                    appointmentData.Regarding.RegardingType = source.Regarding.RegardingType.ToString();
                    // Only the id that matches RegardingType is sent: the folder id for a folder,
                    // the project id for a project. Any other type sends the type string alone.
                    if (source.Regarding.RegardingType == ActivityRegardingTypeIndicator.Folder)
                    {
                        appointmentData.Regarding.FolderId = source.Regarding.Folder.Id.ToString();
                    }
                    else if (source.Regarding.RegardingType == ActivityRegardingTypeIndicator.Project)
                    {
                        appointmentData.Regarding.ProjectId = source.Regarding.Project.Id.ToString();
                    }
                }

                if (source.AccessRightsExtendedData != null)
                {
                    ActivityAccessRightsData accessRights = new ActivityAccessRightsData();
                    ActivityAccessRights accessRightsExtendedData = source.AccessRightsExtendedData;
                    accessRights.RestrictEditIndicator = accessRightsExtendedData.RestrictEditIndicator.ToString();
                    accessRights.Visibility = accessRightsExtendedData.Visibility.ToString();
                    // The visibility group id is sent only when both the group and its id exist.
                    if (accessRightsExtendedData.VisibilityGroup != null && accessRightsExtendedData.VisibilityGroup.Id != null)
                    {
                        accessRights.VisibilityGroupId = accessRightsExtendedData.VisibilityGroup.Id.ToString();
                    }

                    accessRights.CanDelete = accessRightsExtendedData.CanDelete;
                    accessRights.CanEdit = accessRightsExtendedData.CanEdit;
                    appointmentData.AccessRights = accessRights;
                }

                // ExchangeServerId, Organizer and OrganizerDisplayName are copied only when
                // non-empty, so an empty string leaves the transport field at its default.
                if (!string.IsNullOrEmpty(source.ExchangeServerId))
                {
                    appointmentData.ExchangeServerId = source.ExchangeServerId;
                }

                if (source.Owner != null)
                {
                    appointmentData.OwnerId = source.Owner.Id.ToString();
                }

                if (!string.IsNullOrEmpty(source.Organizer))
                {
                    appointmentData.Organizer = source.Organizer;
                }

                if (!string.IsNullOrEmpty(source.OrganizerDisplayName))
                {
                    appointmentData.OrganizerDisplayName = source.OrganizerDisplayName;
                }

                // PendingAction is sent as a string in UpdateAction.
                appointmentData.UpdateAction = source.PendingAction.ToString();
            }

            return appointmentData;
        }
        #endregion
    }
}
