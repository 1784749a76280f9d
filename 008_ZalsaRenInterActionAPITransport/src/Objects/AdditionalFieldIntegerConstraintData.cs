/*
 * Defines the constraint payload for an integer additional field, carried in
 * AdditionalFieldDefinitionData.IntegerConstraint.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "AdditionalFieldIntegerConstraintData")]
    public class AdditionalFieldIntegerConstraintData : AdditionalFieldConstraintData
    {
        /// <summary>
        /// Nullable bounds and default: leaving any of them out keeps it null, which is distinct
        /// from a value of 0.
        /// </summary>
        [DataMember(Order = 1)]
        public int? MinimumValue { get; set; }

        [DataMember(Order = 1)]
        public int? MaximumValue { get; set; }

        [DataMember(Order = 1)]
        public string DisplayMask { get; set; }

        [DataMember(Order = 1)]
        public int? DefaultValue { get; set; }
    }
}
