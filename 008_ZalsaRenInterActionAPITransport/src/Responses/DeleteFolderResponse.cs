using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// DeleteFolder Response
    /// </summary>
    [DataContract(Name = "DeleteFolderResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class DeleteFolderResponse : BaseResponse
    {
    }
}
