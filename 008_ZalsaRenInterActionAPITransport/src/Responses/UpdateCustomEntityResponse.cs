using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Data transfer object class for UpdateCustomEntity response
    /// </summary>
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "UpdateCustomEntityResponse", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class UpdateCustomEntityResponse : BaseResponse
    {
    }
}
