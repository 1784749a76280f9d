using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// DeleteProjectSecurity Response
    /// </summary>
    [DataContract(Name = "DeleteProjectSecurityResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class DeleteProjectSecurityResponse : BaseResponse
    {
    }
}
