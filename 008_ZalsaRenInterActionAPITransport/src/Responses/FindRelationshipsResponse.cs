/*
 * Returns one page of relationships with their converse relationships, two contact lists, a total
 * count and a next-page flag. Only Relationships feeds GetItemCount; the other lists travel
 * alongside it and are not counted.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindRelationshipsResponse")]
    public class FindRelationshipsResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<RelationshipData> Relationships { get; set; }

        /// <summary>
        /// A second list of the same RelationshipData type, kept apart from Relationships and
        /// optional like it.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<RelationshipData> ConverseRelationships { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<ContactData> Contacts { get; set; }

        /// <summary>
        /// Separate from Contacts although it holds the same type; either list may be null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ContactData> RelatedContacts { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool HasNextPage { get; set; }

        #endregion

        /// <summary>
        /// Counts Relationships only, so 10 relationships with 10 converse entries still give 10;
        /// no list gives null.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.Relationships == null)
            {
                return null;
            }
            else
            {
                return this.Relationships.Count;
            }
        }
    }
}
