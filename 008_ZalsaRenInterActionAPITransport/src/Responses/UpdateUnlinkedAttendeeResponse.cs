using System.Runtime.Serialization;
using System.CodeDom.Compiler;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Data transfer object class for update unlinked attendee response
    /// </summary>
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "UpdateUnlinkedAttendeeResponse", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class UpdateUnlinkedAttendeeResponse : BaseResponse
    {
    }
}
