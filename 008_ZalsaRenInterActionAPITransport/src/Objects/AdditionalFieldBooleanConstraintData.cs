/*
 * Defines the constraint payload for a yes/no additional field, carried in
 * AdditionalFieldDefinitionData.BooleanConstraint.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "AdditionalFieldBooleanConstraintData")]
    public class AdditionalFieldBooleanConstraintData : AdditionalFieldConstraintData
    {
        [DataMember(Order = 1)]
        public string TrueStringValue { get; set; }

        [DataMember(Order = 1)]
        public string FalseStringValue { get; set; }

        /// <summary>
        /// Nullable, so a definition can have no default at all rather than defaulting to false.
        /// </summary>
        [DataMember(Order = 1)]
        public bool? DefaultValue { get; set; }
    }
}
