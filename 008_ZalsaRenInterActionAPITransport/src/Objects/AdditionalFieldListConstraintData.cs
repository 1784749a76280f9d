/*
 * Defines the constraint payload for a list additional field.
 */
#region Using Directives

using System.Collections.Generic;
using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "AdditionalFieldListConstraintData")]
    public class AdditionalFieldListConstraintData : AdditionalFieldConstraintData
    {
        [DataMember(Order = 1)]
        public List<AdditionalFieldListItemData> ListItems { get; set; }

        /// <summary>
        /// Holds an item id rather than an item object; the class does not check that it matches an
        /// entry in ListItems.
        /// </summary>
        [DataMember(Order = 1)]
        public string DefaultValueId { get; set; }
    }
}
