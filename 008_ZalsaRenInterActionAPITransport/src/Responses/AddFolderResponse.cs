using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The AddFolder response
    /// </summary>
    [DataContract(Name = "AddFolderResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class AddFolderResponse : BaseResponse
    {

        #region Properties

        /// <summary>
        /// Id of the Folder created
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string FolderId { get; set; }

        #endregion Properties


    }
}
