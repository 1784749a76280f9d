/*
 * The plural counterpart of AddContactToFolderResponse carries a list of
 * DataChangeManagementResultData rather than one. The list has no initializer, so it is null
 * unless set or received.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;


namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The AddContactsToFolderResponse response
    /// </summary>
    [DataContract(Name = "AddContactsToFolderResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class AddContactsToFolderResponse : BaseResponse
    {
        #region properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<DataChangeManagementResultData> DataChangeManagementResults { get; set; }

        #endregion properties
    }
}
