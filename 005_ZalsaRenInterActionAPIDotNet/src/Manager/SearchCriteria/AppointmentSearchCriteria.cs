using System;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class AppointmentSearchCriteria : SearchCriteria<AppointmentSearchCriteriaData>
    {
        #region Properties

       /// <summary>
       /// Gets or sets the id.
       /// </summary>
       /// <value>The id.</value>
        public DomainId Id { get; set; }

       /// <summary>
       /// Gets or sets the summary.
       /// </summary>
       /// <value>The summary.</value>
        public string Summary { get; set; }

       /// <summary>
       /// Gets or sets the start date.
       /// </summary>
       /// <value>The start date.</value>
        public SimpleDateRange AppointmentStartDateRange { get; set; }

       /// <summary>
       /// Gets or sets the end date.
       /// </summary>
       /// <value>The end date.</value>
        public SimpleDateRange AppointmentEndDateRange { get; set; }

       /// <summary>
       /// Gets or sets the type of the activity.
       /// </summary>
       /// <value>The type of the activity.</value>
        public ActivityType ActivityType { get; set; }

       /// <summary>
       /// Gets or sets the group of the activity.
       /// </summary>
       /// <value>The group of the activity.</value>
        public ActivityTypeGroup ActivityTypeGroup { get; set; }

       /// <summary>
       /// Gets or sets the originator.
       /// </summary>
       /// <value>The originator.</value>
        public User Originator { get; set; }

       /// <summary>
       /// Gets or sets a value indicating whether this is is available to clients.
       /// </summary>
       /// <value><c>true</c> if is available to clients; otherwise, <c>false</c>.</value>
        public Nullable<bool> IsAvailableToClients { get; set; }

       /// <summary>
       /// Gets or sets the project.
       /// </summary>
       /// <value>The project.</value>
        public Project Project { get; set; }

       /// <summary>
       /// Gets or sets the folder.
       /// </summary>
       /// <value>The folder.</value>
        public Folder Folder { get; set; }

       /// <summary>
       /// Gets or sets the contact.
       /// </summary>
       /// <value>The contact.</value>
        public Contact Contact { get; set; }

       /// <summary>
       /// Gets or sets a value indicating whether [starting with].
       /// </summary>
       /// <value><c>true</c> if [starting with]; otherwise, <c>false</c>.</value>
        public Nullable<bool> StartsWithSearch { get; set; }

       /// <summary>
       /// Gets or sets the id of the exchange server
       /// </summary>
       /// <value> The Exchange server id</value>
        public string ExchangeServerId { get; set; }

       /// <summary>
       /// Gets or sets the owner.
       /// </summary>
       /// <value>The owner.</value>
        public User Owner { get; set; }

         /// <summary>
       /// Gets or sets the Activity.RegardingTo.Type.
       /// </summary>
        public Nullable<ActivityRegardingSearchTypeIndicator> ActivityRegardingSearchType { get; set; }

        /// <summary>
        /// Gets or sets the Activity Class filter type
        /// </summary>
        public ActivityClassType ActivityClassIndicator { get; set; }

        /// <summary>
        /// Gets or sets the Organizer email address filter string
        /// </summary>
        public string Organizer { get; set; }

        #endregion
        /// <summary>
        /// Populates the transport query fields.
        /// </summary>
        /// <param name="transportQueryFields">The fields.</param>
        protected override void PopulateTransportQueryFields(AppointmentSearchCriteriaData transportQueryFields)
        {
            // Each id is sent as a string, so every DomainId passes through GetValueAsString
            // before it reaches the request object.
            transportQueryFields.Id = GetValueAsString(this.Id);
            // A group or type that has no id leaves the field null, so the filter is left off
            // rather than matched against an empty id.
            transportQueryFields.ActivityTypeGroupId = (this.ActivityTypeGroup != null && this.ActivityTypeGroup.Id != null) ? GetValueAsString(this.ActivityTypeGroup.Id) : null;
            transportQueryFields.ActivityTypeId = (this.ActivityType != null && this.ActivityType.Id != null) ? GetValueAsString(this.ActivityType.Id) : null;

            // Only a range the caller set is copied; when it is left null the request keeps no
            // end-date range at all.
            if (this.AppointmentEndDateRange != null)
            {
                // Each bound is turned into an unspecified-kind date before it is made a string,
                // and a bound with no value stays null, so a range can be open at either end.
                transportQueryFields.AppointmentEndDateRange = new SimpleDateRangeData
                {
                    ToDate = this.AppointmentEndDateRange.ToDate.HasValue ? GlobalDateTime.CreateUnspecifiedDateTime(this.AppointmentEndDateRange.ToDate.Value).ToString() : null,
                    FromDate = this.AppointmentEndDateRange.FromDate.HasValue ? GlobalDateTime.CreateUnspecifiedDateTime(this.AppointmentEndDateRange.FromDate.Value).ToString() : null
                };
            }
            
            // This is built the same way as the end range, and each bound is optional on its own.
            if (this.AppointmentStartDateRange != null)
            {
                transportQueryFields.AppointmentStartDateRange = new SimpleDateRangeData
                {
                    ToDate = this.AppointmentStartDateRange.ToDate.HasValue ? GlobalDateTime.CreateUnspecifiedDateTime(this.AppointmentStartDateRange.ToDate.Value).ToString() : null,
                    FromDate = this.AppointmentStartDateRange.FromDate.HasValue ? GlobalDateTime.CreateUnspecifiedDateTime(this.AppointmentStartDateRange.FromDate.Value).ToString() : null
                };
            }

            // The contact, folder, originator and project filters all send null when either the
            // object or its id is missing.
            transportQueryFields.ContactId = (this.Contact != null && this.Contact.Id != null) ? GetValueAsString(this.Contact.Id) : null;
            transportQueryFields.FolderId = (this.Folder != null && this.Folder.Id != null) ? GetValueAsString(this.Folder.Id) : null;
            transportQueryFields.IsAvailableToClients = this.IsAvailableToClients;
            transportQueryFields.OriginatorId = (this.Originator != null && this.Originator.Id != null) ? GetValueAsString(this.Originator.Id) : null;
            transportQueryFields.ProjectId = (this.Project != null && this.Project.Id != null) ? GetValueAsString(this.Project.Id) : null;
            transportQueryFields.StartsWithSearch = this.StartsWithSearch;
            transportQueryFields.Summary = this.Summary;
            // An empty server id is treated the same as null and is not copied, so the request
            // keeps whatever value it already had.
            if (!string.IsNullOrEmpty(this.ExchangeServerId))
            {
                transportQueryFields.ExchangeServerId = this.ExchangeServerId;
            }
            // The regarding type is sent as text only when one was chosen.
            if (this.ActivityRegardingSearchType != null)
            {
                transportQueryFields.ActivityRegardingSearchType = this.GetValueAsString(this.ActivityRegardingSearchType);
            }
            // This checks the owner but not its id, so the id is passed to GetValueAsString even
            // when it is null.
            if (this.Owner != null)
            {
                transportQueryFields.OwnerId = this.GetValueAsString(this.Owner.Id);
            }
            // As with the server id, an empty organizer string is never copied.
            if (!string.IsNullOrEmpty(this.Organizer))
            {
                transportQueryFields.Organizer = this.Organizer;
            }
            // The class is sent as text only when one was chosen; the default Activity class, which
            // no appointment has, leaves the filter off.
            if (this.ActivityClassIndicator != ActivityClassType.Activity)
            {
                transportQueryFields.ActivityClassIndicator = this.GetValueAsString(this.ActivityClassIndicator);
            }
        }
    }
}
