using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Find Additional Field Definitions Response
    /// </summary>
    [DataContract(Name = "FindAdditionalFieldDefinitionsResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindAdditionalFieldDefinitionsResponse : BaseResponse
    {
        /// <summary>
        /// Additional Field Definitions 
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ContactAdditionalFieldDefinitionData> AdditionalFieldDefinitions { get; set; }

        /// <summary>
        /// TotalCount
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        /// <summary>
        /// Gets the count of items.
        /// </summary>
        /// <returns>item count</returns>
        public override int? GetItemCount()
        {
            // This is the number of definitions in this response, which can differ from TotalCount
            // since that is a separate nullable value. A null list gives null rather than 0.
            return AdditionalFieldDefinitions?.Count;
        }
    }
}
