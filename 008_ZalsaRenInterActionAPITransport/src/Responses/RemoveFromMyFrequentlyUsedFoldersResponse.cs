using System.Runtime.Serialization;
using System.CodeDom.Compiler;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Data Transfer Object for the response of the RemoveFromMyFrequentlyUsedFolders method of the FolderService
    /// </summary>
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "RemoveFromMyFrequentlyUsedFoldersResponse", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class RemoveFromMyFrequentlyUsedFoldersResponse : BaseResponse
    {
    }
}
