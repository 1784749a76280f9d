using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Data transfer object class for update contact category response
    /// </summary>
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "UpdateContactCategoryResponse", Namespace = "http://www.interaction.com/v6.1/API/Transport")]
    public class UpdateContactCategoryResponse : BaseResponse
    {
    }
}
