/*
 * Declares the electronic address search criteria on top of BaseRequest. It carries optional
 * filters by address id, owning contact, folders and address flags, and each may be left null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = TransportConstants.ElectronicAddressSearchCriteriaDataName, Namespace = TransportConstants.TransportNamespace)]
    public class ElectronicAddressSearchCriteriaData : BaseRequest
    {
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string Id { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string ContactId { set; get; }

        /// <summary>
        /// Several folder ids can be given as a list, beside the SearchAllFolders switch.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public List<string> FolderIds { get; set; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? SearchAllFolders { get; set; }

        /// <summary>
        /// A plain string here. Unlike its namesake in ContactReturnOptionsData, it carries no
        /// EnumProperty tying it to the ElectronicAddressFlags enum.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string ElectronicAddressFlags { get; set; }
    }
}
