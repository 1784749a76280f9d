using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Find Project Constants Response
    /// </summary>
    [DataContract(Name = "FindProjectConstantsResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindProjectConstantsResponse : BaseResponse
    {
        /// <summary>
        /// ProjectConstants
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ProjectConstantData> ProjectConstants { get; set; }

        /// <summary>
        /// Gets the count of items.
        /// </summary>
        /// <returns>item count</returns>
        public override int? GetItemCount()
        {
            // The item count reflects only ProjectConstants; a null list gives null, not zero, so
            // callers must treat null as "no list returned" rather than as an empty one.
            return ProjectConstants?.Count;
        }
    }
}
