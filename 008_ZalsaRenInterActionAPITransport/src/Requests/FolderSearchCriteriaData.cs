/*
 * Declares folder search criteria on top of BaseRequest. It holds optional filters by id, name,
 * folder type and class, firm contact, predefined folder and contact type, plus nullable switches
 * on what a folder can contain or how it is used. Single ids sit beside list forms, as with Id and
 * Ids, and FirmContactId and FirmContactIds. All members share one DataMember order, so
 * DataContractSerializer writes the BaseRequest members first and then these alphabetically. Three
 * id members carry an IaHelp sample value from the help generation namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.HelpGeneration;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = TransportConstants.FolderSearchCriteriaDataName, Namespace = TransportConstants.TransportNamespace)]
    public class FolderSearchCriteriaData : BaseRequest
    {
        /// <summary>
        /// IaHelp supplies the sample value that help generation shows for this member.
        /// FolderTypeId and ContactTypeId use the same sample string.
        /// </summary>
        [IaHelp(SampleValue = "2i2212")]
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string Id { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string Name { set; get; }

        [IaHelp(SampleValue = "2i2212")]
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string FolderTypeId { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string FolderClassId { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IsFrequentlyUsed { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IsEnterpriseFolder { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string FirmContactId { set; get; }

        /// <summary>
        /// List form of FirmContactId, so one search can name several firm contacts.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public List<string> FirmContactIds { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? StartsWithSearch { set; get; }

        /// <summary>
        /// A plain string with no enum attribute, so any value the caller sets is passed through as
        /// text.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string PredefinedFolder { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? CanContainPeople { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? CanContainCompanies { set; get; }

        /// <summary>
        /// Same sample value as Id and FolderTypeId.
        /// </summary>
        [IaHelp(SampleValue = "2i2212")]
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string ContactTypeId { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string ContactTypePluralName { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IsContactTypeAvailableOnNew { set; get; }

        /// <summary>
        /// List form of Id. May be null when the caller sends only the single Id or neither.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public List<string> Ids { set; get; }

        /// <summary>
        /// Nullable switch. Left null, it stays distinct from an explicit false.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? RetrieveSpecificMarketingListFolderClassFolders { set; get; }
    }
}
