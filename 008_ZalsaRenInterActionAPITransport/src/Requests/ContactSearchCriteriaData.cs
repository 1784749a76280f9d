/*
 * Declares the contact search criteria contract. It holds optional filters by identifier, name
 * parts, company, folder, contact type, job title, email, activity and appointment, plus boolean
 * switches such as StartsWithSearch and SoundsLikeSearch. Every member is a reference or nullable
 * type, so a filter left null is simply not set. ToString writes every criterion with its label
 * through the StringBuilder helpers, starting with the Ids list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Derives from TransportDataObject rather than BaseRequest, unlike most of the search criteria
    /// types here.
    /// </summary>
    [DataContract(Name = TransportConstants.ContactSearchCriteriaDataName, Namespace = TransportConstants.TransportNamespace)]
    public class ContactSearchCriteriaData : TransportDataObject
    {
        /// <summary>
        /// Id names a single contact, while Ids carries a list of them.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string Id { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string FirstName { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string MiddleName { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string LastName { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string CompanyName { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string CompanyId { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string FolderId { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string ContactTypeId { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string ContactEntityType { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string UserFirmScope { set; get; }

        /// <summary>
        /// bool? lets the caller leave the switch unset (null) instead of forcing true or false.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? SearchAllFolders { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? StartsWithSearch { set; get; }

        /// <summary>
        /// Leaves IsRequired at its default, which is false, so it serializes the same way as the
        /// members that state it.
        /// </summary>
        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? SoundsLikeSearch { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string JobTitle { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string ActivityId { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string AppointmentId { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IsAssociatedToActiveUser { get; set; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string Email { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeContactsInDuplicatesFolder { set; get; }

        /// <summary>
        /// May be null when not sent. ToString hands it to AppendList as it stands.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public List<string> Ids { set; get; }

        /// <summary>
        /// A plain string with no enum attribute, unlike the enum-tagged options in
        /// ContactReturnOptionsData.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string ContactSearchType { get; set; }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            // AppendList takes the list plus two labels, "List" and "Ids", so the collection is
            // written before any single-value criterion.
            stringBuilder.AppendList(Ids, "List", "Ids");
            stringBuilder.Append(Id, "Id");
            stringBuilder.Append(FolderId, "FolderId");
            stringBuilder.Append(FirstName, "FirstName");
            stringBuilder.Append(MiddleName, "MiddleName");
            stringBuilder.Append(LastName, "LastName");
            stringBuilder.Append(CompanyName, "CompanyName");
            stringBuilder.Append(CompanyId, "CompanyId");
            stringBuilder.Append(ContactTypeId, "ContactTypeId");
            stringBuilder.Append(ContactEntityType, "ContactEntityType");
            stringBuilder.Append(UserFirmScope, "UserFirmScope");
            stringBuilder.Append(SearchAllFolders, "SearchAllFolders");
            stringBuilder.Append(StartsWithSearch, "StartsWithSearch");
            stringBuilder.Append(SoundsLikeSearch, "SoundsLikeSearch");
            stringBuilder.Append(JobTitle, "JobTitle");
            stringBuilder.Append(ActivityId, "ActivityId");
            stringBuilder.Append(AppointmentId, "AppointmentId");
            stringBuilder.Append(IsAssociatedToActiveUser, "IsAssociatedToActiveUser");
            stringBuilder.Append(Email, "Email");
            stringBuilder.Append(IncludeContactsInDuplicatesFolder, "IncludeContactsInDuplicatesFolder");
            stringBuilder.Append(ContactSearchType, "ContactSearchType");
            return stringBuilder.ToString();
        }
    }
}
