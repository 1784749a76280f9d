/*
 * Carries a list of relationship strength range sets back from a find call. It has no total count
 * or paging members, so the list size from GetItemCount is the only count a caller gets.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindRelationshipStrengthRangeSetsResponse")]
    public class FindRelationshipStrengthRangeSetsResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<RelationshipStrengthRangeSetData> RelationshipStrengthRangeSets { get; set; }

        #endregion

        /// <summary>
        /// Null for an absent list and the list length otherwise, so an empty but present list
        /// reports 0.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.RelationshipStrengthRangeSets == null)
            {
                return null;
            }
            else
            {
                return this.RelationshipStrengthRangeSets.Count;
            }
        }
    }
}
