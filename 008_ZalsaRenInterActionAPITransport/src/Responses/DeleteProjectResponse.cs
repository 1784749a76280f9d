using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// DeleteProject Response
    /// </summary>
    [DataContract(Name = "DeleteProjectResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class DeleteProjectResponse : BaseResponse
    {
    }
}
