/*
 * Defines the wire shape of an activity and of its regarding link for the data contract serializer
 * in the transport namespace. ActivityData holds the activity's own values and nests the Regarding
 * and AccessRights objects inside it. Every member has Order 1, so the serializer writes them
 * alphabetically by name rather than in declared order.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "ActivityData")]
    public class ActivityData : TransportDataObject
    {
        /// <summary>
        /// Ids and date-times here are plain strings, so this type does no parsing or format checks
        /// on them.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ActivityDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ActivityTypeId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ActivityTypeGroupId { get; set; }

        /// <summary>
        /// The nullable members keep an omitted element as null, which stays distinct from false or
        /// 0.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsAvailableToClients { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public int? ExpirationDays { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? HasDocuments { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Notes { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string OriginatorId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public ActivityRegardingData Regarding { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Summary { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public ActivityAccessRightsData AccessRights { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }

        /// <summary>
        /// LinkStateIndicator and ExtendedClassIndicator are free strings; this class gives them no
        /// fixed set of values.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string LinkStateIndicator { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ExtendedClassIndicator { get; set; }
    }

    /// <summary>
    /// Carried inside ActivityData.Regarding; holds a regarding type string with a project id and a
    /// folder id.
    /// </summary>
    public class ActivityRegardingData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string RegardingType { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ProjectId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string FolderId { get; set; }
    }
}
