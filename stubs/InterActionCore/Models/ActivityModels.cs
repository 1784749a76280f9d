// Stands in for the core's activity, appointment and unlinked-attendee models and the criteria and options
// of their searches (ZalsaRen.InterAction.API.Core.Models); criteria and options take over the same-named
// members of the request's 008 objects.
using System;
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class ActivityModel : ModelObject<DomainId>
    {
        public DateTime? ActivityDateTime { get; set; }
        public DomainId ActivityTypeId { get; set; }
        public DomainId ActivityTypeGroupId { get; set; }
        public bool? IsAvailableToClients { get; set; }
        public int? ExpirationDays { get; set; }
        public bool? HasDocuments { get; set; }
        public string Notes { get; set; }
        public DomainId OriginatorId { get; set; }
        public ActivityRegardingModel Regarding { get; set; }
        public string Summary { get; set; }
        public ActivityAccessRightsModel AccessRights { get; set; }
        public string LinkStateIndicator { get; set; }
        public string ExtendedClassIndicator { get; set; }
        public string CreateDateTime { get; set; }
        public DomainId CreateId { get; set; }
        public string LastEditDateTime { get; set; }
        public DomainId LastEditId { get; set; }

        /// <summary>The contacts linked to the activity (id and when linked).</summary>
        internal List<ActivityContactInformationModel> Contacts { get; set; } = new List<ActivityContactInformationModel>();

        internal ActivityModel Copy()
        {
            return (ActivityModel)MemberwiseClone();
        }
    }

    public class ActivityRegardingModel
    {
        public ActivityRegardingTypeIndicator? RegardingType { get; set; }
        public DomainId ProjectId { get; set; }
        public DomainId FolderId { get; set; }
    }

    public class ActivityAccessRightsModel
    {
        public ActivityRestrictEditIndicator? RestrictEditIndicator { get; set; }
        public ActivityVisibilityIndicator? Visibility { get; set; }
        public DomainId VisibilityGroupId { get; set; }
        /// <summary>Whether the requesting user may edit and delete the activity (set on the copies a search answers).</summary>
        public bool? CanEdit { get; set; }
        public bool? CanDelete { get; set; }
    }

    public class AppointmentModel : ActivityModel
    {
        public DateTime? AppointmentStartDateTime { get; set; }
        public DateTime? AppointmentEndDateTime { get; set; }
        public DateTime? AppointmentStartDateTimeGMT { get; set; }
        public DateTime? AppointmentEndDateTimeGMT { get; set; }
        public string AppointmentLocation { get; set; }
        public DomainId OwnerId { get; set; }
        public string ExchangeServerId { get; set; }
        public string ActivityClassIndicator { get; set; }
        public string Organizer { get; set; }
        public string OrganizerDisplayName { get; set; }

        internal List<AppointmentContactInformationModel> AppointmentContacts { get; set; } = new List<AppointmentContactInformationModel>();
    }

    public class UnlinkedAttendeeModel : ModelObject<DomainId>
    {
        public DomainId AppointmentId { get; set; }
        public string DisplayName { get; set; }
        public string ElectronicAddress { get; set; }
        public string ExternalId { get; set; }
        public UnlinkedAttendeeReasonIndicator? ReasonIndicator { get; set; }
        public string CreateDateTime { get; set; }
        public DomainId CreateId { get; set; }
        public string LastEditDateTime { get; set; }
        public DomainId LastEditId { get; set; }
    }

    public class WatchedActivityModel
    {
        public ActivityModel Activity { get; set; }
        public List<DomainId> ContactIds { get; set; }
    }

    /// <summary>The criteria activity and appointment searches share.</summary>
    public abstract class ActivityCriteriaModel : TransportCopyModel
    {
        protected ActivityCriteriaModel(object data) : base(data)
        {
        }

        public DomainId Id { get; set; }
        public string Summary { get; set; }
        public DomainId ActivityTypeId { get; set; }
        public DomainId ActivityTypeGroupId { get; set; }
        public DomainId OriginatorId { get; set; }
        public bool? IsAvailableToClients { get; set; }
        public DomainId ProjectId { get; set; }
        public DomainId FolderId { get; set; }
        public DomainId ContactId { get; set; }
        public ActivityRegardingSearchTypeIndicator? ActivityRegardingSearchType { get; set; }
        public bool? StartsWithSearch { get; set; }
    }

    public class ActivitySearchCriteriaModel : ActivityCriteriaModel
    {
        public ActivitySearchCriteriaModel(ActivitySearchCriteriaData data) : base(data)
        {
        }

        public SimpleDateRangeData ActivityDateRange { get; set; }
    }

    public class AppointmentSearchCriteriaModel : ActivityCriteriaModel
    {
        public AppointmentSearchCriteriaModel(AppointmentSearchCriteriaData data) : base(data)
        {
        }

        public SimpleDateRangeData AppointmentStartDateRange { get; set; }
        public SimpleDateRangeData AppointmentEndDateRange { get; set; }
        public string Organizer { get; set; }
        public DomainId OwnerId { get; set; }
        public string ExchangeServerId { get; set; }
        public string ActivityClassIndicator { get; set; }
    }

    public class WatchedActivitySearchCriteriaModel : TransportCopyModel
    {
        public WatchedActivitySearchCriteriaModel(WatchedActivitySearchCriteriaData data) : base(data)
        {
        }

        public SimpleDateRangeData ActivityDateRange { get; set; }
        public List<ActivityTypeData> ActivityTypeList { get; set; }
    }

    public class ActivityReturnOptionsModel : TransportCopyModel
    {
        public ActivityReturnOptionsModel(ActivityReturnOptionsData data) : base(data)
        {
        }

        public bool? IncludeNotes { get; set; }
        public bool? IncludeTotalCount { get; set; }
    }

    public class AppointmentReturnOptionsModel : TransportCopyModel
    {
        public AppointmentReturnOptionsModel(AppointmentReturnOptionsData data) : base(data)
        {
        }

        public bool? IncludeNotes { get; set; }
        public bool? IncludeTotalCount { get; set; }
    }

    public class ActivityAdvancedSearchModel
    {
        public ActivityAdvancedSearchModel(string expression)
        {
            Expression = expression ?? string.Empty;
        }

        public string Expression { get; private set; }
    }

    public class ActivityAdvancedSearchOptionsModel : TransportCopyModel
    {
        public ActivityAdvancedSearchOptionsModel(ActivityAdvancedSearchOptionsData data) : base(data)
        {
        }
    }

    public class AppointmentAdvancedSearchModel
    {
        public AppointmentAdvancedSearchModel(string expression)
        {
            Expression = expression ?? string.Empty;
        }

        public string Expression { get; private set; }
    }

    public class AppointmentAdvancedSearchOptionsModel : TransportCopyModel
    {
        public AppointmentAdvancedSearchOptionsModel(AppointmentAdvancedSearchOptionsData data) : base(data)
        {
        }
    }

    public class ActivityContactSearchCriteriaModel : TransportCopyModel
    {
        public ActivityContactSearchCriteriaModel(ActivityContactSearchCriteriaData data) : base(data)
        {
        }

        public DomainId ActivityId { get; set; }
    }

    public class ActivityContactReturnOptionsModel : TransportCopyModel
    {
        public ActivityContactReturnOptionsModel(ActivityContactReturnOptionsData data) : base(data)
        {
        }

        public bool? IncludeContacts { get; set; }
        public bool? IncludeTotalCount { get; set; }
    }

    public class AppointmentContactSearchCriteriaModel : TransportCopyModel
    {
        public AppointmentContactSearchCriteriaModel(AppointmentContactSearchCriteriaData data) : base(data)
        {
        }

        public DomainId AppointmentId { get; set; }
    }

    public class AppointmentContactReturnOptionsModel : TransportCopyModel
    {
        public AppointmentContactReturnOptionsModel(AppointmentContactReturnOptionsData data) : base(data)
        {
        }

        public bool? IncludeContacts { get; set; }
        public bool? IncludeTotalCount { get; set; }
    }

    public class UnlinkedAttendeeSearchCriteriaModel : TransportCopyModel
    {
        public UnlinkedAttendeeSearchCriteriaModel(UnlinkedAttendeeSearchCriteriaData data) : base(data)
        {
        }

        public DomainId Id { get; set; }
        public DomainId AppointmentId { get; set; }
    }

    public class UnlinkedAttendeeReturnOptionsModel : TransportCopyModel
    {
        public UnlinkedAttendeeReturnOptionsModel(UnlinkedAttendeeReturnOptionsData data) : base(data)
        {
        }

        public bool? IncludeTotalCount { get; set; }
    }
}
