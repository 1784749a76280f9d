using System.Linq;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Data transfer object class for remove contact from project response
    /// </summary>
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "RemoveContactFromProjectResponse", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class RemoveContactFromProjectResponse : BaseResponse
    {
        #region Properties
        /// <summary>
        /// Indicates whether the contacts were removed from the project.
        /// </summary>
        [DataMemberAttribute(IsRequired = false, Order = 1)]
        public bool IsSuccessful { get; set; }
        #endregion
    }
}
