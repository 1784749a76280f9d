/*
 * Extends BaseResponse with a single DataChangeManagementResultData returned from adding a contact
 * to a folder. The member is optional and may arrive null.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;


namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The AddContactToFolder response
    /// </summary>
    [DataContract(Name = "AddContactToFolderResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class AddContactToFolderResponse : BaseResponse
    {
        #region properties

        [DataMember(IsRequired = false, Order = 1)]
        public DataChangeManagementResultData DataChangeManagementResult { get; set; }

        #endregion properties

    }
}
