/*
 * Carries rights on one folder: the folder id, a FolderAccessFlagsData set of flags, whether the
 * folder can be deleted, and whether data change management applies.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "UserFolderAccessRightsData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class UserFolderAccessRightsData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string FolderId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public FolderAccessFlagsData UserFolderAccessFlags { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool CanDeleteFolder { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool DataChangeManagementApplies { get; set; }
    }
}
