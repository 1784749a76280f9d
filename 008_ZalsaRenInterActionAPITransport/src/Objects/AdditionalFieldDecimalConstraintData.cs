/*
 * Defines the constraint payload for a decimal additional field, carried in
 * AdditionalFieldDefinitionData.DecimalConstraint.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "AdditionalFieldDecimalConstraintData")]
    public class AdditionalFieldDecimalConstraintData : AdditionalFieldConstraintData
    {
        /// <summary>
        /// Nullable bounds, so either end can be left open; the class does not compare minimum with
        /// maximum.
        /// </summary>
        [DataMember(Order = 1)]
        public double? MinimumValue { get; set; }

        [DataMember(Order = 1)]
        public double? MaximumValue { get; set; }

        /// <summary>
        /// Non-nullable, so an omitted element reads as 0.
        /// </summary>
        [DataMember(Order = 1)]
        public int Precision { get; set; }

        [DataMember(Order = 1)]
        public string DisplayMask { get; set; }

        [DataMember(Order = 1)]
        public double? DefaultValue { get; set; }
    }
}
