/*
 * Returns the relationship types found, without paging or a total count, and reports their number
 * through the GetItemCount override.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindRelationshipTypesResponse")]
    public class FindRelationshipTypesResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<RelationshipTypeData> RelationshipTypes { get; set; }

        #endregion

        /// <summary>
        /// A null list gives null, so callers can tell a missing list from an empty one; four types
        /// give 4.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.RelationshipTypes == null)
            {
                return null;
            }
            else
            {
                return this.RelationshipTypes.Count;
            }
        }
    }
}
