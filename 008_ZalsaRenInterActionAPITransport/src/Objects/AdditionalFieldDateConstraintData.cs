/*
 * Defines the constraint payload for a date additional field, carried in
 * AdditionalFieldDefinitionData.DateConstraint.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "AdditionalFieldDateConstraintData")]
    public class AdditionalFieldDateConstraintData : AdditionalFieldConstraintData
    {
        [DataMember(Order = 1)]
        public string DefaultValueType { get; set; }

        [DataMember(Order = 1)]
        public string DefaultDate { get; set; }

        /// <summary>
        /// Nullable, so an offset of zero days differs from no relative default; DefaultDate and
        /// DefaultValue are unparsed strings.
        /// </summary>
        [DataMember(Order = 1)]
        public int? DefaultRelativeDays { get; set; }

        [DataMember(Order = 1)]
        public string DefaultValue { get; set; }
    }
}
