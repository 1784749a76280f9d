/*
 * Carries a list of project field definitions on top of the BaseResponse members; unlike most Find
 * responses here, it does not override GetItemCount.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindProjectFieldDefinitionsResponse")]
    public class FindProjectFieldDefinitionsResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// With IsRequired = false, a message without this element still deserializes and leaves
        /// the list null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ProjectFieldDefinitionData> ProjectFieldDefinitions { get; set; }
        #endregion
    }
}
