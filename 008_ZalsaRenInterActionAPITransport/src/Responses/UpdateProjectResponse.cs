using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "UpdateProjectResponse", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class UpdateProjectResponse : BaseResponse
    {
    }
}
