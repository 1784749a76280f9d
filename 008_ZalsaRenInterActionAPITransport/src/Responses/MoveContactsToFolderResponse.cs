/*
 * An empty response that carries only the BaseResponse members, under its own contract name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "MoveContactsToFolderResponse")]
    public class MoveContactsToFolderResponse : BaseResponse
    {
    }
}
